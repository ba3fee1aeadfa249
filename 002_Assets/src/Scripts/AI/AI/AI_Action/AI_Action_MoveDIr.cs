/*
 * Drives every IMovement on the object with one Direction for MoveTime seconds and then succeeds.
 * OnEnd sets them all back to a zero direction. The X and Y signs can be rerolled at each start.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_MoveDIr : Action
{
    public float MoveTime;
    public bool isRandom_X;
    public bool isRandom_Y;
    public Vector3 Direction;
    float beginTime;
    IMovement[] movements;

    public override void OnStart()
    {
        movements = gameObject.GetInterfaces<IMovement>();
        if (isRandom_X)
        {
            // The sign is random and the magnitude is kept: a roll below 0 gives +|x|, otherwise
            // -|x|, so (-3,0,0) becomes 3 or -3. The field itself is overwritten.
            Direction.x = UnityEngine.Random.Range(-1f, 1f) < 0 ? Mathf.Abs(Direction.x) : -Mathf.Abs(Direction.x);
        }
        if (isRandom_Y)
        {
            Direction.y = UnityEngine.Random.Range(-1f, 1f) < 0 ? Mathf.Abs(Direction.y) : -Mathf.Abs(Direction.y);
        }
        for (int i = 0; i < movements.Length; i++)
        {
            // Each movement gets the same direction with a speed scale of 1.
            movements[i].SetDirection(Direction, 1);
        }
        beginTime = Time.time;
    }

    public override TaskStatus OnUpdate()
    {
        // Strictly greater: an update in the same frame as the start has 0 elapsed, so even
        // MoveTime 0 returns Running once.
        if(Time.time - beginTime > MoveTime)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Running;

        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        for (int i = 0; i < movements.Length; i++)
        {
            movements[i].SetDirection(Vector3.zero, 1);
        }
    }

}
