/*
 * Behavior Designer task that waits for the agent to be hit. On each hit it targets the attacker,
 * and on each health change it adds the health lost to an optional shared anger value. Both
 * handlers are subscribed in OnStart and removed in OnEnd.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_IsGetAttack : Action
{
    public SharedFloat AngryValue;
    IGetAttackAble igeGetAttackAble;
    public bool GetAttackIsReturnSuccess;

    private bool isGetAttack;
    private IHaveTarget _iHaveTarget;
    private IHealth _health;
    /// <summary>
    /// Last seen health, so each change event can be turned into a delta.
    /// </summary>
    private int _beforeHealth;

    public override void OnStart()
    {
        base.OnStart();
        isGetAttack = false;
        igeGetAttackAble = gameObject.GetInterface<IGetAttackAble>();
        _health = gameObject.GetInterface<IHealth>();
        _iHaveTarget = gameObject.GetInterface<IHaveTarget>();
        igeGetAttackAble.OnGetAttack += GetAttack;
        _health.CurrentHealth.OnValueChanged += DoHealthDelta;
        // Example: health dropping from 100 to 70 adds 30 to AngryValue, and a heal from 70 to 80
        // subtracts 10.
        _beforeHealth = _health.CurrentHealth.Value;
    }

    public override TaskStatus OnUpdate()
    {
        // Without GetAttackIsReturnSuccess the task keeps running after a hit, still retargeting
        // and adding anger.
        if (GetAttackIsReturnSuccess && isGetAttack)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Running;
        }
    }

    private void DoHealthDelta(int count)
    {
        if (AngryValue != null)
        {
            AngryValue.Value += _beforeHealth - count;
        }

        _beforeHealth = count;
    }
    private void GetAttack(DamageInfo damageInfo)
    {
        _iHaveTarget.SetTarget(damageInfo.attacker);
        isGetAttack = true;

    }



    public override void OnEnd()
    {
        base.OnEnd();
        igeGetAttackAble.OnGetAttack -= GetAttack;
        _health.CurrentHealth.OnValueChanged -= DoHealthDelta;

    }


}
