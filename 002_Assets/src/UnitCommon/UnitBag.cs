/*
 * An item bag unit that forwards every query and change to a SerializableContainerList of
 * ActiveItemData. The container comes from one of two places: Show builds a new empty one sized by
 * slotCount, and BindData swaps in the list held by an Inventory. Every other member reads _bag,
 * so Show or BindData must run first, or the calls throw NullReferenceException.
 */
using System;
using System.Linq;
using UnityEngine;
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;


public class UnitBag : UnitBase, IItemBag, IBindData<Inventory>
{
    public int GetBagCount()
    {
        return _bag.ContainerCount;
    }

    /// <summary>
    /// Capacity handed to the container each time Show builds a fresh bag.
    /// </summary>
    [SerializeField] private int slotCount = 0;

    private SerializableContainerList<ActiveItemData> _bag;

    public bool Contains(ActiveItemData item)
    {
        return _bag.Contains(item);
    }

    public override void Show()
    {
        // Show replaces any existing bag, including one set by BindData, so bound inventory data
        // survives only if BindData is called after Show.
        _bag = new SerializableContainerList<ActiveItemData>(slotCount);
    }

    public override void Hide()
    {
    }

    public void BindData(Inventory data)
    {
        // The bag becomes whatever container the inventory exposes, until the next Show replaces
        // it.
        _bag = data.GetInventory;
    }

    public bool SetItem(int index, ActiveItemData activeItemData)
    {
        // A refused insert is logged and reported as false; the container decides when to refuse.
        if (!_bag.InsertItem(index, activeItemData))
        {
            Debug_M.Log("放入背包失败有相同的物品");
            return false;
        }

        return true;
    }


    public bool AppendItem(ActiveItemData item)
    {
       return _bag.AddItem(item);
    }

    public ActiveItemData RemoveByIndex(int index)
    {
        // Null means nothing was removed at that index.
        if(!_bag.RemovedItemAt(index, out var removedItem))
        {
            return null;
        }
        return removedItem;
    }

    public bool RemoveByItem(ActiveItemData item)
    {
        return _bag.RemovedItem(item);
    }

    public int GetIndexByRule(Func<ActiveItemData, bool> findRule)
    {
        
        // A two-step lookup: find an item matching the rule, then ask the container for that
        // item's index.
        return _bag.GetIndex(_bag.FindByRule(findRule));
    }

    public bool IsEqmpty()
    {
        return _bag.IsEmpty();
    }

    public bool IsFull()
    {
        return _bag.IsFull();
    }

    public ActiveItemData GetItemByIndex(int index)
    {
        return _bag.GetItem(index);
    }

    public ActiveItemData[] GetAllItem()
    {
        var allItems = _bag.GetAllItem();
        // Returns a new array holding the same item references, so writes to the returned array do
        // not reach the container's collection.
        ActiveItemData[] items = new ActiveItemData[allItems.Length]; 
        var idx = 0;
        foreach (var activeItemData in allItems)
        {
            items[idx] = activeItemData;
            idx++;
        }
        return items;
    }

    public void ClearAll()
    {
        _bag.Clear();
    }
}
