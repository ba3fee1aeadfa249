/*
 * Holds a unit's equipped objects in a fixed array of slotCount entries and keeps that array in
 * step with each item's IEquipAble. Items enter through SetItem, through AppendItem, which takes
 * the first empty slot that accepts them, or through ExchangeItem, which replaces the item already
 * on the same body point. Each equip subscribes OnUnEquipThis to the item's OnUnEquip, so an
 * unequip raised by the item clears its slot and fires OrderOnUnEquip. Objects taken out of a slot
 * come back as EquipmentResult values, and items that find no slot are turned into ground items
 * and returned to the pool.
 */
using BelmeLix.Item;
using System;
using System.Linq;
using UnityEngine;
using VContainer;

public class UnitEquipAbleSlots : UnitBase, IEquipAbleSlots, IBag<IEquipmentResult, GameObject> {

    GameObject[] Weapons;
    [SerializeField]
    int slotCount = 2;

    #region Events
    public event Action<GameObject> OrderOnEquip;
    public event Action<GameObject> OrderOnUnEquip;
    #endregion


    [Inject]
    LogicManager _logicManager;
    #region Equip
    /// <summary>
    /// Slot 0 is treated as the melee slot; an empty slot gives a wrapper around null.
    /// </summary>
    public IEquipmentResult GetMeleeWeapon() => new EquipmentResult(_logicManager, Weapons[0]);



    #endregion
    private void Awake() {
        // The array is sized once here, so later changes to slotCount do not resize it.
        Weapons = new GameObject[slotCount];
    }
    public override void Show() {
        // Only drops the references; the items are not unequipped and their OnUnEquip
        // subscriptions stay in place.
        ClearAll();
    }

    public override void Hide() {

    }

    public int GetBagCount() => Weapons.Length;


    /// <summary>
    /// Refuses null items and items that reject this unit at the body point. The previous occupant
    /// is unequipped through SetEmpty before the new item takes the slot and the equip event fires.
    /// </summary>
    public bool SetItem(int index, GameObject item, BodyPointType bodyPointType) {
        if (item != null) {
            var equip = item.GetInterface<IEquipAble>();
            if (!equip.JudgeCanEquip(gameObject, bodyPointType)) {
                return false;
            }
            SetEmpty(index);
            Weapons[index] = item;
            equip.Equip(gameObject, bodyPointType);
            OrderOnEquip?.Invoke(gameObject);
            equip.OnUnEquip += OnUnEquipThis;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true for a null item without changing the slot; only a refused item gives false.
    /// </summary>
    public bool SetItem(int index, GameObject item) {
        GameObject substitution = null;
        if (item != null) {
            var equip = item.GetInterface<IEquipAble>();
            if (!equip.JudgeCanEquip(gameObject)) {
                return false;
            }
            substitution = Weapons[index];
            if (substitution != null) {
                substitution.GetInterface<IEquipAble>().UnEquip();
            }
            Weapons[index] = item;
            equip.Equip(gameObject);
            OrderOnEquip?.Invoke(gameObject);
            equip.OnUnEquip += OnUnEquipThis;
        }
        return true;
    }
    /// <summary>
    /// Finds the slot through the equiper's IEquipAbleSlots and clears it, then unsubscribes so a
    /// later unequip of the same object does not reach this unit again.
    /// </summary>
    private void OnUnEquipThis(GameObject equipment, GameObject equiper) {
        var weaponslo = equiper.GetInterface<IEquipAbleSlots>();
        Weapons[weaponslo.GetIndexByItem(equipment)] = null;
        equipment.GetInterface<IEquipAble>().OnUnEquip -= OnUnEquipThis;
        OrderOnUnEquip?.Invoke(equipment);
    }

    /// <summary>
    /// -1视为没有装备下位置
    /// 然后扔到地面
    /// </summary>
    /// <param name="item"></param>
    /// <param name="bodyPointType"></param>
    /// <returns></returns>
    public int AppendItem(GameObject item, BodyPointType bodyPointType) {
        // Only empty slots are tried, and the index of the first one that accepts the item is
        // returned.
        for (int i = 0; i < Weapons.Length; i++) {
            if (Weapons[i] == null) {
                if (SetItem(i, item, bodyPointType)) {
                    return i;
                }
            }
        }
        // No slot accepted the item: a ground copy is created at its position, the original goes
        // back to the pool, and -1 is returned.
        var itemData = item.GetInterface<IActiveItemData>().ActiveData;
        var itemGroundResult = itemData.ItemData.CreateGroundItem(item.transform.position,null);
        //把原来的东西回收
        itemData.ItemData.BackToPool(item);
      
        return -1;
    }


    /// <summary>
    /// When no body point is given, it is read from the equipment rule data looked up by this
    /// unit's GameObject name.
    /// </summary>
    public IEquipmentResult ExchangeItem(GameObject item, BodyPointType? bodyPointType = null) {
        bool hadEquip = false;
        if (bodyPointType == null) {
            var equipMentData = (item.GetInterface<IActiveItemData>().ActiveData.ItemData as ItemEquipment).EquipMentData;
            bodyPointType = equipMentData.GetEquipMentRuleData(gameObject.name, out _, null).EquipPoint;
        }
        //判断部位
        for (int i = 0; i < Weapons.Length; i++) {

            // On a slot whose item sits on the same body point, that item is unequipped and the
            // new one is tried; on success the old item is returned so the caller can pool or drop
            // it. If the new item is refused, the old one stays removed and the search goes on.
            var exweapon = Weapons[i];
            if (exweapon != null) {
                BodyPointType point = exweapon.GetInterface<IEquipAble>().GetEquipedBodypoint();
                //当有相同部位时
                if (point == bodyPointType) {
                    hadEquip = true;
                    SetEmpty(i);
                    if (SetItem(i, item, bodyPointType.Value)) {
                        return new EquipmentResult(_logicManager, exweapon);
                    }
                }
            }
        }
        // Only when no slot held that body point is the item appended, which may end with it
        // dropped to the ground.
        if (!hadEquip) {
            AppendItem(item, bodyPointType.Value);
        }
        // The default value wraps null, so BackToPool and DropToGround on it do nothing.
        return default(EquipmentResult);

    }

    public int AppendItem(GameObject item) {
        for (int i = 0; i < Weapons.Length; i++) {
            if (Weapons[i] == null) {
                if (SetItem(i, item)) {
                    return i;
                }
            }
        }
        //扔掉原来的物体
        var itemData = item.GetInterface<IActiveItemData>().ActiveData;
        itemData.ItemData.CreateGroundItem(item.transform.position,null);
        //把原来的东西回收
        itemData.ItemData.BackToPool(item);
        return -1;
    }
    public IEquipmentResult SetEmpty(int index) {
        var sub = Weapons[index];
        if (sub != null) {
            sub.GetInterface<IEquipAble>().UnEquip();
        }
        Weapons[index] = null;
        // For an empty slot this wraps null.
        return new EquipmentResult(_logicManager, sub);
    }
    public IEquipmentResult GetItemByIndex(int index) {
        return new EquipmentResult(_logicManager, Weapons[index]);
    }
    public int GetIndexByItem(GameObject item) {
        for (int i = 0; i < Weapons.Length; i++) {
            if (Weapons[i] == item) {
                return i;
            }
        }
        // -1 means the object is not in any slot.
        return -1;
    }


    public IEquipmentResult[] GetAllItem() {

        // Empty slots are skipped, so result indices do not match slot indices.
        return Weapons.Where(p => p != null).Select(p => new EquipmentResult(_logicManager, p)).Cast<IEquipmentResult>().ToArray();
    }

    public void ClearAll() {
        if (Weapons != null) {
            for (int i = 0; i < Weapons.Length; i++) {
                Weapons[i] = null;
            }
        }
    }



}



public static class EquipentSlotsExtension {
    /// <summary>
    /// Returns the T at index 0 of the first equipped item that has IWeaponAble and supplies a
    /// non-null T; gives null when nothing matches or the object has no IEquipAbleSlots.
    /// </summary>
    public static T GetAttackByEquiper<T>(this GameObject equiper) where T : class, IInterface {
        T result = default;

        equiper.TryGetInterfaceRunAction<IEquipAbleSlots>(weaponslo => {
            var equiments = weaponslo.GetAllItem();
            if (equiments == null) {
                return;
            }
            foreach (var e in equiments) {
                if (e != null && e.GetEquipment().TryGetInterface(out IWeaponAble toolAble)) {
                    result = toolAble.GetIntefaceByIndex<T>(0);
                    if (result != null) {
                        return;
                    }
                }
            }
        });
        return result;
    }
}
