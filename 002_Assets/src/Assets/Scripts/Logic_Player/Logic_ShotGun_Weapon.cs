/// <summary>
/// Overrides every Logic lifecycle hook with an empty body, so it adds no behaviour.
/// </summary>
public class Logic_ShotGun_Weapon : Logic
{
    protected override void OnInit()
    {
        
    }

    protected override void OnShow()
    {
        
    }

    protected override void OnHide()
    {
        
    }

    protected override void OnPause()
    {
        
    }

    protected override void OnResume()
    {
        
    }
}
