/// <summary>
/// Empty OnInit, OnPause and OnResume overrides. The other hooks stay as in Logic.
/// </summary>
public class Logic_ZombieEat_Weapon : Logic
{
    protected override void OnInit()
    {
        
    }



    protected override void OnPause()
    {
        
    }

    protected override void OnResume()
    {
        
    }
}
