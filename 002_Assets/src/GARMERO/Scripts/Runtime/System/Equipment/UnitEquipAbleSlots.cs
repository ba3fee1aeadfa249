/*
 * Holds a fixed number of equipment slots for a unit, each slot holding a GameObject that exposes
 * IEquipAble. Adding goes through SetItem, which asks the item whether it may be equipped here,
 * stores it, calls Equip, records its data in the bound Inventory and raises OnOrderEquip. Removal
 * runs the reverse through RemoveByIndex. Awake must run before slot access because it allocates
 * the array, while BindData is optional.
 */
using System;
using System.Linq;
using GARMERO.Data;
using UnityEngine;
using VContainer;

namespace GARMERO.Equipment
{
    public class UnitEquipAbleSlots : UnitBase, IEquipAbleSlots
    {
        [SerializeField] private int slotCount = 2;
        [Inject] protected LogicManager LogicManager;
        /// <summary>
        /// One entry per slot, where null means empty, so every scan below tests for null.
        /// </summary>
        protected GameObject[] Equipments;
        public event Action<GameObject> OnOrderEquip;
        public event Action<GameObject> OnOrderUnEquip;
        /// <summary>
        /// When null, equipping and removal only change the slots and skip inventory bookkeeping.
        /// </summary>
        protected Inventory _equipInventory;
        private int _nowEquipIndex = 0;

        void Awake()
        {
            Equipments = new GameObject[slotCount];
        }

        public void BindData(Inventory data)
        {
            _equipInventory = data;
        }

        /// <summary>
        /// Nulls every slot without calling UnEquip, firing events or touching the inventory for
        /// items that were held.
        /// </summary>
        public override void Show()
        {
            ClearAll();
        }

        /// <summary>
        /// Drops every subscriber to both events, so listeners must subscribe again after Hide.
        /// </summary>
        public override void Hide()
        {
            OnOrderEquip = null;
            OnOrderUnEquip = null;
        }

        public int GetBagCount()
        {
            return Equipments.Length;
        }

        public bool Contains(GameObject item)
        {
            for (var i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] == item)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// index must lie within the slot array. A null or refused item leaves the slot unchanged
        /// and returns false. An accepted item overwrites the slot with no UnEquip for the previous
        /// occupant, and Equip runs before the inventory add and the event.
        /// </summary>
        public bool SetItem(int index, GameObject item)
        {
            //物品不为空才允许添加进包含中
            if (item != null)
            {
                var target = item.GetInterface<IEquipAble>();
                if (!target.JudgeCanEquip(this.gameObject))
                {
                    Debug_M.Log(gameObject.name + "无法装备此物品:" +
                                           item.gameObject.name);
                    return false;
                }

                Debug_M.Log(gameObject.name + "装备成功:" +
                                       item.gameObject.name);
                Equipments[index] = item;
                target.Equip(gameObject);

                if (_equipInventory != null)
                {
                    _equipInventory.GetInventory.AddItem(item.GetActiveItemData());
                }

                OnOrderEquip?.Invoke(item);
                return true; //添加成功
            }

            return false;
        }

        public GameObject GetFirstEquipment()
        {
            for (int i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] != null)
                {
                    return Equipments[i];
                }
            }

            return null;
        }

        public GameObject GetEquipmentByBodyPoint(BodyPointType bodyPointType)
        {
            for (int i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] != null && Equipments[i].GetInterface<IEquipAble>().GetEquipedBodypoint() == bodyPointType)
                {
                    return Equipments[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first empty slot is tried. With slots [A, null, null] the item goes to index 1,
        /// and if SetItem refuses it, false is returned without trying index 2.
        /// </summary>
        public bool AppendItem(GameObject item)
        {
            for (int i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] == null)
                {
                    if (SetItem(i, item))
                    {
                        return true; //找到装备位置
                    }

                    return false; //当前装备位置不能装备
                }
            }

            Debug_M.Log("没找到可装备的位置");
            return false;
        }

        /// <summary>
        /// An out-of-range index or empty slot returns null with no side effects. Otherwise the
        /// slot is cleared, OnOrderUnEquip fires, UnEquip runs, and finally the item's data leaves
        /// the inventory.
        /// </summary>
        public GameObject RemoveByIndex(int index)
        {
            if (index < 0 || index >= Equipments.Length || Equipments[index] == null)
                return null;

            var equipment = Equipments[index];
            Equipments[index] = null;
            OnOrderUnEquip?.Invoke(equipment);
            equipment.GetInterface<IEquipAble>().UnEquip();
            if (_equipInventory != null && equipment != null)
            {
                _equipInventory.GetInventory.RemovedItem(equipment.GetActiveItemData());
            }

            return equipment;
        }

        public bool RemoveByItem(GameObject item)
        {
            var index = GetIndexByRule(p=>p.gameObject == item);
            // A -1 index falls to the range check and gives null. UnityEngine.Object's implicit
            // bool conversion makes the result true only when something was removed.
            return RemoveByIndex(index); //装备位置移除null
        }

        public bool IsEqmpty()
        {
            for (int i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] != null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With zero slots this is true, and so is IsEqmpty.
        /// </summary>
        public bool IsFull()
        {
            foreach (var equip in Equipments)
            {
                if (equip == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// There is no range check, so an index outside the array throws IndexOutOfRangeException.
        /// </summary>
        public GameObject GetItemByIndex(int index)
        {
            return Equipments[index];
        }

        /// <summary>
        /// Empty slots are skipped, so findRule never receives null. Returns the lowest matching
        /// index, or -1.
        /// </summary>
        public int GetIndexByRule(Func<GameObject, bool> findRule)
        {
            for (var i = 0; i < Equipments.Length; i++)
            {
                if (Equipments[i] == null)
                    continue;
                if (findRule(Equipments[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public GameObject[] GetAllItem()
        {
            // The new array holds only occupied slots in order, so its indices need not match slot
            // indices.
            return Equipments.Where(p => p != null).ToArray();
        }

        public void ClearAll()
        {
            // Returns early until Awake has allocated the array.
            if (Equipments == null)
                return;

            for (var i = 0; i < Equipments.Length; i++)
            {
                Equipments[i] = null;
            }
        }
    }
}
