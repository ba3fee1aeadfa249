/*
 * Level asset for Welvavel. On load it schedules timed tips for the title and the goal. On a pass
 * it unlocks the next level. On game over it drains the screen's saturation, waits, and then shows
 * a message box with buttons. When the instance is a WelvavelRogue, the title tip carries the
 * rogue level and the game-over box offers only the main menu. On entering the level it hands its
 * Z walk range to the ground-layer manager before the base entry orders run.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(
    fileName = "WelvavelLevel",
    menuName = "GameMain/LevelData/WelvavelLevel",
    order = 1
)]
public class WelvavelLevel : Level
{
    /// <summary>
    /// Inserted into the goal tip scheduled at timing 7.
    /// </summary>
    public readonly string Target = "到达终点";
    public GroundLayerData GroundLayerData; //地面层数据
    /// <summary>
    /// Copied into GroundLayer25DManager when the level is entered.
    /// </summary>
    public Vector2 WalkZRange;

    public Vector3 PlayerSpawnPos;

    UIData_MessageBoxUI _messageBoxShowData;

    [SerializeField]
    Sprite _brain;

    public override async UniTask TriggerLoadedOrders()
    {
        await base.TriggerLoadedOrders();
        // For rogue runs the title tip is suffixed with the current RogueLevel.
        if (this is WelvavelRogue)
        {
            TimeLineManager.AddTimingAction(
                2,
                (TimeAction _) =>
                {
                    MessageBox.ShowTips(
                        new UIActiveData(
                            null,
                            $"{LevelTitle}-{WelvavelRogue.RogueLevel}",
                            uITimeData: new UITimeData(4, 3, 1)
                        )
                    );
                }
            );
        }
        else
        {
            TimeLineManager.AddTimingAction(
                2,
                (TimeAction _) =>
                {
                    MessageBox.ShowTips(
                        new UIActiveData(
                            null,
                            LevelTitle ?? "",
                            uITimeData: new UITimeData(4, 3, 1)
                        )
                    );
                }
            );
        }
        // The goal tip is scheduled at 7, after the title tip at 2.
        TimeLineManager.AddTimingAction(
            7,
            (TimeAction _) =>
            {
                MessageBox.ShowTips(
                    new UIActiveData(null, $"目标:{Target}", uITimeData: new UITimeData(4, 3, 1))
                );
            }
        );
    }

    public override UniTask GamePass()
    {
        // When there is no next level, passing unlocks nothing.
        if (nextLevel != null)
            GameLevelData.Instance.UnlockLevel(nextLevel.LevelName);
        return base.GamePass();
    }

    public override async UniTask GameOver()
    {
        await base.GameOver();
        // If the global volume has no ColorAdjustments override, the desaturation is skipped.
        if (
            GameEntry.ImportantEntityManager.GlobalVolume.profile.TryGet<ColorAdjustments>(
                out var comp
            )
        )
        {
            float saturation = 0;
            // Tweens a local value from 0 to -100 over 1 second, and OnUpdate writes it to the
            // volume. The tween is not awaited, so it runs during the 3-second wait below.
            DOTween.To(
                    () => saturation,
                    value =>
                    {
                        saturation = value;
                    },
                    -100,
                    1
                )
                .OnUpdate(() =>
                {
                    comp.saturation.value = saturation;
                });
        }

        // If the current-scene token is cancelled, this wait throws and the message box is never
        // shown.
        await UniTask.WaitForSeconds(
            3,
            cancellationToken: GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene)
        );

        List<UIButtonData> btnDatas;
        if (this is WelvavelRogue)
        {
            // Rogue runs get no restart option.
            btnDatas = new() { (new("主菜单", default, () => ManagerBase<LevelManager>.Instance.GoToMenu())) };
        }
        else
        {
            btnDatas = new()
            {
                new("重新开始", default, () => ManagerBase<LevelManager>.Instance.Restart()),
                new("主菜单", default, () => ManagerBase<LevelManager>.Instance.GoToMenu()),
            };
        }

        MessageBox.ShowMessageBox(
            new UIActiveData(
                _messageBoxShowData,
                "你的脑子被吃掉了！",
                _brain,
                uITimeData: new UITimeData(10000, 0, 0),
                buttonDatas: btnDatas
            )
        );
        Debug_M.Log("SpawnUI WelvavelLevel");
    }

    public override UniTask TriggerEnterLevelOrders()
    {
        ManagerBase<GroundLayer25DManager>.Instance.WalkZRange = WalkZRange;
        return base.TriggerEnterLevelOrders();
    }
}
