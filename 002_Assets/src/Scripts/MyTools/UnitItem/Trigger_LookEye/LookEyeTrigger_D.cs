/*
 * Empty TriggerData subtype that exists only as a separately creatable asset type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LookEyeTrigger", menuName = "GameMain/Trigger/LookEyeTrigger", order = 1)]
public class LookEyeTrigger_D : TriggerData
{
    
}
