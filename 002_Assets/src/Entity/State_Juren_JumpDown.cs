/*
 * Lands the entity on its target. Entry moves it horizontally above the current target, or above
 * the previous target if there is none. Each update then lowers it by JumpDiretion per second
 * until it is within 0.2 + FallGroundOffsetY of the landing height. When that height is reached
 * and OnEnd has set animEnd, JumpOverAnimation plays. Exit re-enables movement.
 */
using Unity.Collections;
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Juren_JumpDown : StateMatchineBase
    {
        public string JumpOverAnimation = "jumpdown";

        public Vector3 JumpDiretion;

        public float FallGroundOffsetY;

        IWalkAble _walkAble;
        float _jumpEndTime;
        IHaveTarget _haveTarget;
        Vector3 _fallPos;

        /// <summary>
        /// Cleared on each entry and set by OnEnd; the landing animation waits on it.
        /// </summary>
        [ReadOnly]
        public bool animEnd;
        GameObject _target;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _haveTarget = _gameObject.GetInterface<IHaveTarget>();
            _walkAble = _gameObject.GetInterface<IWalkAble>();
            _target = _haveTarget.GetTarget();
            if (_target == null)
            {
                _target = _haveTarget.GetBeforeTarget();
            }

            // Only x and z come from the target, so the entity keeps its height and descends in
            // OnUpdate.
            _fallPos = _target.transform.position;
            _transform.position = new Vector3(_fallPos.x, _transform.position.y, _fallPos.z);
            animEnd = false;
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);
            // Example: with the fall point at y=0, FallGroundOffsetY=0.5 and the entity at y=0.6,
            // 0.6 is less than 0.7, so descent stops and the code waits for animEnd.
            if (_transform.position.y - _fallPos.y < 0.2f + FallGroundOffsetY)
            {
                if (animEnd)
                {
                    animator.Play(JumpOverAnimation);
                }
            }
            else
            {
                // Because the vector is subtracted, a JumpDiretion with positive y moves the
                // entity down.
                _transform.position -= Time.deltaTime * JumpDiretion;
            }
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            animEnd = true;
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            _walkAble.EnableMovement(ControllerState.EnableControllerState);
        }
    }
}
