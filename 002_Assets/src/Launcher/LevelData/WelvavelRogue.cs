/*
 * Rogue-run level that tracks alive enemies, picks random scene names and follow-up levels, and
 * updates the injected run data as stages are entered, passed or lost. Setting AliveEnemy to zero
 * publishes a wave-begin message. NextLevel returns null once the run reaches its max stage.
 * Otherwise it picks a random level from randomRogues, but falls back to the fixed nextLevel every
 * RogueLevelCross stages, using a static counter that all instances share. Entering a level marked
 * IsBegin resets the run data, the spawn data and that counter. GamePass advances the stage, and
 * GameOver sets it back to zero.
 */
using Cysharp.Threading.Tasks;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;
using VContainer;

[CreateAssetMenu(
    fileName = "WelvavelRogue",
    menuName = "GameMain/LevelData/WelvavelRogue",
    order = 1
)]
public class WelvavelRogue : WelvavelLevel
{
    /// <summary>
    /// Only this setter publishes the wave event; the resets in entry and GamePass write the field
    /// directly, so they publish nothing.
    /// </summary>
    public int AliveEnemy
    {
        get => aliveEnemy;
        set
        {
            aliveEnemy = value;
            if (aliveEnemy == 0)
            {
                AliveOverEvent();
            }
        }
    }
    int aliveEnemy = 0;
    public string[] SceneNames;

    public bool IsBegin;

    [Inject]
    WelvavelRogueData _rogueData;

    [Inject]
    RogueSpawnZombieDataCollect _rogueSpawnZombieDataCollect;

    [Inject]
    IPublisher<OnRogueWaveBegin> _rogueWaveBegin;
    public override string LevelName
    {
        get
        {
            if (SceneNames == null || SceneNames.Length == 0)
                return base.LevelName;

            // Integer Random.Range excludes its max, so any index from 0 to Length-1 can be
            // chosen.
            return SceneNames[UnityEngine.Random.Range(0, SceneNames.Length)];
        }
    }

    public System.Collections.Generic.List<WelvavelRogue> randomRogues;

    public override LevelData NextLevel
    {
        get
        {
            if (_rogueData.currentStageLevel >= _rogueData.MaxStageCompleteLevel)
                return null;
            LevelData nextlevel;
            if (randomRogues != null && randomRogues.Count > 0)
            {
                nextlevel = randomRogues[UnityEngine.Random.Range(0, randomRogues.Count)];
            }
            else
                nextlevel = this.nextLevel;

            // Example: with RogueLevelCross 1 and the counter at 0, stage 1 gives 1-0>=1, so the
            // fixed nextLevel is returned and the counter becomes 1.
            if (RogueLevel - _beforeLevelCross >= RogueLevelCross)
            {
                nextlevel = this.nextLevel;
                _beforeLevelCross = RogueLevel;
                return nextlevel;
            }
            Debug_M.Log($"获得下一关:{nextlevel}");
            return nextlevel;
        }
    }

    /// <summary>
    /// Reads through LevelManager's current level, so it fails unless that level is a
    /// WelvavelRogue.
    /// </summary>
    public static int RogueLevel
    {
        get
        {
            return (
                ManagerBase<LevelManager>.Instance.NowLevel as WelvavelRogue
            )._rogueData.currentStageLevel;
        }
    }

    public static float CurrentLevelNormalized
    {
        get
        {
            return (
                ManagerBase<LevelManager>.Instance.NowLevel as WelvavelRogue
            )._rogueData.CurrentStageLevelNormalized();
        }
    }

    private static int _beforeLevelCross = 0;

    public int BeforeLevelCross => _beforeLevelCross;

    public int RogueLevelCross = 1;

    public override async UniTask TriggerEnterLevelOrders()
    {
        await base.TriggerEnterLevelOrders();
        if (IsBegin)
        {
            _rogueData.currentStageLevel = 0;
            _rogueData.Reset();
            _rogueSpawnZombieDataCollect.Reset();
            _beforeLevelCross = 0;
        }

        aliveEnemy = 0;
        ShowExp();
        await UniTask.CompletedTask;
    }

    private void LevelUp(int nowlevel)
    {
        var uIManager = ManagerBase<UIManager>.Instance;
        uIManager.CloseAndroid();
        uIManager.OpenAndroid(GameEntryBase.Instance.GameState);
    }

    public override void NoNextLevel()
    {
        ManagerBase<UIManager>.Instance.OpenUI("RogueComplete", null, false);

        RoleData.Player.RoguePass = 1;
    }

    private void ShowExp()
    {
        var expBarUI = ManagerBase<UIManager>.Instance.OpenUI("ExpBar", null, true);
        _rogueData.RegOnExpChanged(expBarUI.GetComponent<UI_ExpBar>().OnValueChange, true);
    }

    public override async UniTask GamePass()
    {
        aliveEnemy = 0;
        _rogueData.currentStageLevel++;
        await UniTask.CompletedTask;
    }

    private void AliveOverEvent()
    {
        _rogueWaveBegin.Publish(new());
    }

    public override UniTask GameOver()
    {
        // The stage goes back to zero before the data reset and the base game-over flow run.
        _rogueData.currentStageLevel = 0;
        _rogueData.Reset();
        return base.GameOver();
    }
}
