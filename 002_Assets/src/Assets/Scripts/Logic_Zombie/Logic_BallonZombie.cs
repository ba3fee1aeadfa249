/// <summary>
/// On show, runs the base zombie setup and then enables the flying movement.
/// </summary>
public class Logic_BallonZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IFlyAble>().EnableMovement();
    }
}
