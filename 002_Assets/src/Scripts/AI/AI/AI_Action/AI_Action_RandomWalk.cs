/*
 * Walks left or right at random for a random time. OnStart picks the duration and direction, sets
 * the facing and drives every IMovement at speed scale 0.5. OnUpdate counts down, then zeroes them
 * all and succeeds.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_RandomWalk : Action
{
    IMovement[] _movements;

    public Vector2 walkTime;
    float needWalkTime;
    public override void OnAwake()
    {
        base.OnAwake();
        // Movement components are cached once here, so later starts reuse the same array.
        _movements = gameObject.GetInterfaces<IMovement>();

    }

    public override void OnStart()
    {
        // The float overload of Random.Range gives any duration between the bounds; walkTime (1,3)
        // might yield 2.37 seconds.
        needWalkTime = UnityEngine.Random.Range(walkTime.x , walkTime.y);
        // The sign of a roll in [-1,1] makes dir (1,0) or (-1,0); Mathf.Sign returns 1 for 0, so
        // there is no zero direction.
        Vector2 dir = Vector2.right * UnityEngine.Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));

        gameObject.GetInterface<IFlipAble>().SetFace((int)dir.x);
        dir = dir.normalized;

        foreach (var item in _movements)
        {
            item.SetDirection(dir,0.5F);
        }
    }

    public override TaskStatus OnUpdate()
    {
        if(needWalkTime <= 0)
        {
            foreach (var item in _movements)
            {
                item.SetDirection(Vector3.zero,0.5f);
            }

            return TaskStatus.Success;
        } 
        else
        {
            // Counting down by deltaTime means a 2-second walk lasts about 2 seconds whatever the
            // frame rate.
            needWalkTime -= Time.deltaTime;

            return TaskStatus.Running;
        }

    }



}
