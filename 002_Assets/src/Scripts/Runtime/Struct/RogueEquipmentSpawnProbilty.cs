/*
 * Serializable rogue equipment data: an Id with a weight; a combination with an ID, info text, a
 * hide flag, spawn entries, a combine probability curve and an experience maximum with its curve;
 * and a spawn entry pairing one ItemEquipment with its own probability curve.
 */
using System;
using GARMERO.Item;
using UnityEngine;

[Serializable]
public struct RogueEquipCombineWeight
{
    public int Id;
    public float Weight;
}

[Serializable]
public struct RogueEquipmentsCombine
{
    public int ID;
    public string Info;
    public bool IsHide;
    
    public RogueEquipmentSpawnProbilty[] Spawns;

    public AnimationCurve CombinProbility;

    public int MaxAddExp;

    public AnimationCurve AddExpCurve;
}

[Serializable]
public struct RogueEquipmentSpawnProbilty
{
    public ItemEquipment Equipment;
    public AnimationCurve EquipmentProbility;

}
