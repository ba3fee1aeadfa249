/*
 * Walks along the shared DirectionTarget while facing InstanceTarget. X is flipped when
 * DistanceTarget is within KeepDistance. OnStart sets a random deadline from WalkTime and the
 * first direction. OnUpdate fails with no target or walker, succeeds past the deadline, and
 * otherwise faces the target. OnEnd zeroes movement.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Juren")]
public class AI_Action_KeepDistanceWithTarget : Action
{
    public SharedFloat DistanceTarget;
    public SharedGameObject InstanceTarget;
    public SharedVector3 DirectionTarget;
    public float KeepDistance = 2;
    public Vector2 WalkTime = new Vector2(1, 3);
    public float SpeedScale = 1;
    public bool IsDymiceWalkDir = false;

    IWalkAble _walkAble;
    IFaceAble _faceAble;
    IWeaponSlots _iweaponSlots;

    float _beforeWalkTime;
    Vector3 _walkDiretion;
    public override void OnAwake()
    {
        base.OnAwake();
        _walkAble = gameObject.GetInterface<IWalkAble>();
        // Both interfaces are cached once in OnAwake and reused by every start of this task.
        _faceAble = gameObject.GetInterface<IFaceAble>();
 
    }

    public override void OnStart()
    {
        // With WalkTime (1,3) and a start at Time.time 20, success comes at some moment between 21
        // and 23.
        _beforeWalkTime = Time.time + UnityEngine.Random.Range(WalkTime.x, WalkTime.y);
        SetWalkDir();
    }

    public override TaskStatus OnUpdate()
    {
        if (InstanceTarget.Value == null || _walkAble == null)
        {
            return TaskStatus.Failure;
        }
        else
        {
            if (Time.time > _beforeWalkTime)
            {
                return TaskStatus.Success;
            }
            else
            {
                // With IsDymiceWalkDir set, the direction is recomputed every tick from the latest
                // shared values; otherwise it stays as chosen in OnStart.
                if (IsDymiceWalkDir)
                {
                    SetWalkDir();
                }
                Facetarget();
                return TaskStatus.Running;
            }
        }


    }

    private void SetWalkDir()
    {
        _walkDiretion = DirectionTarget.Value;
        // Inside KeepDistance only X is negated: direction (1,0,0) at distance 1.5 with
        // KeepDistance 2 becomes (-1,0,0), and Y and Z stay as they are.
        if (DistanceTarget.Value <= KeepDistance)
        {
            _walkDiretion.x = -_walkDiretion.x;
        }
        _walkAble.SetDirection(_walkDiretion, SpeedScale);
    }

    private void Facetarget()
    {
        // Only the X offset reaches SetFace, so a target to the right gives a positive value and
        // one to the left a negative value.
        var dif = InstanceTarget.Value.transform.position.x - transform.position.x;
        _faceAble.SetFace(dif);
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _walkAble.SetDirection(Vector2.zero);
    }

}
