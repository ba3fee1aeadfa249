/*
 * Moves the entity along x on each update, in the direction it faces, at Speed units per second.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    /// <summary>
    /// 简单走动
    /// </summary>
    public class State_Entity_Move : StateMatchineBase
    {
        public float Speed = 2f;

        IFaceAble _faceAble;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _faceAble = _gameObject.GetInterface<IFaceAble>();
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);
            // Face acts as a sign: with face -1, Speed 2 and a 0.02 s frame, the entity moves 0.04
            // to the left.
            _transform.position += Vector3.right * _faceAble.GetFace() * Time.deltaTime * Speed;
        }
    }
}
