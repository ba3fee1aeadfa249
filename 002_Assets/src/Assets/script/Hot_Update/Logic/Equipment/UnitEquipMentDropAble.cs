/*
 * When this equipment is unequipped, decides whether to drop it as a ground item at its position
 * and then return this unit to the pool. Show hooks the OnUnEquip event and Hide unhooks it.
 */
using GARMERO.Combat;
using GARMERO.Item;
using UnityEngine;

[RequireComponent(typeof(UnitEquipMent))]
public class UnitEquipMentDropAble : UnitBase
{
    /// <summary>
    /// The flags combine, and each set flag can veto the drop. With no flag set, every unequip
    /// drops.
    /// </summary>
    public DropCondition DropCondition;
    public override void Show()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip += DropThing;

        }
    }


    private void DropThing(GameObject self, GameObject equiper)
    {
        bool isDrop=true;
        
        Debug_M.Log("UnitEquipMentDropAble....");
        var health=gameObject.GetInterface<IHealth>();
        if (DropCondition.HasFlag(DropCondition.EquiperIsDie))
        {
            var dieAble=equiper.GetInterface<IDieAble>();
            // An equiper without IDieAble does not block the drop.
            if (dieAble!=null&&!dieAble.IsDie)
            {
                isDrop = false;
                Debug_M.Log("UnitEquipMentDropAble EquiperIsDie:");
            }
        }

        // This check is skipped when there is no IHealth. Otherwise the drop needs current health
        // at or above the maximum.
        if (DropCondition.HasFlag(DropCondition.SelfFullHealth)&& health!=null)
        {
            if (health.CurrentHealth.Value<health.MaxHealth)
            {
                isDrop = false;
                Debug_M.Log("UnitEquipMentDropAble SelfFullHealth:");
            }
        }

        if (isDrop)
        {
            // The ground item is built from this object's active item data, and LogicToPool is
            // called afterwards.
            var item = (gameObject.GetInterface<IActiveItemData>()).ActiveData;
            item.ItemData.CreateGroundItem(transform.position, item);
            LogicToPool();        

        }
    }

    public override void Hide()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip -= DropThing;
            
        }
    }
}
