using GARMERO.Item;
using UnityEngine;

public struct RogueEquipCombineWeight
{
    public readonly int Id;
    public readonly float Weight;
}

public struct RogueEquipmentsCombine
{
    public readonly int ID;
    public readonly string Info;
    public bool IsHide;
    
    public readonly RogueEquipmentSpawnProbilty[] Spawns;

    public readonly AnimationCurve CombinProbility;

    public readonly int MaxAddExp;

    public readonly AnimationCurve AddExpCurve;
}

public struct RogueEquipmentSpawnProbilty
{
    public readonly ItemEquipment Equipment;
    public readonly AnimationCurve EquipmentProbility;

}
