/*
 * An equipment asset that hands its configured weapon data to the spawned logic object while that
 * object is initialized.
 */
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemWeapon", menuName = "GARMEROFrame/Item/ItemWeapon", order = 1)]
public class ItemWeapon:ItemEquipment
{
    public UnitWeaponData WeaponData;
    public override void OnLogicInit(GameObject willspawnLogic)
    {
        base.OnLogicInit(willspawnLogic);
        // If the object has no UnitWeapon, only the base initialization runs and WeaponData goes
        // unused.
        var unitWeapon = willspawnLogic.GetComponent_C<UnitWeapon>();
        if (unitWeapon != null)
        {
            unitWeapon.unitWeaponData = WeaponData;
        }
    }
}
