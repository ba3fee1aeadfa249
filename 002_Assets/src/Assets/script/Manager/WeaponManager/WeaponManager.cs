/*
 * Manager asset holding a current weapon, its equipper and an IAttackAble, with empty Tick and
 * OnQuitGame.
 */
using UnityEngine;
using GARMERO;

[CreateAssetMenu(fileName = "WeaponManager", menuName = "GARMEROFrame/Manager/WeaponManager", order = 1)]
public class WeaponManager : ManagerBase<WeaponManager>
{
    GameObject currentWeapon;
    GameObject currentequiper;
    IAttackAble attackAble;

    public override void Tick()
    {
    }

    public override void OnQuitGame()
    {
    }

}
