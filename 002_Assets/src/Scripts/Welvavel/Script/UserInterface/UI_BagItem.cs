/*
 * Shows the player's bag inventory as slot objects under Container and keeps that view in step
 * with the inventory data. Awake builds one slot per inventory entry and binds each slot to its
 * index. ShowItems spawns a view for each filled entry, and HideItems clears every slot. Add and
 * remove calls change the inventory first and then place or pull the matching view. Slot searches
 * use List.Find with predicates that read the needFind fields, which are set just before each
 * search and reset right after.
 */
using System.Collections.Generic;
using UnityEngine;
using GARMERO.UI;
using GARMERO.Data;
using GARMERO.Item;
using System;

public class UI_BagItem : MonoBehaviour,IContainer<GameObject>
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened bag view.
    /// </summary>
    public static UI_BagItem Instance;
    public event Action<GameObject> OnChange;
    public RectTransform Container;
    List<GameObject> _slots;
    /// <summary>
    /// Null outside play mode, so Awake and the data methods expect to run while playing.
    /// </summary>
    SerializableContainerList<ActiveItemData> _playerBags
    {
        get
        {
            if (Application.isPlaying == true)
            {
                return RoleData.Player.BagItems.GetInventory;
            }
            return null;
        }
    }
    public UIData UIItem;
    public UIData UIItemSlot;

    private void Awake()
    {
        Instance = this;
        _slots = new List<GameObject>(_playerBags.ContainerCount);
        var datas=_playerBags.GetAllItem();
        int i = 0;
        foreach (var data in datas)
        {
            var itemslot = UIItemSlot.SpawnUI(new UIActiveData(), null, Container);
            // Index i binds slot n to inventory position n, which ShowItems and AddItemToSlot rely
            // on.
            itemslot.GetComponent<UI_ItemSlot>().InitData(RoleData.Player.BagItems, i);

            _slots.Add(itemslot);
            i++;

        }




    }

    public bool IsFull()
    {
        return _playerBags.IsFull();
    }


    public void ShowItems()
    {
        if (_playerBags != null)
        {

            // i also advances on empty entries, so an item at inventory position 3 lands in slot 3
            // even when position 1 is empty.
            int i = 0;
            foreach (var data in _playerBags.GetAllItem())
            {
                if (data != null && data.ItemData != null)
                {

                    var item = UIItem.SpawnUI(new UIActiveData(null, data.ItemData.ItemName), data, Container);
                    AddItemToSlot(i, item);
                }
                i++;
            }
        }
    }
    /// <summary>
    /// The view goes into the slot at index if that slot is empty, otherwise into the first empty
    /// slot in list order. For example, with slot 0 full and slots 1 and 2 empty, it goes to slot
    /// 1. If no slot is empty, the view is not placed.
    /// </summary>
    void AddItemToSlot(int index, GameObject item)
    {
        var con = _slots[index].GetInterface<IContainer<GameObject>>();
        if (con.GetItem(0) == null)
        {


            con.AddItem(item);
        }
        else
        {
            foreach (var slot in _slots)
            {
                var slotcon = slot.GetComponent<IContainer<GameObject>>();
                if (slotcon.IsEmpty() == true)
                {
                    slotcon.AddItem(item);
                    break;
                }

            }
        }


    }

    void ClearAction(GameObject go)
    {
        var container = go.GetInterface<IContainer<GameObject>>();

        container.Clear();
    }

    public void HideItems()
    {
        foreach (var slot in _slots)
        {
            ClearAction(slot);
        }
    }



    public bool Contains(GameObject item)
    {
        var active = item.GetComponent<IActiveItemData>();
        if (_playerBags.Contains(active.ActiveData) == true)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The view is placed only when the inventory accepts the data, trying slot 0 first.
    /// </summary>
    public bool AddItem(GameObject item)
    {

        var active = item.GetComponent<IActiveItemData>();

        if (active == null)
        {

            return false;
        }
        if (_playerBags.AddItem(active.ActiveData) == true)
        {
            AddItemToSlot(0, item);

            return true;
        }
        _playerBags.Contains(active.ActiveData);
        return false;
    }
    public bool AddItem(GameObject item, int index)
    {
        var active = item.GetComponent<IActiveItemData>();

        if (active == null)
        {

            return false;
        }
        if (_playerBags.AddItem(active.ActiveData, index) == true)
        {

            AddItemToSlot(index, item);

            return true;
        }
        _playerBags.Contains(active.ActiveData);
        return false;
    }
    /// <summary>
    /// Removes the inventory entry at index, then takes the view whose data matches it out of its
    /// slot. Returns false and a null view when no slot shows that data.
    /// </summary>
    public bool RemovedItemAt(int index, out GameObject removeitem)
    {
        _playerBags.RemovedItemAt(index, out ActiveItemData item);
        needFindActive= item;
        GameObject slot = _slots.Find(FindWithActiveItemAction);
        needFindActive = null;
        removeitem = null;
        if (slot == null)
        {
            return false;
        }
        bool removed = slot.GetInterface<IContainer<GameObject>>().RemovedItemAt(0, out GameObject go);
        removeitem = go;

        return removed;
    }
    /// <summary>
    /// Matches the slot by the view object itself. The inventory removal happens even when no slot
    /// matches.
    /// </summary>
    public bool RemovedItem(GameObject item)
    {

        var active = item.GetComponent<IActiveItemData>();
        _playerBags.RemovedItem(active.ActiveData);
        needFindObj=item;
        GameObject slot = _slots.Find(FindWithGo);
        needFindObj = null;
        if (slot == null)
        {

            return false;
        }
        slot.GetInterface<IContainer<GameObject>>().RemovedItem(item);

        return true;
    }
    GameObject needFindObj;
    ActiveItemData needFindActive;
    bool FindWithGo(GameObject slot)
    {
        if (slot.GetInterface<IContainer<GameObject>>().GetItem(0) == needFindObj)
        {
            return true;
        }
        return false;
    }

    public int GetIndex(GameObject item)
    {
        return -1;
    }

    public GameObject GetItem(int index)
    {
        // Each slot holds one view at position 0. An index outside the slot list throws.
        return _slots[index].GetInterface<IContainer<GameObject>>().GetItem(0);



    }

    public GameObject FindByRule(Func<GameObject, bool> rule)
    {
        return null;
    }

    public bool IsEmpty()
    {
        return false;
    }

    public void Clear()
    {

    }

    public GameObject[] GetAllItem(Func<GameObject, bool> rule)
    {
        return null;
    }

    /// <summary>
    /// Works like RemovedItemAt but looks up by data, and it returns the removed view to the UIItem
    /// pool.
    /// </summary>
    public bool DeleteItem(ActiveItemData activeItemData)
    {
        _playerBags.RemovedItem(activeItemData);
        needFindActive = activeItemData;
        GameObject slot = _slots.Find(FindWithActiveItemAction);
        needFindActive = null;
        if (slot == null)
        {
            return false;
        }
        bool removed = slot.GetInterface<IContainer<GameObject>>().RemovedItemAt(0, out GameObject go);
        UIItem.BackToPool(go);
        return removed;
    }
    bool FindWithActiveItemAction(GameObject slot)
    {
        if (slot != null)
        {


            var go = slot.GetInterface<IContainer<GameObject>>().GetItem(0);

            if (go != null && go.GetActiveItemData() == needFindActive)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Confirm and Cancle only clear the slot views and leave the inventory data unchanged.
    /// </summary>
    public void Confirm()
    {
        HideItems();

    }

    public void Cancle()
    {
        HideItems();

    }
}
