/*
 * Finds every ILimb among its children, inactive ones included, anew on each call and applies one
 * action to each: deactivating it, one of three disconnect calls with the same DamageInfo, or
 * adding health.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 僵尸肢体管理器:管理僵尸身上所有肢体
/// </summary>
public class UnitZombieControl : MonoBehaviour, IZombieLimbControl
{
    public List<ILimb> GetAllLimbs()
    {
        return GetComponentsInChildren<ILimb>(true).ToList();
    }

    public void HideAllLimb()
    {
        foreach (var limb in GetAllLimbs())
        {
            ((Component)limb).gameObject.SetActive(false);
        }
    }

    public void FreeAllDisConnecet(DamageInfo damageInfo)
    {
        foreach (var limb in GetAllLimbs())
        {
            limb.FreeDisConnecet(damageInfo);
        }
    }

    public void DisConnectAllLimb(DamageInfo damageInfo)
    {
        foreach (var limb in GetAllLimbs())
        {
            limb.Disconnect(damageInfo);
        }
    }

    public void FollowAllDisconnet(DamageInfo damageInfo)
    {
        foreach (var limb in GetAllLimbs())
        {
            limb.FollowDisconnect(damageInfo);
        }
    }

    /// <summary>
    /// 给有血量的肢体增加血量:增加比例 × 最大增加量
    /// </summary>
    public void AddLimbHealth(float healthAdd, float max)
    {
        foreach (var limb in GetAllLimbs())
        {
            // Limbs without UnitBattleHealth are skipped; the product is truncated, e.g. healthAdd
            // 0.25 and max 10 give 2.5, so 2 is added.
            if (((Component)limb).TryGetComponent(out UnitBattleHealth health))
            {
                health.AddHealth((int)(healthAdd * max));
            }
        }
    }
}
