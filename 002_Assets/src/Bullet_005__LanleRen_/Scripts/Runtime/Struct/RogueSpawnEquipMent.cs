using System;
using UnityEngine;

[Serializable]
public struct RogueSpawnEquipMent
{
    public readonly float HealthAddMax;
    public readonly AnimationCurve HealthAddCurve;
}
