/*
 * Behavior-tree action that steers every movement component on its object toward a target until
 * the melee attack of the first equipped weapon can begin. The distance, target and direction come
 * from shared variables, such as the ones AI_Action_Combat updates. It returns Running while
 * chasing and Success once the target is in range and the attack is off cooldown.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Action_ChaseTarget : Action
{
    public SharedFloat DistanceTarget;
    public SharedGameObject InstanceTarget;
    public SharedVector3 DirectionTarget;
    /// <summary>
    /// Overwritten on each update by the weapon's own attack-begin distance before the range check,
    /// so the 0.8 default never decides anything.
    /// </summary>
    public float attackBeginDistance = 0.8f;
    IMovement[] _movements;
    IWeaponSlots _iweaponSlots;
    public override void OnAwake()
    {
        base.OnAwake();
        _movements = gameObject.GetInterfaces<IMovement>();
    }

    public override void OnStart()
    {
        base.OnStart();
        _iweaponSlots = gameObject.GetInterface<IWeaponSlots>();
    }

    public override TaskStatus OnUpdate()
    {
        if (InstanceTarget.Value == null || _movements == null)
        {
            return TaskStatus.Failure;
        }
        GameObject firstEquipmentKnife = _iweaponSlots.GetFirstEquipment();
        if (firstEquipmentKnife == null)
        {
            return TaskStatus.Failure;
        }

        IMeleeAttack meleeAttack = firstEquipmentKnife.GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0);

        attackBeginDistance = meleeAttack.GetAttackBeginDistance();
        // Keeps chasing while out of range or on cooldown: at distance 1.2 with a begin distance
        // of 0.8, the task stays Running.
        if (DistanceTarget.Value > attackBeginDistance || meleeAttack.IsAttackCD())
        {
            // While an attack is playing, movement stops instead of steering, so the attack is not
            // dragged along.
            if (meleeAttack.IsAttacking(true))
            {
                for (int i = 0; i < _movements.Length; i++)
                {
                    _movements[i].SetDirection(Vector3.zero);

                }
            }
            else
            {
                for (int i = 0; i < _movements.Length; i++)
                {
                    _movements[i].SetDirection(DirectionTarget.Value);
                }
            }
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        foreach (var item in _movements)
        {
            item.SetDirection(Vector3.zero);
        }
    }
}
