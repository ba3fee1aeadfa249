/*
 * Extends the base item slot with two checks. Contains also reports true when the slot's current
 * item is equipped, and it shows a tip when that happens. AddItem handles an item dragged from an
 * equip slot whose data the target inventory already holds: it returns the UI object to the logic
 * pool instead of adding it.
 */
using UnityEngine;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using GARMERO.Frame;

public class UI_Welvavel_ItemSlot : UI_ItemSlot
{
    public override bool Contains(GameObject item)
    {
        if (base.Contains(item))
        {
            return true;
        }
        if (_nowItem != null && _nowItem.GetActiveEquipItemData().IsEquiped == true)
        {
            ManagerBase<GameMessageManager>.Instance.Show<NormalTips>(new NormalTips("此格子物品正在装备", 1));
            return true;
        }
        return false;
    }

    public override bool AddItem(GameObject item)
    {
        // The data already sits in this inventory, so only the dragged UI object is pooled, and
        // the call reports success without the base add.
        if (_targetInventory.GetInventory.Contains(item.GetActiveItemData()) && item.GetInterface<IClickAble>().GetContainer() is UI_EquipSlot)
        {
            ManagerBase<LogicManager>.Instance.BackToLogicPool(item);
            item = null;
            return true;
        }
        return base.AddItem(item);
    }

    public override bool RemovedItem(GameObject item)
    {
        return base.RemovedItem(item);
    }
}
