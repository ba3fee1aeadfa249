/*
 * Acts as a one-place container for a UI item GameObject while mirroring that item's
 * ActiveItemData into position _slotIndex of a bound Inventory. AddItem refuses data already
 * stored elsewhere, swaps any current item into the dragged item's previous container, writes the
 * data, then parents and centers the UI object and points its IClickAble at this slot. RemovedItem
 * drops the inventory entry only while it still sits at this slot. Clear returns the UI object to
 * the logic pool and keeps the data. OnChange fires after each of these, including a swap that is
 * rolled back.
 */
using System;
using GARMERO.Data;
using GARMERO.Item.DragSystem;
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 背包的一个格子：最多放一个UI物品，并与 Inventory 中第 _slotIndex 个位置的数据对应
    /// 只有一个位置，索引固定为 0
    /// </summary>
    public class UI_ItemSlot : MonoBehaviour, IContainer<GameObject>
    {
        protected GameObject _nowItem; //格子里现在的UI物品
        protected Inventory _targetInventory; //格子对应的背包数据
        /// <summary>
        /// With no inventory bound, CanPutData and PutDataToInventory both pass without touching
        /// any data.
        /// </summary>
        protected int _slotIndex; //格子在背包数据中的索引

        /// <summary>
        /// Receives the item that was added, removed, cleared or put back.
        /// </summary>
        public event Action<GameObject> OnChange;

        /// <summary>
        /// 绑定背包数据和格子索引
        /// </summary>
        public void InitData(Inventory inventory, int slotIndex)
        {
            // Rebinding does not touch _nowItem, so the shown item stays in place.
            _targetInventory = inventory;
            _slotIndex = slotIndex;
        }

        /// <summary>
        /// 格子里已经是这个物品（同一个UI或同一份数据）
        /// </summary>
        public virtual bool Contains(GameObject item)
        {
            if (item == null || _nowItem == null)
            {
                return false;
            }
            if (_nowItem == item)
            {
                return true;
            }
            // Two different UI objects count as the same item when their ActiveItemData compare
            // equal.
            var data = GetActiveData(item);
            return data != null && data == GetActiveData(_nowItem);
        }

        /// <summary>
        /// 放入格子；格子里已有物品时，把原物品换到拖入物品原来的容器
        /// </summary>
        public virtual bool AddItem(GameObject item)
        {
            if (item == null)
            {
                return false;
            }
            var data = GetActiveData(item);
            if (data == null)
            {
                return false;
            }
            // Dropping an item back onto its own slot only re-centers it; the data and OnChange
            // are left alone.
            if (_nowItem == item)
            {
                //放回原来的格子
                SetUIItemTransform();
                return true;
            }
            // This check comes before any swap, so a refused item leaves both containers as they
            // were.
            if (!CanPutData(data))
            {
                return false;
            }
            if (_nowItem != null && !SwapNowItemTo(item))
            {
                return false;
            }
            // The write comes after the swap, by which time RemovedItem has taken the old data out
            // of this index.
            if (!PutDataToInventory(data))
            {
                return false;
            }
            _nowItem = item;
            // The item's container link is how a later swap finds where the drag started.
            if (item.TryGetComponent(out IClickAble clickAble))
            {
                clickAble.UpdateContainer(this);
            }
            SetUIItemTransform();
            OnChange?.Invoke(item);
            return true;
        }

        public bool AddItem(GameObject item, int index)
        {
            // For example, AddItem(x, 1) returns false without looking at x.
            if (index != 0)
            {
                return false;
            }
            return AddItem(item);
        }

        /// <summary>
        /// 从格子移除，并移除背包里此格子位置的数据
        /// 物品的容器记录不清空，放入新容器时由新容器更新
        /// </summary>
        public virtual bool RemovedItem(GameObject item)
        {
            if (item == null || item != _nowItem)
            {
                return false;
            }
            var data = GetActiveData(item);
            if (data != null && _targetInventory != null)
            {
                var inventory = _targetInventory.GetInventory;
                // Removes only if this slot's inventory position still holds this item's data.
                if (inventory.GetIndex(data) == _slotIndex)
                {
                    inventory.RemovedItemAt(_slotIndex, out _);
                }
            }
            _nowItem = null;
            OnChange?.Invoke(item);
            return true;
        }

        public bool RemovedItemAt(int index, out GameObject removeitem)
        {
            removeitem = null;
            if (index != 0 || _nowItem == null)
            {
                return false;
            }
            removeitem = _nowItem;
            return RemovedItem(removeitem);
        }

        public int GetIndex(GameObject item)
        {
            if (item != null && item == _nowItem)
            {
                return 0;
            }
            return -1;
        }

        public GameObject GetItem(int index)
        {
            return index == 0 ? _nowItem : null;
        }

        public GameObject FindByRule(Func<GameObject, bool> rule)
        {
            if (_nowItem != null && rule != null && rule(_nowItem))
            {
                return _nowItem;
            }
            return null;
        }

        public bool IsEmpty()
        {
            return _nowItem == null;
        }

        /// <summary>
        /// 清空格子显示：UI物品回到对象池，背包数据保留
        /// </summary>
        public void Clear()
        {
            if (_nowItem == null)
            {
                return;
            }
            var item = _nowItem;
            _nowItem = null;
            // The container link is cleared before pooling so the pooled object no longer points
            // at this slot.
            if (item.TryGetComponent(out IClickAble clickAble))
            {
                clickAble.UpdateContainer(null);
            }
            LogicManager.Instance.BackToLogicPool(item);
            OnChange?.Invoke(item);
        }

        public GameObject[] GetAllItem(Func<GameObject, bool> rule)
        {
            if (_nowItem != null && (rule == null || rule(_nowItem)))
            {
                return new[] { _nowItem };
            }
            return Array.Empty<GameObject>();
        }

        /// <summary>
        /// 把格子里的UI物品摆到格子中心
        /// </summary>
        protected void SetUIItemTransform()
        {
            if (_nowItem == null)
            {
                return;
            }
            var itemTransform = _nowItem.transform;
            itemTransform.SetParent(transform);
            itemTransform.localPosition = Vector3.zero;
            itemTransform.localScale = Vector3.one;
        }

        /// <summary>
        /// 数据能否放到此格子：背包里别的位置已经有这份数据时不能放
        /// </summary>
        private bool CanPutData(ActiveItemData data)
        {
            if (_targetInventory == null)
            {
                return true;
            }
            var index = _targetInventory.GetInventory.GetIndex(data);
            // For example, data at index 3 with _slotIndex 3 is allowed, at index 5 it is refused,
            // and -1 means it is not in the inventory.
            return index < 0 || index == _slotIndex;
        }

        private bool PutDataToInventory(ActiveItemData data)
        {
            if (_targetInventory == null)
            {
                return true;
            }
            var inventory = _targetInventory.GetInventory;
            // Data already at this index is not added a second time.
            if (inventory.GetIndex(data) == _slotIndex)
            {
                return true;
            }
            return inventory.AddItem(data, _slotIndex);
        }

        /// <summary>
        /// 交换：格子里原来的物品放到拖入物品原来的容器，失败则原物品留在格子里
        /// </summary>
        private bool SwapNowItemTo(GameObject item)
        {
            if (!item.TryGetComponent(out IClickAble clickAble))
            {
                return false;
            }
            var fromContainer = clickAble.GetContainer();
            // With no source container, or when the drag started in this slot, there is nowhere to
            // swap to.
            if (fromContainer == null || ReferenceEquals(fromContainer, this))
            {
                return false;
            }
            var before = _nowItem;
            // If the source already holds the current item, as the same object or the same data, a
            // swap would duplicate it.
            if (fromContainer.Contains(before))
            {
                return false;
            }
            // Removing first frees this slot's inventory position and lets the source take the old
            // item.
            RemovedItem(before);
            if (fromContainer.AddItem(before))
            {
                return true;
            }
            //放不进去，放回来
            var beforeData = GetActiveData(before);
            // The rollback rewrites the data and restores the UI directly, bypassing AddItem's
            // checks.
            if (beforeData != null)
            {
                PutDataToInventory(beforeData);
            }
            _nowItem = before;
            SetUIItemTransform();
            OnChange?.Invoke(before);
            return false;
        }

        private static ActiveItemData GetActiveData(GameObject item)
        {
            // Objects without IActiveItemData give null, which AddItem treats as a refusal and
            // Contains as no match.
            if (item != null && item.TryGetComponent(out IActiveItemData activeItemData))
            {
                return activeItemData.ActiveData;
            }
            return null;
        }
    }
}
