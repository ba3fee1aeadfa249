/*
 * Serializable config for one rogue zombie spawn: the zombie item, speed-scale and health bonuses
 * each given as a maximum plus a curve, weighted equipment combinations, drop items, buffs to add,
 * and experience settings.
 */
using System;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[Serializable]
public struct RogueSpawnZombieData
{
    public int ID;
    public ItemZombie WillSpawnZombie;

    public string Info;

    public bool Hide;

    public float SpeedScaleAddMax;

    public AnimationCurve SpeedScaleAddCurve;

    public float HealthAddMax;

    public AnimationCurve HealthAddCurve;

    public RogueEquipCombineWeight[] EquipmentCombineIDs;

    /// <summary>
    /// HideInInspector keeps this array out of the Inspector while it is still serialized, so it is
    /// not edited by hand there.
    /// </summary>
    [HideInInspector] public float[] EquipmentCombineWeights;

    public ItemData[] DropDatas;

    public BuffData[] AddBuffs;

    public int MaxAddExp;

    public AnimationCurve ExpCur;
}
