/*
 * Equipment slots for weapons, adding typed attack lookup and an array of all attacks.
 */
using GARMERO.Data;
using UnityEngine;

public interface IWeaponSlots: IEquipAbleSlots
{
    T GetAttackByType<T>() where T : class, IInterface;
    
    IAttackAble[] GetAttacks();
}
