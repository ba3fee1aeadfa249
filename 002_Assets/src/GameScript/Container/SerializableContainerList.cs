/*
 * A fixed number of slots where a null slot means empty. ContainerCount sizes the list by padding
 * it with nulls or trimming from the end. Adds fill empty slots, and removals set the slot back to
 * null instead of shrinking the list, so indexes of other items stay stable. The add methods
 * refuse an item the list already contains and raise OnAddEvent; the removals raise OnRemoveEvent.
 * JudgeNull rebuilds the list as containerCount nulls when it is missing, for example after
 * serialization left it null, and most members call it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 一组存储容器。实现:索引
    /// </summary>
    /// <typeparam name="T">存储对象类型</typeparam>
    [Serializable]
    public class SerializableContainerList<T> : IContainer<T> where T : class, new()
    {
        [SerializeReference] private List<T> container;
        [SerializeField] private int containerCount;
        /// <summary>
        /// Reading the property copies the live list length into the cached field. The bounds
        /// checks in InsertItem, GetItem and RemovedItemAt use that field.
        /// </summary>
        public int ContainerCount { get => containerCount = container.Count; 
            set 
            {
                containerCount = value;
                JudgeNull();

                // For example, with 3 slots, setting 5 appends two nulls, while setting 1 removes
                // the last two slots along with their items and raises no events.
                if (container.Count<containerCount)
                {

                    while (container.Count < containerCount)
                    {
                        container.Add(null);
                    }
                    return;
                }
                else if (container.Count > containerCount)
                {
                    while (container.Count > containerCount)
                    {
                        container.RemoveAt(container.Count - 1); // 移除最后一个元素
                    }
                }
            } }
        public event Action<T> OnRemoveEvent;
        public event Action<T> OnAddEvent;
        public SerializableContainerList(int bagCount)
        {
            // The constructor goes through the setter, so the list is created by JudgeNull and
            // filled with bagCount empty slots.
            ContainerCount = bagCount;
        }

        public bool Contains(T item)
        {
            JudgeNull();
            return container.Contains(item);
        }


        /// <summary>
        /// 将物品插入到集合下标为index的位置
        /// </summary>
        public bool InsertItem(int index, T item)
        {
            // Valid indexes are 0 to containerCount - 1; anything else returns false before the
            // list is touched.
            if(index<0 || index>=containerCount)
            {
                return false;
            }
            JudgeNull();
            // Contains uses the type's Equals, so an item can sit in only one slot.
            if (container.Contains(item))
            { return false; }
            // An occupied slot is never replaced; the call returns false instead.
            if (container[index]==null)
            {
                container[index] = item;
                OnAddEvent?.Invoke(item);
                return true;
            }
            return false;
        }

        public bool AddItem(T  item)
        {
            JudgeNull();
            if (container.Contains(item))
            {
                return false;
            }
            // The first empty slot wins. For example, [a, null, b] puts the item at index 1, and a
            // list with no null slot returns false.
            for (int i = 0; i < container.Count; i++)
            {
                if (container[i]==null)
                {
                    container[i]=item;
                    OnAddEvent?.Invoke(item);
                    return true;
                }
            }
            return false;
        }

        public bool AddItem(T item, int index)
        {
            JudgeNull();
            if (container.Contains(item))
            {
                return false;
            }
            // Unlike InsertItem, this overload has no bounds check, so index must lie within the
            // list.
            if (container[index] !=null)
            {
                return false;
            }
            container[index] = item;
            OnAddEvent?.Invoke(item);
            return true;

        }


        public bool RemovedItem(T item)
        {
            JudgeNull();
            // Only the first matching slot is cleared, and the list length stays the same.
            var index = container.IndexOf(item);
            if (index >= 0)
            {
                container[index] = null;
                OnRemoveEvent?.Invoke(item);
                return true;
            }
            return false;
        }

        public int GetIndex(T item)
        {
            JudgeNull();
            return container.IndexOf(item);
        }

        public T GetItem(int index)
        {
            if (index < 0 || index >= containerCount)
            {
                return null;
            }
            JudgeNull();
            return container[index];
        }

        public T FindByRule(Func<T, bool> rule)
        {
            JudgeNull();
            // The rule is called on empty slots too, so it must accept null.
            foreach (var item in container)
            {
                if (rule(item))
                {
                    return item;
                }
            }
            return null;
        }
        public bool IsEmpty()
        {
            JudgeNull();
            foreach (var item in container)
            {
                if (item != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This reads the list without JudgeNull, so the list must already exist.
        /// </summary>
        public bool IsFull()
        {
            for (int i = 0; i < container.Count; i++)
            {
                if (container[i] == null)
                {
                    Debug_M.Log($"容器:{i}不为空:{container[i]}");
                    return false;
                }
            }
            return true;
        }
        public void Clear()
        {
            // This empties the list itself rather than nulling the slots. AddItem then has no slot
            // to fill until ContainerCount is set again, and no remove events are raised.
            container.Clear();
        }

        public T[] GetAllItem(Func<T, bool> rule = null)
        {
            JudgeNull();
            List<T> result = new List<T>();
            // With no rule, every slot is returned, so the array contains a null for each empty
            // slot.
            if (rule == null)
            {
                rule = delegate (T item)
                {
                    return true;
                };
            }
            foreach (var item in container)
            {
                if (rule(item))
                {
                    result.Add(item);
                }
            }
            return result.ToArray();
        }
        public event Action<T> OnChange;

        public bool RemovedItemAt(int index, out T removeitem)
        {
            removeitem = null;
            if (index < 0 || index >= containerCount)
            {
                return false;
            }
            JudgeNull();
            removeitem = container[index];
            container[index] = null;
            // The event fires even when the slot was already empty, passing null; the return value
            // tells whether an item was actually removed.
            OnRemoveEvent?.Invoke(removeitem);
            return removeitem != null;
        }

        private void JudgeNull()
        {
            if (container == null)
            {
                container = new List<T>(containerCount);
                while (container.Count < containerCount)
                {
                    container.Add(null);
                }
            }
        }
    }

}
