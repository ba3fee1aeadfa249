/*
 * Serializable animation request for a target layer with a priority, carrying a name and bool and
 * float values.
 */
using System;

[Serializable]
public struct NextAnimation
{
    public int AimLayer;
    public int Priority;
    public string animationName;
    public bool booleanValue;
    public float floatValue;
}
