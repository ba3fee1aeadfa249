/*
 * Launches the entity upward. Entry disables movement and sets a deadline JumpTime seconds ahead.
 * Each update moves the transform by JumpDiretion per second, and after the deadline the animator
 * is told to play JumpUpOverAnim.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Juren_JumpUp : StateMatchineBase
    {
        public float JumpTime = 3f;
        public string JumpUpOverAnim = "jumpfall";

        public Vector3 JumpDiretion;
        IWalkAble _walkAble;

        float jumpEndTime;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _walkAble = _gameObject.GetInterface<IWalkAble>();
            _walkAble.EnableMovement(ControllerState.DisableControllerState);
            // Example: with JumpTime 3 and entry at time 10, the switch fires on the first update
            // after time 13, and JumpUpOverAnim is requested again on every update while this
            // state stays active.
            jumpEndTime = Time.time + JumpTime;
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);

            _transform.position += Time.deltaTime * JumpDiretion;

            if (Time.time > jumpEndTime)
            {
                animator.Play(JumpUpOverAnim);
            }
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _walkAble.EnableMovement(ControllerState.DisableControllerState);
        }
    }
}
