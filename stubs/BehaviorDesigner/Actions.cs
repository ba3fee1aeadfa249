// Stand-in for Behavior Designer's built-in Wait action: Running until its time (scaled game time) has passed.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public class Wait : Action
    {
        public SharedFloat waitTime = 1f;

        private float _endTime;

        public override void OnStart()
        {
            _endTime = Time.time + waitTime.Value;
        }

        public override TaskStatus OnUpdate()
        {
            return Time.time >= _endTime ? TaskStatus.Success : TaskStatus.Running;
        }
    }
}
