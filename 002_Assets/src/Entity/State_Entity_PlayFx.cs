/*
 * When the state ends, plays FxData at the world position of the entity's ShowFxBodyPoint, which
 * is looked up through IBodyPoint.
 */
using UnityEngine;
using GARMERO.GameProgress;

namespace GARMERO.Entity
{
    public class State_Entity_PlayFx : StateMatchineBase
    {
        public FxData FxData;
        public BodyPointType ShowFxBodyPoint;

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            FxData.PlayFx(_gameObject.GetInterface<IBodyPoint>().GetBodyPoint(ShowFxBodyPoint).position);
        }
    }
}
