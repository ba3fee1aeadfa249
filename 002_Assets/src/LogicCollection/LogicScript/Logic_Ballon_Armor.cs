/*
 * Armor logic that, while shown, watches for its object being unequipped and then calls
 * EnableMovement with JumpFly and 1 on the equipper's fly interface. The handler is added in
 * OnShow and removed in OnHide, so each OnShow needs a matching OnHide or the handler stacks.
 */
using UnityEngine;

public class Logic_Ballon_Armor : Logic, IArmor
{
    protected override void OnInit()
    {
    }
    protected override void OnShow()
    {
        if (gameObject.TryGetInterface<IEquipAble>(out var equipAble))
            equipAble.OnUnEquip += StopFly;
    }

    void StopFly(GameObject thisOwner, GameObject equiper)
    {
        if (equiper.TryGetInterface<IFlyAble>(out var fly))
        {
            fly.EnableMovement(ControllerState.JumpFly, 1);
            Debug_M.Log("关闭飞行");
        }
    }
    protected override void OnHide()
    {
        if (gameObject.TryGetInterface<IEquipAble>(out var equipAble))
            equipAble.OnUnEquip -= StopFly;
    }

    protected override void OnPause()
    {

    }

    protected override void OnResume()
    {

    }
}
