using System;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[Serializable]
public struct RogueSpawnZombieData
{
    public readonly int ID;
    public readonly ItemZombie WillSpawnZombie;

    public readonly string Info;

    public readonly bool Hide;

    public readonly float SpeedScaleAddMax;

    public readonly AnimationCurve SpeedScaleAddCurve;

    public readonly float HealthAddMax;

    public readonly AnimationCurve HealthAddCurve;

    public readonly RogueEquipCombineWeight[] EquipmentCombineIDs;

    [HideInInspector] public float[] EquipmentCombineWeights;

    public readonly ItemData[] DropDatas;

    public readonly BuffData[] AddBuffs;

    public readonly int MaxAddExp;

    public readonly AnimationCurve ExpCur;
}
