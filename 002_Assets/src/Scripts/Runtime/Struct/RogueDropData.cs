/*
 * Serializable drop settings: curves for drop chance and drop amount, and a cap on how many are
 * spawned.
 */
using System;
using GARMERO.Item;
using UnityEngine;

[Serializable]
public struct RogueDropData
{
    public AnimationCurve DropProbility;
    public AnimationCurve DropAmount;
    public int MaxSpawnAmount;
}
