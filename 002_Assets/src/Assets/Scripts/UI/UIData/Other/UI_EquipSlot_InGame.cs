/*
 * Handles an equipment slot during gameplay. It keeps the equipment inventory, the slot's widget
 * and the player's logic role in agreement. AddItem does the same widget and inventory steps as
 * the menu slot. It also unequips the item from the role at any body point it held before,
 * unequips whatever this slot displaced, and finally builds and equips a logic equipment object on
 * the role. ShowItem and HideItem rebuild and pool the widget without changing the inventory, so
 * the panel can be opened and closed repeatedly. RemovedItem only lets go of the widget and leaves
 * the equipment on the player.
 */
using System;
using GARMERO;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;

public class UI_EquipSlot_InGame : MonoBehaviour, IContainer<GameObject>
{
    /// <summary>
    /// The widget shown in this slot, or null when nothing is displayed.
    /// </summary>
    private GameObject Equipment;
    public BodyPointType BodyPointType;
    public GameObject EquipAim;
    public Vector2 UIItemSize = new Vector2(150, 200);
    /// <summary>
    /// Gives the player's equipment inventory during play and null outside play mode, so these
    /// members work only at runtime.
    /// </summary>
    public Inventory TargetInventor
    {
        get
        {
            if (Application.isPlaying)
            {
                return RoleData.Player.EquipItems;
            }
            else
            {
                return null;
            }
        }
    }
    public UIData UIItem;
    public GARMERO.GameProgress.SoundData putSound;
    public PlayerSkill NeedSkill;

    public event Action<GameObject> OnChange;

    public void BindData(Inventory data)
    {
    }

    /// <summary>
    /// Returns true when the item is in the equipment inventory with no rule match, is the shown
    /// widget, shares its active data, or has no equip rule for EquipAim and this body point.
    /// Unlike the menu slot, it does not treat full inventories as a reason to return true.
    /// </summary>
    public bool Contains(GameObject item)
    {
        var equipData = (item.GetActiveItemData().ItemData as ItemEquipment).EquipMentData
            .GetEquipMentRuleData(EquipAim.name, out var ishave, BodyPointType);
        if (TargetInventor.GetInventory.Contains(item.GetActiveItemData()) &&
            !ishave) //是身上穿的 有部位 不是正在装备的装备栏中的装备对应 可以移动到眼前
        {
            return true;
        }

        if (Equipment == item)
        {
            return true;
        }

        if (item != null && Equipment != null && item.GetActiveItemData() == Equipment.GetActiveItemData())
        {
            return true;
        }

        if (!ishave)//这个装备不能移动到这个部分
        {
            return true;
        }

        return false;
    }

    public bool AddItem(GameObject item)
    {
        var itemData =
            item.GetComponent<IActiveItemData>().ActiveData; //需要移动的装备（背包或应该装备栏位有的装备）
        if (itemData == null)
        {
            return false;
        }

        // Matches by reference to find out whether this exact data is already equipped at some
        // body point.
        var aimActiveData = TargetInventor.GetInventory.FindByRule(p => p != null && p == itemData); //应该装备栏位有的装备

        // If this is an item moved in from another slot, it is first taken off the role at its old
        // body point and the removed logic object is pooled, so it is never worn twice.
        if (aimActiveData != null && Equipment != item) //找到装备栏里挂载的有相同装备
        {
            Debug_M.Log("装备栏里有相同的物体 卸载");
            (LogicSingleton<Logic_Player>.GO.ToolRole().UnEquipEquipment((aimActiveData as IActiveEquipment).BodyPointPart))
                .BackToPool();
        }

        if (Equipment == item)
        {
            SetEquipmentPos();
            return true;
        }

        Debug_M.Log($"Equipment移除5");
        // The equipment this slot displaces comes off the role before its inventory entry and
        // widget are released.
        if (Equipment != null)
        {
            Debug_M.Log($"Equipment移除1:{Equipment.GetActiveItemData().GetHashCode()}");

            var aimdata = TargetInventor.GetInventory.FindByRule(p => p != null && p == Equipment.GetActiveItemData()); //应该装备栏位有的装备
            if (aimdata != null)
            {
                LogicSingleton<Logic_Player>.GO.ToolRole().UnEquipEquipment((aimdata as IActiveEquipment).BodyPointPart)
                    .BackToPool();
            }


            TargetInventor.GetInventory.RemovedItem(Equipment.GetActiveItemData());
            UIItem.BackToPool(Equipment);
            Equipment = null;
        }

        Debug_M.Log($"Equipment移除6");


        var ui = UIItem.SpawnUI(
            new GARMERO.UI.UIActiveData(text: itemData.ItemData.ItemName), itemData
            , transform);
        ui.GetComponent<GARMERO.Item.DragSystem.IClickAble>().UpdateContainer(this);
        ui.transform.localScale = Vector3.one;
        Equipment = ui;

        Debug_M.Log($"Equipment移除7");
        SetEquipmentPos();


        // The storage list loses the item; the dragged object joins the in-game bag list, or is
        // pooled if that list already has it.
        UI_StorageItem.Instance.DeleteItem(item.GetActiveItemData());

        if (!UI_BagItemInGame.Instance.Contains(item))
        {
            UI_BagItemInGame.Instance.AddItem(item);
        }
        else
        {
            UIItem.BackToPool(item);
        }

        Debug_M.Log($"Equipment移除8:{itemData.GetHashCode()}");

        (itemData as ActiveEquipmentItemData).BodyPointPart = BodyPointType;
        (itemData as IActiveEquipment).IsEquiped = true;
        
        TargetInventor.GetInventory.AddItem(itemData); //物体放到他应在位置
        ActiveEquipmentItemData equipmentItemData = itemData as ActiveEquipmentItemData;
        // If the role refuses the equipment, the logic object is pooled and the failure is logged.
        // The widget and inventory entry stay in place, and the method still returns true.
        var equipment = itemData.ItemData.CreateLogicGo(activeItemData: equipmentItemData).ToolEquipment();
        if (!LogicSingleton<Logic_Player>.GO.ToolRole().EquipEquipment(equipment))
        {
            equipment.BackToPool();
            Debug_M.Log("装备失败："+ equipment.equipment.name);
        }

        putSound?.PlaySound();
        return true;
    }

    /// <summary>
    /// Pools the widget and clears the reference. The inventory and the role are left untouched, so
    /// ShowItem can rebuild the widget later.
    /// </summary>
    public void HideItem()
    {
        if (Equipment != null)
        {
            Equipment.ToolEquipment().BackToPool();
            Equipment = null;
        }
    }
    public bool AddItem(GameObject item, int index)
    {
        return false;
    }


    private void SetEquipmentPos()
    {
        Equipment.transform.SetParent(transform);
        Equipment.transform.localPosition = Vector3.zero;
        Equipment.GetComponent<RectTransform>().sizeDelta = UIItemSize;
    }

    /// <summary>
    /// Rebuilds the widget from the entry for this body point that is already flagged equipped;
    /// unlike the menu slot, it does not set the flag. Without the skill the slot is hidden, but
    /// the rest still runs.
    /// </summary>
    public void ShowItem()
    {

        if (!RoleData.Player.ContainSkill(NeedSkill))
        {
            gameObject.SetActive(false);
        }
        var itemData = RoleData.Player.EquipItems.GetInventory.FindByRule(p =>
        {
            if (p != null && (p as ActiveEquipmentItemData).BodyPointPart == BodyPointType && (p as ActiveEquipmentItemData).IsEquiped)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        // An entry missing from the bag inventory is removed from the equipment inventory instead
        // of being shown.
        if (!RoleData.Player.BagItems.GetInventory.Contains(itemData))
        {
            this.TargetInventor.GetInventory.RemovedItem(itemData);
            return;
        }
        if (itemData != null)
        {
            var ui = UIItem.SpawnUI(
                new GARMERO.UI.UIActiveData(text: itemData.ItemData.ItemName), itemData
                , transform);
            ui.GetComponent<GARMERO.Item.DragSystem.IClickAble>().UpdateContainer(this);
            Equipment = ui;
            SetEquipmentPos();
        }

    }

    /// <summary>
    /// Only forgets the widget. The item stays in the equipment inventory and stays equipped on the
    /// role. A null item leaves Equipment as it is, and the method always returns true.
    /// </summary>
    public bool RemovedItem(GameObject item)
    {
        if (item != null)
        {
            var data = (item.GetActiveItemData() as IActiveEquipment);
            //装备栏拿下来 并没有卸载
            Equipment = null;
        }
        return true;
    }

    public bool RemovedItemAt(int index, out GameObject removeitem)
    {
        throw new NotSupportedException();
    }

    public int GetIndex(GameObject item)
    {
        throw new NotSupportedException();
    }

    public GameObject GetItem(int index)
    {
        throw new NotSupportedException();
    }

    public GameObject FindByRule(Func<GameObject, bool> rule)
    {
        throw new NotSupportedException();
    }

    public bool IsEmpty()
    {
        throw new NotSupportedException();
    }

    public void Clear()
    {
        throw new NotSupportedException();
    }

    public GameObject[] GetAllItem(Func<GameObject, bool> rule)
    {
        throw new NotSupportedException();
    }
}
