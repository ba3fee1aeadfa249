/*
 * A level load step that calls FindDeleteCreateGo on every configured SingleItemData, then
 * finishes only after the current frame ends.
 */
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using GARMERO;
using GARMERO.Combat;
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "LevelLoad_SpawnSingleItem", menuName = "GARMEROFrame/LevelData/LevelLoadOrder/LevelLoad_SpawnSingleItem", order = 1)]
public class LevelLoad_SpawnSingleItem : LevelLoadOrderData
{
    public SingleItemData[] Entities;
    public override async UniTask Load()
    {
        foreach (var singleItemData in Entities)
        {
            singleItemData.FindDeleteCreateGo();
        }
        // Waits for the end of the frame before the step counts as done.
        await UniTask.WaitForEndOfFrame();
    }
}
