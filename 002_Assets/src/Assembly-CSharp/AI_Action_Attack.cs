/*
 * Behavior-tree task that makes an AI stop walking, face a shared target and swing the melee
 * weapon in its first equipment slot. OnStart zeroes movement, sets the facing and begins the
 * attack shake. OnUpdate looks the weapon up again each tick and reports Running while it is
 * attacking, then Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;
[TaskCategory("Ai")]
public class AI_Action_Attack : Action
{
    IPlayAnimation _itgPlayAnimation;

    static readonly System.Action<IWalkAble> StopMovement = (moveAble =>
    {
        moveAble.SetDirection(Vector3.zero);
    });

    public SharedGameObject GameObjectTarget;

    readonly float waitTime = 0.5f;

    IFlipAble _flipAble;
    IWeaponSlots _weaponSlots;
    public override void OnStart()
    {
        gameObject.TryGetInterfaceRunAction<IWalkAble>(StopMovement);
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();


        // Mathf.Sign gives -1 when the target lies left of this object and 1 otherwise, including
        // when both x values are equal.
        _flipAble.SetFace(Mathf.Sign(GameObjectTarget.Value.transform.position.x - transform.position.x));

        GameObject firstEquipment = _weaponSlots.GetFirstEquipment();
        IMeleeAttack meleeAttackAble = firstEquipment.GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0);
        meleeAttackAble.AttackShakeBegin();
    }

    public override TaskStatus OnUpdate()
    {
        GameObject firstEquipment = _weaponSlots.GetFirstEquipment();
        IMeleeAttack meleeAttackAble = firstEquipment.GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0);
        if (meleeAttackAble.IsAttacking(true))
        {
            return TaskStatus.Running;
        }
        else
        {
            return TaskStatus.Success;
        }
    }


}
