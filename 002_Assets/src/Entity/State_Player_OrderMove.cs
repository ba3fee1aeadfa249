/*
 * Feeds player input into the entity's walk component on every state update. The 2D horizontal
 * input becomes an x/z direction, and holding run selects a speed factor of 1 instead of 0.7.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_OrderMove : StateMatchineBase
    {
        IWalkAble _iWalkAble;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _iWalkAble = _gameObject.GetInterface<IWalkAble>();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateUpdate(animator, stateInfo, layerIndex);
            // Skips the update when no IWalkAble was found on enter. An input of (0.5, -1) becomes
            // the direction (0.5, 0, -1).
            if (_iWalkAble != null)
            {
                var horizontal = GameEntry.InputManager.PlayerInput.Horizontal;
                _iWalkAble.SetDirection(new Vector3(horizontal.x, 0, horizontal.y), GameEntry.InputManager.PlayerInput.IsRun ? 1f : 0.7f);
            }
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

        }
    }
}
