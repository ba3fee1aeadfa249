/*
 * Counts consecutive hits and turns combo milestones and other events into short slowdowns of the
 * global time scale. AddCombo and FixedTick share the combo counter and its timer: each hit resets
 * the timer, and the count clears once the timer reaches resetComboTime. LagGame decides whether a
 * slowdown may start by comparing its permission with the level held by a priority controller, and
 * it waits for any running slowdown to end first. Moderate then lowers the time scale, holds it,
 * eases it back to 1 and returns the controller to Normal. The isCancelLag flag is the handshake
 * between the two: LagGame raises it to cut a running hold short, and Moderate clears it when it
 * finishes.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine;
using Controller = GARMERO.Utility.Controller<ControllerState>;
/// <summary>
/// manager里面用action判断
/// 方法
/// </summary>
[CreateAssetMenu(fileName = "ComboManager", menuName = "GARMEROFrame/Manager/ComboManager", order = 1)]
public class ComboManager : ManagerBase<ComboManager>
{
    //命中
    private int currentMaxCombcount;
    /// <summary>
    /// Hits counted since the last milestone or the last timeout.
    /// </summary>
    public int currentComboCount;

    public int MaxComboCount = 5;
    public float currentComboTime;
    public float resetComboTime = 1f;
    private Controller _timeScaleController;
    private CancellationTokenSource nowTokenSource;
    public CameraShakeData normalHitShake;
    public CameraShakeData ComboHitShake;
    GameEntryBase gameEntry;
    bool isCancelLag = false;
    public enum LagType
    {
        None,
        MaxComb,
        GetAttackPause,

        ZombieDie,
        PlayerDie,
        PlayerGetAttack,
    }
    public override void Initialize()
    {
        base.Initialize();
        gameEntry = GameEntryBase.Instance;
        _timeScaleController = new Controller(ControllerState.Normal,
            SetStateStrategy<ControllerState>.SetNormalStateStrategy,
            GetStateStrategy<ControllerState>.HighestGetState,
            GetLevelStrategy<ControllerState>.HighestGetLevel);
        // One token source is shared by every slowdown, and Moderate's delays and yields observe
        // it.
        nowTokenSource = new CancellationTokenSource();
        // The milestone threshold starts at MaxComboCount and grows during play; OnQuitGame sets
        // it back.
        currentMaxCombcount = MaxComboCount;
    }

    public async UniTask LagGame(LagType lagType, int permission=1)
    {
        // Level currently held on the time-scale controller, which is used to rank the incoming
        // request.
        int oldPermission = _timeScaleController.GetLevel();
        // 如果当前是hitStop，并且要查询hitStop
        if ( oldPermission == permission && _timeScaleController.GetState()==ControllerState.HitStop)
        {
           await  UniTask.CompletedTask;
            return;
        }
        // A lower-priority request is dropped, for example a permission-1 hit while a permission-2
        // combo slowdown runs.
        if ( permission < oldPermission)
        {
            return;
        }
        // 等待上一次的卡顿结束
        while (_timeScaleController.GetState() != ControllerState.Normal)
        {
            // Raising the flag ends Moderate's hold loop early. Moderate clears it only after it
            // has set Normal, so the inner wait ends just when the controller is free again.
            isCancelLag = true;
            while (isCancelLag)
            {
                await UniTask.WaitForFixedUpdate();
            }
        }
        // 设置成hitStop
         _timeScaleController.SetStateUseStrategy(ControllerState.HitStop,permission);
        
        // Durations are in milliseconds. PlayerDie holds 0.4 for 2 s and then eases back over 0.3
        // s. MaxComb holds 0.3 for 0.6 s and has no restore phase.
        switch (lagType)
        {
            case LagType.None:
                _timeScaleController.SetStateUseStrategy(ControllerState.Normal, permission);
                break;
            case LagType.MaxComb:
                await BeginModerate(600, 0, 0.3f,nowTokenSource,permission, MyTools.Ease.linear);
                break;
            case LagType.ZombieDie:
                await BeginModerate(100, 0, 0f,nowTokenSource, permission, MyTools.Ease.linear);
                break;
            case LagType.PlayerDie:
                await BeginModerate(2000, 300, 0.4f,nowTokenSource, permission,  MyTools.Ease.linear);
                break;
            case LagType.PlayerGetAttack:
                await BeginModerate(1000, 300, 0.4f, nowTokenSource, permission, MyTools.Ease.linear);
                break;
           
        }
    }

    public override void FixedTick()
    {
        
        base.FixedTick();
        //玩家连击时间
        if (currentComboTime >= resetComboTime)
        {
            currentComboTime = 0f;
            currentComboCount = 0;
        }
        // 更新玩家任意一次攻击的时间
        else
        {
            // Inside FixedTick, Time.deltaTime returns the fixed step. With a 0.02 s step and a
            // reset time of 1 s, about 50 ticks without a hit zero the combo.
            currentComboTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 玩家命中了怪物
    /// </summary>
    public void AddCombo()
    {
        currentComboCount++;
        // The threshold grows each time it is reached: the first burst comes after 5 hits, the
        // next after 6, and so on.
        if (currentComboCount >= currentMaxCombcount)
        {
            currentMaxCombcount++;
            currentComboCount = 0;
            currentComboTime = 0f;
             // This runs fire-and-forget at permission 2, so it outranks default-permission
             // requests.
             LagGame(LagType.MaxComb,2).Forget();
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera(ComboHitShake);
        }
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera_ChangeValue(normalHitShake);
        // Every hit restarts the timeout window, including the hit that reached a milestone.
        currentComboTime = 0f;
    }

    private async UniTask BeginModerate(int duration, int restoreTime, float aimTimeScale,
        CancellationTokenSource cancellationsource,int switchPermission,
        System.Func<float, float, float, float> Ease)
    {
        await Moderate(cancellationsource, duration, restoreTime, aimTimeScale, switchPermission, Ease);
    }
    
    // 攻击暂停
    // 逻辑层的暂停
    private async UniTask Moderate(
        CancellationTokenSource cancellationsource, int duration, int restoreTime,
        float aimTimeScale,
        int switchPermission,
        System.Func<float, float, float, float> Ease)
    {
        // 转为秒
        float lagbeginTime = Time.unscaledTime;
        float duretionSecond = duration / 1000f;
        float restoreTimeSecond = restoreTime / 1000f;
        GameEntryBase.SetTimeScale(aimTimeScale, 1);
        // The loop measures unscaled time, and the delay ignores the time scale, because the scale
        // itself has been lowered.
        while (!isCancelLag&& Time.unscaledTime - lagbeginTime < duretionSecond)
        {
            await UniTask.Delay(1,true,PlayerLoopTiming.Update,cancellationsource.Token);
        }
        // 恢复过程
        float beginRestoreTime = Time.unscaledTime;
        // With restoreTime 0 this loop never runs, so t is never computed with a zero divisor.
        // With 300 ms, t is 0.5 at 150 ms. A linear ease from 0.4 would then give 0.7.
        while (!cancellationsource.IsCancellationRequested && Time.unscaledTime - beginRestoreTime<restoreTimeSecond)
        {
            float t = (Time.unscaledTime - beginRestoreTime) / restoreTimeSecond;
            GameEntryBase.SetTimeScale(Ease(aimTimeScale, 1f, t), 1);
            await UniTask.Yield(cancellationsource.Token);
        }
        // The order matters: the scale is restored first, then the controller is released, then
        // the flag is cleared to wake any LagGame that is waiting.
        GameEntryBase.SetTimeScale(1f, 1);
        _timeScaleController.SetStateUseStrategy(ControllerState.Normal,switchPermission);
        isCancelLag = false;
    }
    public override void Tick()
    {
        
    }
    
    public override void OnQuitGame()
    {
        currentMaxCombcount = MaxComboCount;
    }
}
