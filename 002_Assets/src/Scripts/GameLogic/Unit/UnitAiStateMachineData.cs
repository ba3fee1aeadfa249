/*
 * Asset, created from the GameMain/Zombie menu, that holds a set of Behavior Designer external
 * behavior trees as an AI's entry behaviors.
 */
using BehaviorDesigner.Runtime;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 一套AI：UnitAiStateMachine 依次运行的行为树
/// </summary>
[CreateAssetMenu(fileName = "UnitAiStateMachineData", menuName = "GameMain/Zombie/UnitAiStateMachineData", order = 2)]
public class UnitAiStateMachineData : ScriptDataBase
{
    public ExternalBehavior[] EntryBehaviors;
}
