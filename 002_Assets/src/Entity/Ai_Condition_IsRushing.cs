/*
 * Behavior Designer conditional task that reports whether the game object's IRushAble is rushing.
 * It caches the interface when the task starts, then maps IsRushing to Success or Failure on each
 * tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace GARMERO.Entity
{
    [TaskCategory("Ai")]
    public class Ai_Condition_IsRushing : Conditional
    {
        IRushAble _rushAble;

        public override void OnStart()
        {
            base.OnStart();
            _rushAble = gameObject.GetInterface<IRushAble>();
        }

        public override TaskStatus OnUpdate()
        {
            if (_rushAble.IsRushing())
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
