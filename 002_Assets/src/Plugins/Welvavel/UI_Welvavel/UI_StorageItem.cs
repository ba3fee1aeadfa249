/*
 * Shows the player's storage items as pooled UI objects and acts as a drag-and-drop container over
 * them. _nowitems tracks the UI objects currently shown, while RoleData.Player holds the item
 * data; adding, removing and deleting update both. ShowItems fills the list from storage, and
 * HideItems returns every entry to its pool and empties the list. Instance is set in Awake so
 * other UI can reach this container.
 */
using System;
using System.Collections.Generic;
using GARMERO.Data;
using GARMERO.Frame;
using GARMERO.Item;
using Welvavel;
using GARMERO.Item.DragSystem;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_StorageItem : MonoBehaviour,IContainer<GameObject>
{
   
    /// <summary>
    /// Null outside play mode, so the methods that check it get no storage list in the editor.
    /// </summary>
    List<ActiveItemData> _playersStorages =>Application.isPlaying ? RoleData.Player.GetStorages() : null;

    public static UI_StorageItem Instance;
    public event Action<GameObject> OnChange;
    
    public RectTransform Container;

    private List<GameObject> _nowitems;
    public UIData UIItem;

    private void Awake()
    {
        Instance = this;
        
        _nowitems = new List<GameObject>();
    }

    public void ShowItems()
    {

        if (_playersStorages != null)
        {
            foreach (var activeItemData in _playersStorages)
            {
                // Null storage slots are skipped, so _nowitems can be shorter than the storage
                // list.
                if(activeItemData==null)
                    continue;
                var itemObject = UIItem.SpawnUI(new UIActiveData(null,activeItemData.ItemData.ItemName,null),activeItemData, Container);
                // Binding the container lets later drag code ask which container the item belongs
                // to.
                itemObject.GetComponent<IClickAble>().UpdateContainer(this);
            
                _nowitems.Add(itemObject); 
            }
        }
    }

    public void HideItems()
    {
        
        foreach (var item in _nowitems)
        {
           
            // Each object goes back through the pool of its own item data.
            item.GetComponent<IActiveItemData>().ActiveData.ItemData.BackToPool(item);
        }
        _nowitems.Clear();
    }

    public bool Contains(GameObject item)
    {
        var active = item.GetComponent<IActiveItemData>();
        // Compares item data rather than UI objects, so an item held in storage counts even if it
        // is not shown here.
        if (_playersStorages.Contains(active.ActiveData))
        {
            return true;
        }
        return false;
    }

    public bool AddItem(GameObject item)
    {
        Debug_M.Log("Storage InsertItem 1");
        var active = item.GetComponent<IActiveItemData>();
        if (active == null)
        {
            return false;
        }

        // Items that are currently equipped are refused, with an on-screen tip.
        if(RoleData.Player.EquipItems.GetInventory.Contains(item.GetActiveItemData()))
        {
            ManagerBase<GameMessageManager>.Instance.Show(new NormalTips("此物品正在装备", 1));
            return false;

        }
        Debug_M.Log("Storage InsertItem 3");
        // On success the object joins this list and leaves the bag list unless its previous
        // container was an item slot. It is then rebound and reparented, and its scale is reset to
        // one.
        if (RoleData.Player.AddStoragesItem(active.ActiveData))
        {
            Debug_M.Log("Storage InsertItem 4");
            _nowitems.Add(item);
            if (item.GetComponent<IClickAble>().GetContainer() is not UI_Welvavel_ItemSlot)
            {
                UI_BagItem.Instance.DeleteItem(item.GetInterface<IActiveItemData>().ActiveData);
            }
            item.GetComponent<IClickAble>().UpdateContainer(this);
            item.transform.SetParent(Container);
            item.transform.localScale = Vector3.one;
            return true;
        }
        // When storage already holds the data, the object is only reparented and true is returned,
        // without adding it to _nowitems.
        if (RoleData.Player.GetStorages().Contains(item.GetActiveItemData()))
        {
            
            item.transform.SetParent(Container);
            item.transform.localScale = Vector3.one;
            
            return true; 
        }
        Debug_M.Log("Storage InsertItem 5");
        return false;
    }

    public bool AddItem(GameObject item, int index)
    {
        return false;
    }

    public bool RemovedItem(GameObject item)
    {
        var active = item.GetComponent<IActiveItemData>();
        RoleData.Player.RemoveStoragesItem(active.ActiveData);
        Debug_M.Log("Menu移除:"+active.ActiveData.ItemData.ItemName);
        // Storage data is removed first; the return value reflects only whether the UI list held
        // the object.
        return _nowitems.Remove(item);
    }

    public bool RemovedItemAt(int index, out GameObject removeitem)
    {
        removeitem = null;
        return true;
    }

    public int GetIndex(GameObject item)
    {
        // Returns -1 when the object is not tracked.
        return _nowitems.IndexOf(item);
    }

    public GameObject GetItem(int index)
    {
        if (index < 0 || index >= _nowitems.Count)
            return null;
        return _nowitems[index];
    }

    public GameObject FindByRule(Func<GameObject, bool> rule)
    {
        if (rule == null)
            return null;
        return _nowitems.Find(x => rule(x));
    }

    public bool IsEmpty()
    {
        return _nowitems.Count == 0;
    }

    public void Clear()
    {
        // Clears the tracking list only; the objects stay in the scene and the player's storage is
        // left as it is.
        _nowitems.Clear();
    }

    public GameObject[] GetAllItem(Func<GameObject, bool> rule)
    {
        // A null rule returns every tracked object.
        return _nowitems.FindAll(x => rule == null || rule(x)).ToArray();
    }

    public bool DeleteItem(ActiveItemData activeItemData)
    {
        // Matches the item data by reference and stops at the first match. Unlike HideItems, it
        // pools through UIItem and also removes the data from player storage.
        for(int i =0;i<_nowitems.Count;i++)
        {
            if (_nowitems[i].GetInterface<IActiveItemData>().ActiveData == activeItemData)
            {
                UIItem.BackToPool(_nowitems[i]);
                _nowitems.RemoveAt(i);
                RoleData.Player.RemoveStoragesItem(activeItemData);
                
                return true;
            }
        }

        return false;
    }
    
}
