/*
 * Looks up attacks on a unit's equipped items. Both methods walk Equipments in order, skip empty
 * slots and use only items exposing IWeaponAble. One returns the first matching interface, the
 * other gathers every attack into one array.
 */
using System.Collections.Generic;
using System.Linq;
using GARMERO;
using GARMERO.Equipment;
using UnityEngine;

public class UnitWeaponSlots:UnitEquipAbleSlots,IWeaponSlots
{
    /// <summary>
    /// Only index 0 of each weapon is checked, and the first non-null hit in equipment order wins;
    /// returns null when nothing matches.
    /// </summary>
    public T GetAttackByType<T>() where T:class, IInterface
    {
        foreach (var _equip in Equipments)
        {
            if (_equip==null)
            {
                continue;
            }
            if (_equip.TryGetInterface(out IWeaponAble weapon))
            {
                
                var attack= weapon.GetIntefaceByIndex<T>(0);
                if (attack!=null)
                {
                    return attack;
                }

              
               
            } 
        }
        return null;
    }

    /// <summary>
    /// Flattens all weapons' attacks in equipment order; returns an empty array when none exist.
    /// </summary>
    public IAttackAble[] GetAttacks()
    {
        var _equips = Equipments;
        List<IAttackAble> _result= new List<IAttackAble>(); 
        for (int i = 0; i < _equips.Length; i++)
        {
            var _equip = _equips[i];
            if (_equip==null)
            {
                continue;
            }
            if (_equip.TryGetInterface(out IWeaponAble weapon))
            {
                var attacks=weapon.GetAttack<IAttackAble>();
                if (attacks!=null&&attacks.Length>0)
                {
                    for (int j = 0; j < attacks.Length; j++)
                    {
                        _result.Add(attacks[j]);
                    }
                }
   
            } 
        }
        return _result.ToArray();        
    }
}
