/*
 * Gives access to the Behavior Designer BehaviorTree of a unit.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public interface IUnitAIStateMachine
{
    BehaviorTree GetBehaviorTree();
}
