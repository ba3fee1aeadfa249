/*
 * While this state is active, listens for the player's use-flower input and plays animationName on
 * the entity when it starts. The listener is added on enter and removed on exit through the
 * InputManager singleton.
 */
using GARMERO.Combat;
using GARMERO.UI;
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_OrderFlower : StateMatchineBase
    {
        public string animationName;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            ManagerBase<InputManager>.Instance.PlayerInput.onUseFlowerStart += UseFlower;
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            ManagerBase<InputManager>.Instance.PlayerInput.onUseFlowerStart -= UseFlower;
        }

        void UseFlower()
        {
            _gameObject.GetInterface<IPlayAnimation>().PlayAnimation(animationName);

        }
    }
}
