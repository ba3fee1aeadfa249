/*
 * Ramps the animator float ChargeParams while the state runs. It is reset to 0 on entry init and
 * raised by ChagreSpeed per second on each update, so after 1.5 s at speed 1 it reads 1.5.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_ChargeNoAttackTime : StateMatchineBase
    {
        public string ChargeParams = "noattacktime";
        public float ChagreSpeed = 1f;

        protected override void OnEnterInit()
        {
            base.OnEnterInit();
            _animator.SetFloat(ChargeParams, 0);
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);
            animator.SetFloat(ChargeParams, animator.GetFloat(ChargeParams) + Time.deltaTime * ChagreSpeed);
        }
    }
}
