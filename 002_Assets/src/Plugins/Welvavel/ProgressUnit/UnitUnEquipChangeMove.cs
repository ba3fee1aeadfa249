/*
 * When the item is unequipped, puts the equiper's movement into the Rushing controller state and
 * plays animationName on it; Show and Hide attach and detach this handler on the local IEquipAble.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welvavel
{
    public class UnitUnEquipChangeMove : UnitBase
    {
        public string describe = "";
        public MoveType aimMoveType = MoveType.Walk;
        public string animationName; 
        public override void Show()
        {
            if (gameObject.TryGetInterface(out IEquipAble equipAble))
            {
                equipAble.OnUnEquip += ChangeMove;
            }
        }

        void ChangeMove(GameObject self,GameObject equiper)
        {
            // Only the Walk setting acts, so any other aimMoveType leaves the equiper unchanged.
            // The animation plays only if the equiper also has IPlayAnimation.
            if (aimMoveType == MoveType.Walk && equiper.TryGetInterface(out IWalkAble walkAble))
            { 
                walkAble.EnableMovement(ControllerState.Rushing);
                if (equiper.TryGetInterface(out IPlayAnimation playAnimation))
                {
                    playAnimation.PlayAnimation(animationName);
                }
            }

        } 
        public override void Hide()
        {
            if (gameObject.TryGetInterface(out IEquipAble equipAble))
            {
                equipAble.OnUnEquip -= ChangeMove;
            }
        }
        
    }
}
