public class Logic_HaiTunZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        ((IMovement)gameObject.GetInterface<IWalkAble>()).EnableMovement();
    }

    public void OpenSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().SetBool("swim", true);
        foreach (IMovement item in gameObject.GetInterfaces<IMovement>())
        {
            item.EnableMovement(ControllerState.Disable);
        }
        ((IMovement)gameObject.GetInterface<ISwim>()).EnableMovement();
    }

    public void CloseSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().SetBool("swim", false);
        ((IMovement)gameObject.GetInterface<ISwim>()).EnableMovement(ControllerState.Disable);
        ((IMovement)gameObject.GetInterface<IWalkAble>()).EnableMovement();
    }
}
