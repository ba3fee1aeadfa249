/*
 * A level asset that goes back to the menu when there is no next level. On entry it runs the base
 * enter-level orders, then waits one fixed update.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "Level", menuName = "GARMEROFrame/LevelData/Level", order = 1)]
    public class Level : LevelData
    {
        public override void NoNextLevel()
        {
            LevelManager.Instance.GoToMenu();
        }

        public override async UniTask TriggerEnterLevelOrders()
        {
            await base.TriggerEnterLevelOrders();

            await UniTask.WaitForFixedUpdate();
        }
    }
}
