/*
 * On entering a walk state, reads the animator float walkSpeedName and plays the footstep rule
 * only if its absolute value exceeds walkVolume.
 */
using UnityEngine;
using GARMERO.GameProgress;

namespace GARMERO.Entity
{
    public class State_Entity_PlayWalkSound : StateMatchineBase
    {
        public float walkVolume = 0.2f;
        public string walkSpeedName = "speed";
        public WalkFootFxRuleData WalkFootFxRule;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            float walkSpeed = Mathf.Abs(animator.GetFloat(walkSpeedName));
            if (walkSpeed > walkVolume)
            {
                // Volume is half the speed: a speed of -1.2 gives 1.2, which exceeds 0.2, so the
                // rule plays at 0.6.
                float vol = walkSpeed / 2;
                WalkFootFxRule.Play(animator.transform.position, vol, _gameObject);
            }
        }
    }
}
