/*
 * Behavior Designer conditional that fails only when IsSameDir is set and the entity's face value
 * differs from the sign of its x offset from the target. In every other case it succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace GARMERO.Entity
{
    [TaskCategory("Ai")]
    public class Ai_Condition_IsTargetForward : Conditional
    {
        public float closeRange = 0.8f;
        public bool IsSameDir = true;
        IHaveTarget _haveTarget;
        IFaceAble _faceAble;

        public override void OnStart()
        {
            base.OnStart();
            _haveTarget = gameObject.GetInterface<IHaveTarget>();
            _faceAble = gameObject.GetInterface<IFaceAble>();
        }

        public override TaskStatus OnUpdate()
        {
            // With no IHaveTarget interface, the check passes instead of failing.
            if (_haveTarget == null)
                return TaskStatus.Success;

            // Sign of self.x minus target.x: self at x=3 and target at x=1 gives 1, while self at
            // 1 and target at 3 gives -1; Mathf.Sign returns 1 for a zero offset.
            int targetFace = (int)Mathf.Sign(transform.position.x - _haveTarget.GetTarget().transform.position.x);
            if (_faceAble.GetFace() != targetFace && IsSameDir)
            {
                return TaskStatus.Failure;
            }
            else
            {
                return TaskStatus.Success;
            }
        }
    }
}
