/*
 * A level load step that asks each configured ItemData to create its logic object, and skips the
 * loop when the array is unassigned.
 */
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelLoad_SpawnLogic", menuName = "GARMEROFrame/LevelData/LevelLoadOrder/LevelLoad_SpawnLogic", order = 1)]
public class LevelLoad_SpawnLogic : LevelLoadOrderData
{
    public ItemData[] LogicItems;
    public override async UniTask Load()
    {
        if (LogicItems != null)
        {
            foreach (var logicItem in LogicItems)
            {
                logicItem.CreateLogicGo();
            }
        }
        
        // Nothing is actually awaited, so the step finishes in the same frame it starts.
        await UniTask.CompletedTask;
    }
}
