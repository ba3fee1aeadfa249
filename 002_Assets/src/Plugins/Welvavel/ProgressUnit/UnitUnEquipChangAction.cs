/*
 * Raises the OnUnEquiped UnityEvent whenever the IEquipAble on the same object reports an unequip;
 * Show subscribes and Hide unsubscribes, and both do nothing when no IEquipAble is present.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Welvavel
{
    public class UnitUnEquipChangAction : UnitBase
    {
        public string describe = "";
        public UnityEvent OnUnEquiped;
        public override void Show()
        {
            if (gameObject.TryGetInterface(out IEquipAble equipAble))
            {
                equipAble.OnUnEquip += ChangAnimation;
            }
        }

        void ChangAnimation(GameObject self,GameObject equiper)
        {
            OnUnEquiped?.Invoke();
        }
        public override void Hide()
        {
            if (gameObject.TryGetInterface(out IEquipAble equipAble))
            {
                equipAble.OnUnEquip -= ChangAnimation;
            }
        }
        
    }
}
