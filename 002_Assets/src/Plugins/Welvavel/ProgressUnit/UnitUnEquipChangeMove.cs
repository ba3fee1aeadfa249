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
            if (gameObject.TryGetInterface(out IEquipAble temp))
            {
                temp.OnUnEquip += ChangeMove;
            }
        }

        void ChangeMove(GameObject self,GameObject equiper)
        {
            if (aimMoveType == MoveType.Walk && equiper.TryGetInterface(out IWalkAble temp))
            { 
                ((IMovement)temp).EnableMovement(ControllerState.Rushing);
                if (equiper.TryGetInterface(out IPlayAnimation temp2))
                {
                    temp2.PlayAnimation(animationName);
                }
            }

        } 
        public override void Hide()
        {
            if (gameObject.TryGetInterface(out IEquipAble temp))
            {
                temp.OnUnEquip -= ChangeMove;
            }
        }
        
    }
}
