/*
 * Declares setting the sprite shown by an UI element.
 */
using UnityEngine;

namespace GARMERO.UI
{
    public interface IUISprite : IInterface
    {
        void SetImage(Sprite sprite);
    }
}
