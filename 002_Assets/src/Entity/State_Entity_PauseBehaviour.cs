/*
 * Suspends the entity's behaviour tree while this animator state is active unless the entity has
 * the Buff_Angry buff. Exit re-enables the tree in either case.
 */
using BehaviorDesigner.Runtime;
using GARMERO.Entity;
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_PauseBehaviour : StateMatchineBase
    {
        BehaviorTree _behaviorTree;
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            // The tree is fetched once and reused on later entries.
            if (_behaviorTree == null)
            {
                _behaviorTree = _gameObject.GetInterface<IUnitAIStateMachine>().GetBehaviorTree();
            }

            if (!_gameObject.HasBuff(BuffType.Buff_Angry))
            {
                _behaviorTree.enabled = false;
            }

        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            _behaviorTree.enabled = true;
        }
    }

}
