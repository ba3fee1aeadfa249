/*
 * A level load step that asks each configured ItemData to create its UI item, and skips the loop
 * when the array is unassigned.
 */
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelLoad_SpawnUIItem", menuName = "GARMEROFrame/LevelData/LevelLoadOrder/LevelLoad_SpawnUIItem", order = 1)]
public class LevelLoad_SpawnUIItem : LevelLoadOrderData
{
    public ItemData[] LogicUIItems;
    public override async UniTask Load()
    {
        if (LogicUIItems != null)
        {
            foreach (var logicItem in LogicUIItems)
            {
                logicItem.CreateUIItem();
            }
        }
        // Nothing is actually awaited, so the step finishes in the same frame it starts.
        await UniTask.CompletedTask;
    }
}
