/*
 * Exposes a Unity Color that can be read and written, for objects whose color can be set.
 */
using UnityEngine;

namespace InterfaceRender
{
    public interface ISetColorAble
    {
        Color Color { get; set; }
    }
}
