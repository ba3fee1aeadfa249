/*
 * Runs an in-game inventory slot. ShowItem spawns a UI item for the inventory entry at this slot's
 * index, sets its container to this slot, and positions it. AddItem handles an item dragged from
 * the in-game equip slot whose data the inventory already holds: it unequips that body part from
 * the player, pools the result, pools the dragged UI object and reports success.
 */
using UnityEngine;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using GARMERO.Frame;
using GARMERO.Data;
using GARMERO.UI;

public class UI_Welvavel_ItemSlot_InGame : UI_ItemSlot
{
    Inventory _inventory;
    public UIData UIItem;
    public void ShowItem()
    {
        // A null entry spawns nothing and leaves the current item unchanged.
        ActiveItemData data = _targetInventory.GetInventory.GetItem(_slotIndex);
        if (data != null)
        {
            _nowItem = UIItem.SpawnUI(new UIActiveData(null, data.ItemData.ItemName), data, this.transform);
            _nowItem.GetComponent<IClickAble>().UpdateContainer(this);
            SetUIItemTransform();

        }
    }

    public override bool Contains(GameObject item)
    {
        if (base.Contains(item))
        {
            return true;
        }
        return false;
    }

    public override bool AddItem(GameObject item)
    {
        if (_targetInventory.GetInventory.Contains(item.GetActiveItemData()) && item.GetInterface<IClickAble>().GetContainer() is UI_EquipSlot_InGame)
        {
            // The cast to IActiveEquipment supplies the body part passed to UnEquipEquipment.
            var itemdata=item.GetActiveItemData();
            (Logic_Player.GO.ToolRole().UnEquipEquipment((itemdata as IActiveEquipment).BodyPointPart)).BackToPool();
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
