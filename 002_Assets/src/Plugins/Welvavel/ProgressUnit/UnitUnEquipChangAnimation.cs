/*
 * Plays a named animation on the unit that unequips this item, not on the item itself. Show and
 * Hide attach and detach ChangAnimation on the local IEquipAble's OnUnEquip event.
 */
using UnityEngine;

namespace Welvavel
{
    public class UnitUnEquipChangAnimation : UnitBase
    {
        public string describe = "";
        public string animationName ;
        public override void Show()
        {
            if (gameObject.TryGetInterface(out IEquipAble equipAble))
            {
                equipAble.OnUnEquip += ChangAnimation;
            }
        }

        void ChangAnimation(GameObject self,GameObject equiper)
        {
            // An empty name, or an equiper without IPlayAnimation, plays nothing.
            if (animationName.Length>0 && equiper.TryGetInterface(out IPlayAnimation playAnimation))
            {
                playAnimation.PlayAnimation(animationName);
            }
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
