/*
 * Every frame, while enabled, moves a Spine aim bone to the mouse world position. Enable switches
 * the bone to Override mode and turns on flip judging through IFlipAble, and Disable turns flip
 * judging off. Show caches the IFlipAble, so Show must run before Enable or Disable.
 */
using GARMERO;
using Spine.Unity;
using Spine;
using UnityEngine;

namespace Welvavel
{
    public class UnitAimAble : UnitBase , IAimAble
    {
        public SkeletonUtilityBone ShootAimPoint;
        public bool isEnable = false;
        public bool IsEnable => isEnable;

        private void Update()
        {
            SetAim(ManagerBase<InputManager>.Instance.GetMouseWorldPos());
        }

        public override void Show()
        {
            _flipAble =gameObject.GetInterface<IFlipAble>();
        }

        public override void Hide()
        {
            
        }

        public void Enable()
        {
            ShootAimPoint.mode = SkeletonUtilityBone.Mode.Override;
            isEnable = true;
            _flipAble.OpenJudgeFlip();
        }

        public void Disable()
        {
            isEnable = false;

            _flipAble.CloseJudgeFlip();
        }

        IFlipAble _flipAble;
        public void SetAim(Vector3 worldpos)
        { 
            // Disable only stops this update and leaves the bone in Override mode.
            if(isEnable)ShootAimPoint.transform.position = worldpos; 
        }
    }

}
