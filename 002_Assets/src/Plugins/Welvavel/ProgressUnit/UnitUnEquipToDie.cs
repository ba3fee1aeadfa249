/*
 * Kills the unit when it is unequipped by setting its own CurrentHealth to 0, through the
 * OnUnEquip event that Show subscribes to and Hide unsubscribes from.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welvavel
{
    public class UnitUnEquipToDie : UnitBase
    {
        public string describe = "";

        public override void Show()
        {
            // GetInterface is used rather than TryGetInterface, so this component relies on an
            // IEquipAble being on the same object.
            gameObject.GetInterface<IEquipAble>().OnUnEquip += ToDie;
        }

        void ToDie(GameObject self,GameObject equiper)
        {
            if (gameObject.TryGetInterface(out IHealth health))
            {
                health.CurrentHealth.Value = 0;
            }
        }

        public override void Hide()
        {
            gameObject.GetInterface<IEquipAble>().OnUnEquip -= ToDie;
        }
        
    }
}
