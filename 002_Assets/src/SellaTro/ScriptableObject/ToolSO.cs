/*
 * Groups gameplay helpers around GameObjects by wrapping them in small structs: a role, an
 * equipment object, a slot set, an item user and a blackboard user, each with its own extension
 * methods so calls can be chained. Equipment moves along one path: an ActiveItemData in the role's
 * bag is turned into a logic GameObject by CreateLogicGo, added to an IEquipAbleSlots with
 * AppendItem, and later removed with RemoveByItem and handed back to the LogicManager pool. The
 * slot set is picked from the ItemType flags in the order Armor, Flower, Weapon. ControllWrapper
 * caches movement interfaces in Awake and then subscribes to player input events on request.
 */
using GARMERO;
using System;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.Item;
using UnityEngine;

public static class ToolGOExtention
{
    #region BASE
    /// <summary>
    /// Passes the optional delay straight to LogicManager; a null delay leaves the pool's own
    /// handling of "no delay" in charge.
    /// </summary>
    public static void BackToLogicPool(this GameObject logicgo, float? delay = null)
    {
        LogicManager.Instance.BackToLogicPool(logicgo, delay);
    }
    /// <summary>
    /// Returns null when the object has no IActiveItemData, so callers must check before reading
    /// ItemData.
    /// </summary>
    public static ActiveItemData GetActiveItemData(this GameObject gameObject)
    {
        var logic = gameObject.GetInterface<IActiveItemData>();
        if (logic is null) return null;
        return logic.ActiveData;
    }

    /// <summary>
    /// Returns the item data only when it is an ActiveEquipmentItemData; the 'as' cast gives null
    /// for plain item data.
    /// </summary>
    public static ActiveEquipmentItemData GetActiveEquipItemData(this GameObject gameObject)
    {
        var logic = gameObject.GetInterface<IActiveItemData>();
        var eq = logic.ActiveData as ActiveEquipmentItemData;
        if (eq == null) return null;
        return eq;
    }
    /// <summary>
    /// Does nothing when the object has no IHealth, and returns the same object either way so the
    /// call can be chained.
    /// </summary>
    public static GameObject ResetHealth(this GameObject go, int health)
    {
        if (go.TryGetInterface<IHealth>(out var ihealth))
        {
            ihealth.ResetHealth(health);
        }

        return go;
    }
    #endregion
}



#region ACTIVE
/// <summary>
/// Factory methods that wrap a value in the matching tool struct, so each set of extension methods
/// applies only to its own kind of subject.
/// </summary>
public static class ToolExtension
{
    public static ToolActive ToolActive(this ActiveItemData activeItemData) => new ToolActive(activeItemData);

    public static ToolRole ToolRole(this GameObject role) => new ToolRole(role);
    public static ToolEquipment ToolEquipment(this GameObject weapon) => new ToolEquipment(weapon);
    public static ToolEquipmentSlot ToolEquipmentSlot(this IEquipAbleSlots iEquipAbleSlots) => new ToolEquipmentSlot(iEquipAbleSlots);

    public static ToolItem ToolItem(this GameObject user) => new ToolItem(user);

    public static ToolCombat ToolCombat(this GameObject user) => new ToolCombat(user);

    public static ToolBlackBoard ToolBlackBorad(this GameObject user) => new ToolBlackBoard(user);


}
#endregion
#region ROLE
/// <summary>
/// Value wrapper for a character GameObject; a default instance holds a null Role, which most
/// methods below check first.
/// </summary>
public struct ToolRole
{
    public GameObject Role;

    public ToolRole(GameObject role)
    {
        Role = role;
    }
}

public static class ToolRoleExtension
{
    public static void Shoot(this ToolRole role)
    {
        // The null-conditional call skips shooting when no IShootAble attack is found, but the
        // IWeaponSlots lookup itself is not checked.
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>()?.Shoot();
    }
    /// <summary>
    /// Looks up the IAoeShoot attack twice and runs reload before shoot; if the attack is missing,
    /// both calls are skipped.
    /// </summary>
    public static void AoeReloadAndAttack(this ToolRole role)
    {
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IAoeShoot>()?.AoeReload();
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IAoeShoot>()?.AoeShoot();
    }
    /// <summary>
    /// Fires the AOE attack without reloading first, unlike AoeReloadAndAttack.
    /// </summary>
    public static void AoeReloadAttack(this ToolRole role)
    {
        role.Role.GetInterface<IWeaponSlots>().GetAttackByType<IAoeShoot>()?.AoeShoot();
    }
    /// <summary>
    /// Logs and returns early when either the weapon slots or the charge attack is missing; the
    /// normalize value is passed on unchanged.
    /// </summary>
    public static void ChargeShoot(this ToolRole role, float normalize)
    {
        var weaponSlot = role.Role.GetInterface<IWeaponSlots>();
        if (weaponSlot == null)
        {
            Debug_M.Log("weaponslots is null");
            return;
        }
        var charge = weaponSlot.GetAttackByType<IChargeShootAble>();
        if (charge == null)
        {
            Debug_M.Log("chargeshoot is null");
            return;
        }
        charge.ChargeShoot(normalize);
    }


    /// <summary>
    /// Takes the attack from the flower slot rather than the weapon slots; a missing IFlowerSkill
    /// skips the call.
    /// </summary>
    public static void UseFlower(this ToolRole role)
    {
        role.Role.GetInterface<IFlowerSlot>().GetAttackByType<IFlowerSkill>()?.UseFlower();
    }

    /// <summary>
    /// 角色是否有武器
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public static bool JudgeHaveWeapon(this ToolRole role)
    {
        if (role.Role is null) return false;
        // Only the first equipped item in the weapon slots is checked; any non-null item there
        // counts as having a weapon.
        if (role.Role.GetInterface<IWeaponSlots>().GetFirstEquipment() is null) return false;

        return true;
    }
    /// <summary>
    /// 从背包施放一个武器
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public static bool EquipAnyWeaponFromBag(this ToolRole role)
    {
        if (role.Role is null) return false;
        var bag = role.Role.GetInterface<IItemBag>();
        if (bag is null) return false;
        var weaponSlots = role.Role.GetInterface<IWeaponSlots>();
        if (weaponSlots is null) return false;
        if (weaponSlots.GetFirstEquipment() is not null) return false;

        // Each bag entry whose ItemType has the Weapon flag gets a new logic object at the role's
        // position; the first one that equips successfully ends the loop with true.
        foreach (ActiveItemData active in bag.GetAllItem())
        {
            bool relsult = false;
            ToolEquipment e = default;
            if (active is not null)
            {
                if (active.ItemData.ItemType.HasFlag(ItemType.Weapon))
                {
                    e = active.ItemData.CreateLogicGo(role.Role.transform.position, active).ToolEquipment();
                    relsult = role.EquipEquipment(e);
                }
            }
            // A failed equip sends the new logic object back to the pool. For non-weapon or null
            // entries, e is still default, and BackToPool returns at once on its null equipment.
            if (!relsult) e.BackToPool();
            else return true;
        }
        return true;

    }

    /// <summary>
    /// Wraps the raw GameObject and defers to the ToolEquipment overload.
    /// </summary>
    public static bool EquipEquipment(this ToolRole role, GameObject equipment)
    {
        return role.EquipEquipment(equipment.ToolEquipment());
    }

    public static bool EquipEquipment(this ToolRole role, ToolEquipment equipment)
    {
        if (equipment.equipment is null) return false;
        if (role.Role is null) return false;
        IEquipAbleSlots slot;
        // Reads the type through GetActiveItemData, so the equipment must carry IActiveItemData or
        // this line throws.
        var type = equipment.equipment.GetActiveItemData().ItemData.ItemType;
        // The flag order decides the slot set when several flags are set: an item flagged
        // Armor|Weapon goes to IArmorSlots, because Armor is tested first.
        if (type.HasFlag(ItemType.Armor)) { slot = role.Role.GetInterface<IArmorSlots>(); }
        else if (type.HasFlag(ItemType.Flower)) { slot = role.Role.GetInterface<IFlowerSlot>(); }
        else if (type.HasFlag(ItemType.Weapon)) { slot = role.Role.GetInterface<IWeaponSlots>(); }
        else { Debug_M.LogErr($"装备失败，没找到这个装备类型:{type}"); return false; }

        if (slot is null) return false;
        // The slot set's AppendItem result is returned, so a full or refusing slot set gives
        // false.
        return slot.AppendItem(equipment.equipment);
    }

    /// <summary>
    /// Picks the slot set with the same flag order as EquipEquipment, then swaps through
    /// ToolEquipmentSlot.Exchange. 'before' receives whatever was in that body point.
    /// </summary>
    public static bool ExchangeEquipment(this ToolRole role, ToolEquipment exchange, out ToolEquipment before)
    {
        before = default;
        if (role.Role is null) return false;
        if (exchange.equipment is null) return false;
        IEquipAbleSlots slot;
        var type = exchange.equipment.GetActiveItemData().ItemData.ItemType;
        if (type.HasFlag(ItemType.Armor)) { slot = role.Role.GetInterface<IArmorSlots>(); }
        else if (type.HasFlag(ItemType.Flower)) { slot = role.Role.GetInterface<IFlowerSlot>(); }
        else if (type.HasFlag(ItemType.Weapon)) { slot = role.Role.GetInterface<IWeaponSlots>(); }
        else { Debug_M.LogErr($"装备失败，没找到这个装备类型:{type}"); return false; }

        return slot.ToolEquipmentSlot().Exchange(exchange.equipment, out before);
    }



    /// <summary>
    /// Searches every IEquipAbleSlots on the role and unequips only the first item found at the
    /// given body point. Returns default (null equipment) when no slot set holds one.
    /// </summary>
    public static ToolEquipment UnEquipEquipment(this ToolRole role, BodyPointType bodyPointType)
    {
        foreach (var slot in role.Role.GetInterfaces<IEquipAbleSlots>())
        {

            var equipment = slot.GetEquipmentByBodyPoint(bodyPointType);
            if (equipment is not null)
            {
                return equipment.ToolEquipment().UnEquip();
            }
        }

        return default;
    }


}
#endregion

#region EQUIPMENT


/// <summary>
/// Value wrapper for an equipment GameObject; most extension methods return it so that steps such
/// as UnEquip().BackToPool() can be chained.
/// </summary>
public struct ToolEquipment
{
    public GameObject equipment;

    public ToolEquipment(GameObject weapon)
    {
        equipment = weapon;
    }

}




public static class ToolEquipmentExtension
{


    /// <summary>
    /// Only items with the Droped flag can drop. Random.Range(0, 1f) is compared with
    /// DropProbility, so a probability of 0.3 drops about three times in ten; dropthing stays null
    /// otherwise.
    /// </summary>
    public static ToolEquipment RandomDrop(this ToolEquipment equipment, out GameObject dropthing)
    {
        dropthing = null;
        var weaponData = equipment.equipment.GetActiveItemData();
        if (weaponData.ItemData.ItemType.HasFlag(ItemType.Droped))
        {
            if (UnityEngine.Random.Range(0, 1f) <= weaponData.ItemData.DropProbility)
            {
                dropthing = weaponData.ItemData.CreateGroundItem(equipment.equipment.transform.position, weaponData);
            }
        }

        return equipment;
    }

    /// <summary>
    /// Always creates the ground item at the equipment's position, with no flag or probability
    /// check.
    /// </summary>
    public static ToolEquipment CreateGroundItem(this ToolEquipment equipment, out GameObject dropthing)
    {
        var weaponData = equipment.equipment.GetActiveItemData();
        dropthing = weaponData.ItemData.CreateGroundItem(equipment.equipment.transform.position, weaponData);
        return equipment;
    }

    /// <summary>
    /// Returns at once for a wrapper with no object, which makes it safe to chain after UnEquip or
    /// on default values.
    /// </summary>
    public static void BackToPool(this ToolEquipment equipment, float? delay = null)
    {
        if (equipment.equipment == null) return;
        LogicManager.Instance.BackToLogicPool(equipment.equipment, delay);
    }

    /// <summary>
    /// Finds the owner through IEquipAble.Equiper and asks each of the owner's slot sets to remove
    /// the object, stopping at the first that succeeds. The object is not pooled here; that is left
    /// to a chained BackToPool.
    /// </summary>
    public static ToolEquipment UnEquip(this ToolEquipment equ)
    {
        GameObject go = equ.equipment;

        if (go == null) return equ;

        GameObject owner = go.GetInterface<IEquipAble>().Equiper;
        bool remove = false;
        foreach (var slots in owner.GetInterfaces<IEquipAbleSlots>())
        {
            if (slots.RemoveByItem(go))
            {
                remove = true;
                break;
            }
        }
        Debug_M.Log($"{go.name}卸载装备:{remove},Type:{go.GetActiveItemData().ItemData.ItemType}");
        return equ;
    }


    /// <summary>
    /// Removes only the item data from the owner's bag; the equipment GameObject itself is left as
    /// it is.
    /// </summary>
    public static ToolEquipment RemoveFromBag(this ToolEquipment equ)
    {
        if (equ.equipment is null) return equ;

        var bag = equ.equipment.GetInterface<IEquipAble>().Equiper.GetInterface<IItemBag>();
        if (bag is null) return equ;
        bag.RemoveByItem(equ.equipment.GetActiveItemData());

        return equ;
    }



    /// <summary>
    /// 交换装备
    /// </summary>
    /// <param name="equ"></param>
    /// <returns>是否交换成功</returns>
    public static bool ExchangeEquipment(this ToolEquipment equ, out ToolEquipment before)
    {
        before = default;
        if (equ.equipment == null) return false;
        var owner = equ.equipment.GetInterface<IEquipAble>().Equiper;
        IEquipAbleSlots slot;
        var type = equ.equipment.GetActiveItemData().ItemData.ItemType;
        if (type.HasFlag(ItemType.Armor)) { slot = owner.GetInterface<IArmorSlots>(); }
        else if (type.HasFlag(ItemType.Flower)) { slot = owner.GetInterface<IFlowerSlot>(); }
        else if (type.HasFlag(ItemType.Weapon)) { slot = owner.GetInterface<IWeaponSlots>(); }
        else { Debug_M.LogErr($"装备失败，没找到这个装备类型:{type}"); return false; }

        return slot.ToolEquipmentSlot().Exchange(equ.equipment, out before);
    }



}

/// <summary>
/// Wraps an IEquipAbleSlots so that slot-level switching and swapping read as extension calls.
/// </summary>
public struct ToolEquipmentSlot
{
    public IEquipAbleSlots EquipAbleSlots;

    public ToolEquipmentSlot(IEquipAbleSlots equipAbleSlots)
    {
        this.EquipAbleSlots = equipAbleSlots;
    }
}
public static class ToolEquipmentSlotExtension
{
    /// <summary>
    /// Cycles the equipment at one body point through the unequipped bag items with that body
    /// point, in the direction given by the sign of dir; a dir of 0 changes nothing. The bag is
    /// taken from the GameObject that owns the slots component.
    /// </summary>
    public static void SwitchWeapon(this ToolEquipmentSlot toolEquipmentSlot, BodyPointType bodyPointType, int dir)
    {
        IEquipAbleSlots slots = toolEquipmentSlot.EquipAbleSlots;
        var goitems = slots.GetEquipmentByBodyPoint(bodyPointType);

        if (goitems is not null)
        {
            var bag = (slots as MonoBehaviour).gameObject.GetInterface<IItemBag>();
            //判断 是 正 开始 
            //遍历当前部位的 找到 符合的
            var activedata = goitems.GetInterface<IActiveItemData>().ActiveData;


            // The search starts one step past the current item. With five bag entries, the current
            // item at index 1 and dir = 1, indices 2, 3 and 4 are tried first, then the
            // wrap-around loop tries 0.
            var index = bag.GetIndexByRule(p => p == activedata) + dir;

            ActiveItemData activeItemData = null;
            int findeindex = 0;
            Debug_M.Log($"切换装备 开始index:{index},:{bodyPointType}");
            if (dir > 0)
            {
                for (int i = index; i < bag.GetBagCount(); i++)
                {
                    var data = bag.GetItemByIndex(i);
                    if (data is null) continue;
                    if (data as ActiveEquipmentItemData is null) continue;
                    if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && (data as ActiveEquipmentItemData).IsEquiped == false)
                    {
                        activeItemData = data;
                        findeindex = i;
                        Debug_M.Log($"切换装备:{activeItemData.ItemData.ItemName},findeindex:{findeindex}");
                        break;
                    }
                }

                if (activeItemData is null)
                {
                    for (int i = 0; i < index; i++)
                    {
                        var data = bag.GetItemByIndex(i);
                        if (data is null) continue;
                        if (data as ActiveEquipmentItemData is null) continue;
                        if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && (data as ActiveEquipmentItemData).IsEquiped == false)
                        {
                            activeItemData = data;
                            findeindex = i;
                            Debug_M.Log($"切换装备:{activeItemData.ItemData.ItemName},findeindex:{findeindex}");
                            break;
                        }
                    }
                }
                // The current item is unequipped and pooled before the new logic object is
                // appended, so the body point is free for AppendItem.
                if (activeItemData is not null && activeItemData != goitems.GetInterface<IActiveItemData>().ActiveData)
                {
                    var go = activeItemData.ItemData.CreateLogicGo(null, activeItemData);
                    slots.GetEquipmentByBodyPoint(bodyPointType).ToolEquipment().UnEquip().BackToPool();
                    slots.AppendItem(go);
                }
                Debug_M.Log($"切换装备:{activeItemData == null},findIndex:{findeindex}");
            }
            //反向寻找
            if (dir < 0)
            {
                // Backward search: with the current item at index 0 and dir = -1, index is -1, so
                // this loop is skipped and the loop below scans from the last entry down to 0.
                for (int i = index; i >= 0; i--)
                {
                    var data = bag.GetItemByIndex(i);
                    if (data is null) continue;
                    if (data as ActiveEquipmentItemData is null) continue;
                    if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && (data as ActiveEquipmentItemData).IsEquiped == false)
                    {
                        activeItemData = data;
                        findeindex = i;
                        Debug_M.Log($"切换装备:{activeItemData.ItemData.ItemName},findeindex:{findeindex}");
                        break;
                    }
                }

                if (activeItemData is null)
                {
                    for (int i = bag.GetBagCount() - 1; i > index; i--)
                    {
                        var data = bag.GetItemByIndex(i);
                        if (data is null) continue;
                        if (data as ActiveEquipmentItemData is null) continue;
                        if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && (data as ActiveEquipmentItemData).IsEquiped == false)
                        {
                            activeItemData = data;
                            findeindex = i;
                            Debug_M.Log($"切换装备:{activeItemData.ItemData.ItemName},findeindex:{findeindex}");
                            break;
                        }
                    }
                }
                if (activeItemData is not null && activeItemData != goitems.GetInterface<IActiveItemData>().ActiveData)
                {
                    var go = activeItemData.ItemData.CreateLogicGo(null, activeItemData);
                    slots.GetEquipmentByBodyPoint(bodyPointType).ToolEquipment().UnEquip().BackToPool();
                    slots.AppendItem(go);
                    return;
                }
            }
        }
        else
        {
            //如果是位置没有，那么需要检索背包
            var bag = (slots as MonoBehaviour).gameObject.GetInterface<IItemBag>();
            ActiveItemData activeItemData = null;
            if (dir > 0)
            {
                // The match is overwritten on every hit, so dir > 0 ends with the highest-index
                // match.
                for (int i = 0; i < bag.GetBagCount(); i++)
                {
                    var data = bag.GetItemByIndex(i);
                    var eqData = data as ActiveEquipmentItemData;
                    if (data is null) continue;
                    if (data as ActiveEquipmentItemData is null) continue;
                    if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && eqData.IsEquiped == false && eqData.BodyPointPart == bodyPointType)
                    {
                        activeItemData = data;
                    }
                }
            }
            else if (dir < 0)
            {
                //从大到小 找
                for (int i = bag.GetBagCount() - 1; i >= 0; i--)
                {
                    var data = bag.GetItemByIndex(i);
                    var eqData = data as ActiveEquipmentItemData;
                    if (data is null) continue;
                    if (data as ActiveEquipmentItemData is null) continue;
                    if ((data as ActiveEquipmentItemData).BodyPointPart == bodyPointType && eqData.IsEquiped == false && eqData.BodyPointPart == bodyPointType)
                    {
                        activeItemData = data;
                    }
                }
            }

            if (activeItemData is not null)
            {
                var go = activeItemData.ItemData.CreateLogicGo(null, activeItemData);
                // The body point was found empty above, so this chain wraps null and both UnEquip
                // and BackToPool return without acting before the append.
                slots.GetEquipmentByBodyPoint(bodyPointType).ToolEquipment().UnEquip().BackToPool();
                slots.AppendItem(go);
            }


        }
    }

    /// <summary>
    /// 交换装备
    /// </summary>
    /// <param name="equipment"></param>
    /// <param name="beforetool"></param>
    /// <returns></returns>
    public static bool Exchange(this ToolEquipmentSlot toolEquipmentSlot, GameObject equipment, out ToolEquipment beforetool)
    {
        // Puts the incoming object into the slot's body point, taken from its IActiveEquipment
        // data. Any previous occupant is removed from the slot and returned in beforetool;
        // beforetool holds null when the slot was empty.
        beforetool = equipment.ToolEquipment();
        if (equipment is null) return false;
        // Uses GetComponent rather than GetInterface, and the 'as' cast needs the data to
        // implement IActiveEquipment.
        var weapon = equipment.GetComponent<IActiveItemData>().ActiveData as IActiveEquipment;
        var type = weapon.BodyPointPart;
        IEquipAbleSlots slot = toolEquipmentSlot.EquipAbleSlots;
        var before = slot.GetEquipmentByBodyPoint(type);
        if (before is not null)
        {
            // Removing first frees the body point so the append below can take it.
            slot.RemoveByItem(before);
        }
        slot.AppendItem(equipment);
        beforetool = before.ToolEquipment();
        return true;
    }
}

#endregion

#region ITEM
/// <summary>
/// Wraps the GameObject that picks things up; PickedUp receives it as the picker.
/// </summary>
public struct ToolItem
{
    public GameObject User;

    public ToolItem(GameObject user)
    {
        User = user;
    }
}

public static class ItemToolExtension
{
    /// <summary>
    /// Only the nearest IPickedAble within the sphere is picked up, and nothing happens when none
    /// is found.
    /// </summary>
    public static void PickSomeThingAround(this ToolItem toolItem, LayerMask layerMask, Vector3 pos, float radius = 1f)
    {
        var colliders = Physics.OverlapSphere(pos, radius, layerMask);
        IPickedAble pickedAble = null;
        float nearestDistance = Mathf.Infinity;
        foreach (var col in colliders)
        {
            var candidate = col.gameObject.GetInterface<IPickedAble>();

            if (candidate is not null)
            {
                // Distance is measured to the collider's transform position, not to its surface.
                // The strict less-than keeps the first of two equally close candidates.
                var distance = Vector3.Distance(pos, col.transform.position);
                if (distance < nearestDistance)
                {
                    pickedAble = candidate;
                    nearestDistance = distance;
                }

            }
        }

        pickedAble?.PickedUp(toolItem.User);

    }
}

#endregion
#region COMBAT

#endregion

#region BlackBorad
/// <summary>
/// Blackboard access scoped to one GameObject: each call passes User together with the key.
/// </summary>
public struct ToolBlackBoard
{
    public GameObject User;
    public ToolBlackBoard(GameObject user)
    {
        User = user;
    }
    /// <summary>
    /// Static, so every ToolBlackBoard shares one Blackboard instance; values stay apart only
    /// because each entry is keyed by the User object.
    /// </summary>
    static readonly IBlackboard Blackboard = new Blackboard();
    public IVariable<T> GetBbData<T>(string key) => Blackboard.GetBbData<T>(User, key);
    public void SetBbData<T>(string key, T variable) => Blackboard.SetBbData(User, key, variable);
    public void RemoveBbData(string key) => Blackboard.RemoveBbData(User, key);
}
#endregion

#region Controll
/// <summary>
/// Turns player input into movement, rush and jump calls on interfaces found on the same
/// GameObject, and plays the matching animations.
/// </summary>
public class ControllWrapper : MonoBehaviour
{
    IRushAble _rushAble;
    IJumpAble _jumpAble;
    IWalkAble _iWalkAble;
    IPlayAnimation _playAnimation;
    PlayerInputWrapper _playerInputWrapper;

    [SerializeField] string onGroundAnimation = "jumpdown";
    [SerializeField] string jumpupAnimation = "jumpup";
    [SerializeField] string jumpFallAnimation = "jumpfall";
    private void Awake()
    {
        _rushAble = gameObject.GetInterface<IRushAble>();
        _jumpAble = gameObject.GetInterface<IJumpAble>();
        _iWalkAble = gameObject.GetInterface<IWalkAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
        // The input wrapper is read once in Awake, so the Open and Close methods must not run
        // before Awake.
        _playerInputWrapper = GameEntry.InputManager.PlayerInput;
    }
    //跳跃
    public void JumpOpen()
    {
        // Each call adds one more subscription, so JumpBegin would run once per extra call on a
        // single input; calls to JumpOpen and JumpClose need to come in pairs.
        _playerInputWrapper.onJumpStart += JumpBegin;
    }
    public void JumpClose()
    {
        _playerInputWrapper.onJumpStart -= JumpBegin;
    }
    //冲刺
    public void RushOpen()
    {
        // The same pairing rule applies here as for the jump subscription.
        _playerInputWrapper.onRushStart += RushBegin;
    }
    public void RushClose()
    {
        _playerInputWrapper.onRushStart -= RushBegin;
    }
    //移动
    public void OrderMove()
    {
        var direction = _playerInputWrapper.Horizontal;
        // Maps the 2D input onto the ground plane (x to x, y to z); the speed factor is 1 when
        // running and 0.7 otherwise.
        _iWalkAble.SetDirection(new Vector3(direction.x, 0, direction.y), _playerInputWrapper.IsRun ? 1f : 0.7f);
    }

    /// <summary>
    /// Ignores the input while a rush is already running, so a repeated press does not restart the
    /// rush.
    /// </summary>
    private void RushBegin()
    {
        if (!_rushAble.IsRushing())
        {
            _rushAble.BeginRush();
        }
    }

    public void RushOver()
    {
        _rushAble.RushOver();
    }


    /// <summary>
    /// Jumping is blocked during a rush. The sideways push is 0.13 times the horizontal input, so
    /// full right input of 1 gives (0.13, 0, 0).
    /// </summary>
    void JumpBegin()
    {
        if (!_rushAble.IsRushing())
        {
            _jumpAble.Jump(new Vector3(0.13f * _playerInputWrapper.Horizontal.x, 0f, 0f));
            _playAnimation.PlayAnimation(jumpupAnimation);
        }
    }

    /// <summary>
    /// Plays the landing animation only when grounded and not rushing. Unlike the other methods, it
    /// looks up IPlayAnimation again instead of using the cached field.
    /// </summary>
    public void JumpArriveGround()
    {
        

        if (_jumpAble.IsOnGround() && !_rushAble.IsRushing())
            gameObject.GetInterface<IPlayAnimation>().PlayAnimation(onGroundAnimation);
    }

    /// <summary>
    /// Fall speed is negative when moving down. At -25 the fall animation plays, at -10 it does
    /// not, and it is suppressed during a rush.
    /// </summary>
    public void JudgeFall()
    {
        var speed = _jumpAble.GetFallSpeed();
        if (speed <= -20f && !_rushAble.IsRushing())
        {
            _playAnimation.PlayAnimation(jumpFallAnimation);
        }
    }
}
#endregion
