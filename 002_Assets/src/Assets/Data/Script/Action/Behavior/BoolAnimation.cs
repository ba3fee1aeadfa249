/*
 * Pairs an animation name with a boolean state value.
 */
using UnityEngine;

public struct BoolAnimation
{
    public string AnimationName;
    public bool State;
}
