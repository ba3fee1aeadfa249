/// <summary>
/// A zombie that starts out walking and can switch between walking and swimming. OpenSwim sets the
/// swim animation flag, disables every movement component, and then enables only ISwim. CloseSwim
/// clears the flag, disables swimming and enables walking again.
/// </summary>
public class Logic_HaiTunZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }

    public void OpenSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().SetBool("swim", true);
        foreach (IMovement item in gameObject.GetInterfaces<IMovement>())
        {
            item.EnableMovement(ControllerState.Disable);
        }
        gameObject.GetInterface<ISwim>().EnableMovement();
    }

    public void CloseSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().SetBool("swim", false);
        gameObject.GetInterface<ISwim>().EnableMovement(ControllerState.Disable);
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }
}
