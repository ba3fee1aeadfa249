/*
 * Implements a discard slot for the in-game inventory. It refuses nothing itself but flags
 * equipped and important items with a tip, and turns discarded equipment back into world objects
 * at the player's position.
 */
using GARMERO.Data;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_RabishSlot_InGame : UI_ItemSlot
{
    /// <summary>
    /// Equipped items and items flagged Important show a one-second tip and return true before the
    /// base check runs; all other items defer to the base slot.
    /// </summary>
    public override bool Contains(GameObject item)
    {
        ActiveItemData data = item.GetActiveItemData();
        if (data is IActiveEquipment && (data as IActiveEquipment).IsEquiped)
        {
            ManagerBase<GARMERO.Frame.GameMessageManager>.Instance.Show(new GARMERO.Frame.NormalTips("此物品正在装备", 1));
            return true;
        }else if (data.ItemData.ItemType.HasFlag(ItemType.Important))
        {
            ManagerBase<GARMERO.Frame.GameMessageManager>.Instance.Show(new GARMERO.Frame.NormalTips("这把枪太重要了", 1));
            return true;
        }
        return base.Contains(item);
    }


    public override bool AddItem(GameObject item)
    {
        ActiveEquipmentItemData itemData = item.GetActiveEquipItemData();
        if (itemData.ItemData.ItemType.HasFlag(ItemType.Equipment))
        {
            // Equipment at or above its maximum health is dropped as a ground item. Damaged
            // equipment becomes a logic item carrying its current health, which is then sent to
            // the logic pool with argument 2.
            if (itemData.Health >= (itemData.ItemData as ItemEquipment).EquipMentData.MaxHealth)
            {
                itemData.ToolActive().CreateGroundItem(LogicSingleton<Logic_Player>.GO.transform.position);
            }
            else
            {
                itemData.ToolActive().CreateLogicItem(LogicSingleton<Logic_Player>.GO.transform.position).ResetHealth(itemData.Health).BackToLogicPool(2);
            }
        }
        // The dragged UI object is always pooled, for equipment and for any other item, and the
        // method always returns true.
        item.BackToLogicPool();
        return true;
    }
}
