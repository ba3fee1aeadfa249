/*
 * Drives one equipment slot in the equipment screen and links the drag-and-drop UI to the player's
 * equipment inventory. When an item is dropped, AddItem spawns a fresh pooled widget for the
 * item's data and parents it to this slot. It then sends the dragged object back to the bag list,
 * tags the data with this slot's body point, and stores it in the equipment inventory.
 * OnSceneEnter rebuilds the widget from saved data, and RemovedItem reverses the data side. The
 * slot tracks its single widget in Equipment, so every method must keep that field and the
 * inventory entry in step.
 */
using System;
using Cysharp.Threading.Tasks;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using Sirenix.OdinInspector;
using UnityEngine;

public class UI_EquipSlot : MonoBehaviour,IContainer<GameObject>,ISceneEnter
{
    /// <summary>
    /// The widget currently shown in this slot; null when the slot is empty. It is a separate
    /// spawned object, not the object that was dragged in.
    /// </summary>
    private GameObject Equipment;
    public BodyPointType BodyPointType;
    public GameObject EquipAim;
    public Vector2 UIItemSize = new Vector2(150, 200);
    /// <summary>
    /// Returns the player's equipment inventory only in play mode and null in the editor, so
    /// members that use it can only run while the game is playing.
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
    public SoundData putSound;

    public PlayerSkill NeedSkill;
    public event Action<GameObject> OnChange;

    public void BindData(Inventory data)
    {
    }

    /// <summary>
    /// Looks up the equip rule for the item's equipment data, using EquipAim's name and this slot's
    /// body point; ishave reports whether a rule matched. Returns true when any of these holds: the
    /// item is in the equipment inventory with no rule, it is the shown widget, it shares the
    /// widget's active data, no rule matched, the equipment inventory is full, or the bag list is
    /// full and lacks the item. Otherwise it returns false.
    /// </summary>
    public bool Contains(GameObject item)
    {
        EquipMentRuleData equipRuleData = (item.GetActiveItemData().ItemData as ItemEquipment).EquipMentData.GetEquipMentRuleData(EquipAim.name,out var ishave,BodyPointType);
        Debug_M.Log("Contains ishave:" + ishave);
        if (TargetInventor.GetInventory.Contains(item.GetActiveItemData())&& !ishave)
        {
            return true;
        }
        else if (Equipment == item)
        {
            return true;
        }
        else if (item != null && Equipment != null && item.GetActiveItemData() == Equipment.GetActiveItemData())
        {
            return true;
        }
        else if (!ishave)
        {
            return true;
        }
        else if (TargetInventor.GetInventory.IsFull())
        {
            return true;
        }else if (UI_BagItem.Instance.IsFull() && !UI_BagItem.Instance.Contains(item))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Dropping the widget that is already shown only snaps it back into place.
    /// </summary>
    public bool AddItem(GameObject item)
    {
        ActiveItemData itemData = item.GetComponent<IActiveItemData>().ActiveData;
        if (itemData == null)
        {
            return false;
        }
        if (Equipment == item)
        {
            SetEquipmentPos();
            return true;
        }
        Debug_M.Log($"Equipment移除5");
        // Replacing an occupied slot drops the old data from the equipment inventory and pools the
        // old widget before the new one is spawned.
        if (Equipment != null)
        {
            Debug_M.Log($"Equipment移除1:{Equipment.GetActiveItemData().GetHashCode()}");

            TargetInventor.GetInventory.RemovedItem(Equipment.GetActiveItemData());
            UIItem.BackToPool(Equipment);
            Equipment = null;
        }
        Debug_M.Log($"Equipment移除6");

        // A new widget is built from the item's data and registered with this slot as its
        // container, so later drags from it call back into this slot.
        var ui = UIItem.SpawnUI(
            new GARMERO.UI.UIActiveData(text: itemData.ItemData.ItemName), itemData
            , transform);
        ui.GetComponent<GARMERO.Item.DragSystem.IClickAble>().UpdateContainer(this);
        ui.transform.localScale = Vector3.one;
        // Equipment must be set before SetEquipmentPos, which reads it.
        Equipment = ui;
        
        Debug_M.Log($"Equipment移除7");
        SetEquipmentPos();
        
        // The item leaves the storage list and returns to the bag list. If the bag already holds
        // it, the dragged copy is pooled instead, so the data keeps just one bag entry.
        UI_StorageItem.Instance.DeleteItem(item.GetActiveItemData());
        
        if (!UI_BagItem.Instance.Contains(item))
        {
            UI_BagItem.Instance.AddItem(item);
        }
        else
        {
            UIItem.BackToPool(item);
        }
        
        Debug_M.Log($"Equipment移除8:{itemData.GetHashCode()}");
        
        (itemData as ActiveEquipmentItemData).BodyPointPart = BodyPointType;
        (itemData as IActiveEquipment).IsEquiped = true;

        TargetInventor.GetInventory.AddItem(itemData);

        putSound?.PlaySound();
        return true;
    }

    public bool AddItem(GameObject item, int index)
    {
        return false;
    }


    /// <summary>
    /// Centers the widget in this slot and sizes it to UIItemSize (150 by 200 unless changed in the
    /// inspector). It needs Equipment to be non-null.
    /// </summary>
    private void SetEquipmentPos()
    {
        Equipment.transform.SetParent(transform);
        Equipment.transform.localPosition = Vector3.zero;
        Equipment.GetComponent<RectTransform>().sizeDelta = UIItemSize;
    }

    public void OnSceneEnter(SceneType sceneType)
    {
        // Without the skill the slot is hidden, but the method keeps running and still restores
        // the widget.
        if (!RoleData.Player.ContainSkill(NeedSkill))
        {
            gameObject.SetActive(false);
        }

        // The rule picks entries whose body point matches this slot and flags each entry it
        // matches as equipped as a side effect.
        var itemData = RoleData.Player.EquipItems.GetInventory.FindByRule(p =>
        {
            if (p != null && (p as ActiveEquipmentItemData).BodyPointPart == BodyPointType)
            {
                (p as IActiveEquipment).IsEquiped = true;
                return true;
            }
            else
            {
                return false;
            }
        });
        // Equipment data that is no longer in the bag inventory is dropped from the equipment
        // inventory, and no widget is shown.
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
    /// Clears the equipped flag and the inventory entry, then forgets the widget without pooling
    /// it, so the caller keeps the GameObject. It always returns true.
    /// </summary>
    public bool RemovedItem(GameObject item)
    {
        (item.GetActiveItemData() as IActiveEquipment).IsEquiped = false;
        TargetInventor.GetInventory.RemovedItem(item.GetActiveItemData());
        Equipment = null;
        return true;
    }

    /// <summary>
    /// The slot has no indexed storage, so the index-based and query members of the container
    /// interface throw.
    /// </summary>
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
