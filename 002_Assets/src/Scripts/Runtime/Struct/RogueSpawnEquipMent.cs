/*
 * Serializable health bonus settings: a maximum and a curve for added health.
 */
using System;
using UnityEngine;

[Serializable]
public struct RogueSpawnEquipMent
{
    public float HealthAddMax;
    public AnimationCurve HealthAddCurve;
}
