/*
 * Scriptable asset that stores the layer mask for attack targets and returns it through
 * GetTargetLayerMask.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "BattleAttackRule", menuName = "GARMEROFrame/Battle/BattleAttackRule", order = 1)]
public class BattleAttackRule : ScriptDataBase
{
    [SerializeField]
    private LayerMask targetLayerMasks;

    public LayerMask GetTargetLayerMask()
    {
        return targetLayerMasks;
    }
}
