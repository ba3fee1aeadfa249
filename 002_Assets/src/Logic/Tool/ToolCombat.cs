/*
 * Wraps a game object so combat helpers can be called on it as extension methods. Each helper
 * either reads the object's ICombat or ICampType interface or forwards the wrapped object to the
 * CombatManager singleton.
 */
using GARMERO.Combat;
using UnityEngine;

public struct ToolCombat
{
    public GameObject user;
   
    
    public ToolCombat(GameObject user)
    {
        this.user = user;
    }
}

public static class CombatManagerExtension
{
    public static ICombat GetCombatInfo(this ToolCombat role)
    {
        // Returns null for a wrapper without a user instead of doing the interface lookup.
        if(role.user == null)return null;
        return role.user.GetInterface<ICombat>();
    }

    public static void ResetAttackCd(this ToolCombat role)
    {
        ManagerBase<CombatManager>.Instance.ResetAttackerCd(role.user);
    }

    public static void SetCampType(this ToolCombat role,CampType campType)
    {
        ManagerBase<CombatManager>.Instance.SetCampType(role.user,campType);
    }

    public static void SetCampType(this ToolCombat self,GameObject leader)
    {
        // Copies the leader's camp onto this user, so the leader must expose ICampType.
        ManagerBase<CombatManager>.Instance.SetCampType(self.user,leader.GetInterface<ICampType>().CampType);
    }

    public static LayerMask GetAttackLayerMask(this ToolCombat self,CampTag? include= null)
    {
        // The optional include tag is passed through as null when it is omitted.
        return ManagerBase<CombatManager>.Instance.GetCanAttackLayer(self.user.GetInterface<ICampType>().CampType,include);
    }

    public static CampType GetCampType(this ToolCombat self)
    {
        return self.user.GetInterface<ICampType>().CampType;
    }
}
