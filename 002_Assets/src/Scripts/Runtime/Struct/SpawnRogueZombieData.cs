/*
 * Serializable weighting for a zombie ID: a maximum weight and a curve.
 */
using System;
using UnityEngine;

[Serializable]
public struct SpawnRogueZombieData
{
    public int ZombieId;
    public float MaxWeight;
    public AnimationCurve WeightCurve; 
}
