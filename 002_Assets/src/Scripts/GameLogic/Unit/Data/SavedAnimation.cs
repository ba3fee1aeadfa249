/*
 * Holds one logical animation's Animator data: a state name with its layer and start time, plus
 * extra bools, states and triggers that UnitPlayAnimation.PlayAnimation applies together.
 */
using UnityEngine;


public struct SavedAnimation
{
    public string AnimationName;
    public int Layer;
    public float? normalized;
    public readonly BoolAnimation[] Bools;
    public readonly string[] OtherAnimation;
    public readonly string[] Triggers;

    public SavedAnimation(string animationName, int layer = 0, float? normalized = null, BoolAnimation[] bools = null, string[] othersAnimation = null, string[] triggers = null)
    {
        AnimationName = animationName;
        Layer = layer;
        // A missing time becomes float.NegativeInfinity, so the (float) cast in PlayAnimation gets
        // a value.
        if (!normalized.HasValue)
        {
            this.normalized = float.NegativeInfinity;
        }
        else
        {
            this.normalized = normalized;
        }
        Triggers = triggers;
        Bools = bools;
        OtherAnimation = othersAnimation;
    }

    public static SavedAnimation Empty()
    {
        return new SavedAnimation("");
    }
}
