/*
 * Base class for zombie behaviours. On show it hooks its own OnDie to the die event, then hands
 * each default equipment item to the object's item receiver at the zombie's position. On death it
 * disables every movement component. OrderPause and OrderResume let outside code trigger the base
 * Pause and Resume.
 */
using GARMERO.Item;
using UnityEngine;

public abstract class Logic_Zombie : Logic
{
    public Logic_Zombie_D ZombieData;

    public void OrderPause()
    {
        Pause();
    }

    public void OrderResume()
    {
        Resume();
    }

    protected override void OnShow()
    {
        if (gameObject.TryGetInterface<IDieAble>(out IDieAble die))
        {
            die.OnDie += OnDie;
        }

        // An empty or null list skips only the equipping, because the die hook is already set
        // above.
        if (ZombieData.DefaultEquipMent == null || ZombieData.DefaultEquipMent.Length == 0)
        {
            return;
        }

        foreach (var item in ZombieData.DefaultEquipMent )
        {
            gameObject.GetInterface<IReceive<ActiveItemData>>().Receive(item.CreateActiveItemData(transform.position));
        }
    }

    protected virtual void OnDie(DamageInfo damageInfo)
    {
        if (gameObject.TryGetInterfaces(out IMovement[] movements))
        {
            for (int i = 0; i < movements.Length; i++)
            {
                movements[i].EnableMovement(ControllerState.Disable);
            }
        }
    }

    protected override void OnHide()
    {
        if (gameObject.TryGetInterface<IDieAble>(out IDieAble die))
        {
            die.OnDie -= OnDie;
        }
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }
}
