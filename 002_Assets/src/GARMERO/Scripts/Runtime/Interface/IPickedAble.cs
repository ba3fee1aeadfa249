/*
 * Declares something that can be picked up, taking the picker's GameObject and exposing an event
 * that carries a GameObject.
 */
using System;
using UnityEngine;

namespace GARMERO
{
    public interface IPickedAble
    {
        event Action<GameObject> OnPickedUp;
        
        void PickedUp(GameObject picker);
    }
}
