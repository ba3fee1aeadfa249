using System;
using GARMERO.Item;
using UnityEngine;

[Serializable]
public struct RogueDropData
{
    public readonly AnimationCurve DropProbility;
    public readonly AnimationCurve DropAmount;
    public readonly int MaxSpawnAmount;
}
