/*
 * Menu level asset: when there is no next level it returns to the menu, and entering it resets the
 * injected rogue run data.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;

[CreateAssetMenu(
    fileName = "MenuLevel",
    menuName = "GameMain/LevelData/MenuLevel",
    order = 1
)]
public class MenuLevel : LevelData
{
    [Inject]
    WelvavelRogueData _rogueData;

    public override void NoNextLevel()
    {
        ManagerBase<LevelManager>.Instance.GoToMenu();
    }

    public override async UniTask TriggerEnterLevelOrders()
    {
        await base.TriggerEnterLevelOrders();
        // The reset runs one fixed update after the base entry steps finish.
        await UniTask.WaitForFixedUpdate();

        _rogueData.Reset();
    }
}
