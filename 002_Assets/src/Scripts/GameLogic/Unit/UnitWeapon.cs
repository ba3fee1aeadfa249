/*
 * Turns a weapon's configured attack templates into runtime attacks for whoever equips it. Show
 * and Hide subscribe to and unsubscribe from the equip events. Each equip releases the previous
 * copies, then clones every template in unitWeaponData.NeedAttacks and binds it with this object
 * as weapon and the equipper as holder. Callers then fetch attacks by type through GetAttack or
 * GetIntefaceByIndex.
 */
using GARMERO.Combat;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnitEquipMent))][RequireComponent(typeof(CombatInfo))]
public class UnitWeapon :UnitBase, IWeaponAble
{
    public UnitWeaponData unitWeaponData;
    private AttackData[] _attackDatas;

    public override void Show()
    {
        this.gameObject.GetInterface<IEquipAble>().OnEquip += OnEquip;
        this.gameObject.GetInterface<IEquipAble>().OnUnEquip += OnUnEquip;
    }


    public override void Hide()
    {
        this.gameObject.GetInterface<IEquipAble>().OnEquip -= OnEquip;
        this.gameObject.GetInterface<IEquipAble>().OnUnEquip -= OnUnEquip;
    }

    private void OnEquip(GameObject self, GameObject equiper)
    {
        // Releasing first returns the clones from an earlier equip to ScriptableObjectManager
        // before the array is replaced.
        DropAttack();
        InitAttackData();
    }

    private void OnUnEquip(GameObject self, GameObject equiper)
    {
        UnEquipAttackData();
    }

    private void DropAttack()
    {
        if (_attackDatas != null)
        {
            for (int i = 0; i < _attackDatas.Length; i++)
            {
                if (_attackDatas[i] != null)
                {
                    _attackDatas[i].Clear();
                }
            }
        }

    }

    private void UnEquipAttackData()
    {
        for (int i = 0; i < _attackDatas.Length; i++)
        {
            _attackDatas[i].UnEquip(this.gameObject);
        }
    }

    private void InitAttackData()
    {
        // The array keeps the template order, with one runtime attack per entry.
        _attackDatas = new AttackData[unitWeaponData.NeedAttacks.Length];
        for (int i = 0; i < unitWeaponData.NeedAttacks.Length; i++)
        {
            var attackData = unitWeaponData.NeedAttacks[i];
            var attack = attackData.CloneAttackData(attackData);
            _attackDatas[i] = attack.InitAttack(this.gameObject, this.gameObject.GetInterface<IEquipAble>().Equiper);
        }
    }


    public T[] GetAttack<T>() where T : class, IAttackAble
    {
        List<T> arr = new List<T>();
        // Before the first equip this returns null rather than an empty array. After it, the
        // result holds only the attacks that are a T, and may be empty.
        if (_attackDatas == null)
        {
            Debug_M.Log("_attackDatas is null");
            return null;
        }
        foreach (var item in _attackDatas)
        {
            var attack = item as T;
            if (attack != null)
            {
                arr.Add(attack);
            }
        }
        return arr.ToArray();
    }

    public T GetIntefaceByIndex<T>(int index = 0) where T : class, IInterface
    {
        // Returns the first attack that is a T, or null when none is or nothing has been equipped
        // yet.
        if (_attackDatas != null)
        {
            for (int i = 0; i < _attackDatas.Length; i++)
            {
                var attack = _attackDatas[i] as T;
                if (attack != null)
                {
                    return attack;
                }
            }
        }
        return default;
    }
}
