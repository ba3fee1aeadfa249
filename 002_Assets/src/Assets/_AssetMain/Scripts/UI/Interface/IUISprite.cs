/*
 * Contract for UI that receives a Unity Sprite through SetImage.
 */
using UnityEngine;

namespace BelmeLix.UI
{
    public interface IUISprite : IInterface
    {
        void SetImage(Sprite sprite);
    }
}
