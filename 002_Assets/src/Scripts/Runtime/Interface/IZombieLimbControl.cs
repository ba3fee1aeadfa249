/*
 * Manages every limb of a zombie as a group: hide them all, apply one of three detach modes to all
 * of them with a DamageInfo, or return them as a list of ILimb. The three detach calls match
 * ILimb's FreeDisConnecet, Disconnect and FollowDisconnect.
 */
using System.Collections.Generic;
using Global;
using UnityEngine;

/// <summary>
/// 僵尸肢体管理器，用来放僵尸所有肢体的接口
/// </summary>
public interface IZombieLimbControl
{
    void HideAllLimb();

    void FreeAllDisConnecet(DamageInfo damageInfo);

    void DisConnectAllLimb(DamageInfo damageInfo);

    void FollowAllDisconnet(DamageInfo damageInfo);

    List<ILimb> GetAllLimbs();
}
