/*
 * Asset data listing the attacks a unit weapon needs.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponData_", menuName = "GARMEROFrame/UnitData/Weapon/UnitWeaponData", order = 1)]
public class UnitWeaponData : ScriptDataBase
{
    public AttackData[] NeedAttacks;
}
