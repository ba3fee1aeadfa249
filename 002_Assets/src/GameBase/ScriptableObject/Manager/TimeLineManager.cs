/*
 * Runs TimeAction timers from Tick. Add assigns an id, records the timer by id and queues it. Each
 * Tick moves queued timers into the running list, advances each with this frame's scaled and
 * unscaled deltas, then removes those no longer running. A killed timer stays listed until that
 * sweep. Scene exit, game quit and Initialize discard all timers without callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时管理器：AddTimingAction 添加一条计时，返回 id(从 1 开始，0 和 -1 可以当作“没有计时”)，
/// KillTimingAction(id) 终止它。计时在 Tick 里用 Time.deltaTime 推进(ignoreTimeScale 时用 Time.unscaledDeltaTime)。
/// 退出场景时丢弃所有未完成的计时(不再回调)。
/// </summary>
[CreateAssetMenu(fileName = "TimeLineManager", menuName = "GARMEROFrame/Manager/TimeLineManager", order = 1)]
public class TimeLineManager : ManagerBase<TimeLineManager>
{
    /// <summary>
    /// An entry leaves this table on Kill, on the sweep after its timer stops, or on discard.
    /// </summary>
    private readonly Dictionary<int, TimeAction> _actionsById = new Dictionary<int, TimeAction>();
    /// <summary>
    /// Stopped timers can remain here until RemoveStopped runs at the end of Tick.
    /// </summary>
    private readonly List<TimeAction> _runningActions = new List<TimeAction>();
    //Tick 之外或回调里新加的计时，下一次 Tick 开始时并入
    private readonly List<TimeAction> _addedActions = new List<TimeAction>();
    private int _nextId = 1;

    /// <summary>
    /// 添加一条计时
    /// </summary>
    /// <param name="duration">时长(秒)</param>
    /// <param name="onEnd">时间到时回调(被 Kill 时不回调)</param>
    /// <param name="onUpdate">计时期间每帧回调，最后一帧 Normalized 为 1</param>
    /// <param name="onKill">计时结束或被 Kill 时回调一次</param>
    /// <param name="ignoreTimeScale">true 时不受 timeScale 影响</param>
    /// <param name="delay">开始计时前的延迟(秒)，延迟期间不回调 onUpdate</param>
    /// <returns>计时 id</returns>
    public static int AddTimingAction(float duration, Action<TimeAction> onEnd, Action<TimeAction> onUpdate = null,
        Action onKill = null, bool ignoreTimeScale = false, float delay = 0f)
    {
        // Adding throws before the manager exists, while killing then just returns false.
        if (Instance == null)
        {
            throw new InvalidOperationException("TimeLineManager 还没有初始化，不能添加计时");
        }

        return Instance.Add(duration, onEnd, onUpdate, onKill, ignoreTimeScale, delay).Id;
    }

    /// <summary>
    /// 终止计时(回调 onKill，不回调 onEnd)。id 不存在或计时已结束时返回 false。
    /// </summary>
    public static bool KillTimingAction(int id)
    {
        if (Instance == null)
        {
            return false;
        }

        return Instance.Kill(id);
    }

    public TimeAction Add(float duration, Action<TimeAction> onEnd, Action<TimeAction> onUpdate = null,
        Action onKill = null, bool ignoreTimeScale = false, float delay = 0f)
    {
        // A timer added during Tick waits in _addedActions, so its first Advance comes on the next
        // Tick.
        var timeAction = new TimeAction(NextId(), duration, onEnd, onUpdate, onKill, ignoreTimeScale, delay);
        _actionsById[timeAction.Id] = timeAction;
        _addedActions.Add(timeAction);
        return timeAction;
    }

    public bool Kill(int id)
    {
        if (!_actionsById.TryGetValue(id, out var timeAction))
        {
            return false;
        }

        // Removed even if the timer had already stopped, so a second Kill of the same id returns
        // false.
        _actionsById.Remove(id);
        return timeAction.Kill();
    }

    private int NextId()
    {
        int id = _nextId;
        // Ids run 1, 2, 3 and so on; after int.MaxValue the next is 1 again, so 0 and negatives
        // never appear.
        _nextId = _nextId == int.MaxValue ? 1 : _nextId + 1;
        return id;
    }

    public override void Tick()
    {
        base.Tick();
        if (_addedActions.Count > 0)
        {
            _runningActions.AddRange(_addedActions);
            _addedActions.Clear();
        }

        // Read once so every timer advances by the same frame delta.
        float deltaTime = Time.deltaTime;
        float unscaledDeltaTime = Time.unscaledDeltaTime;
        //回调里可能添加(进 _addedActions)、终止计时或清空列表，所以按下标遍历
        for (int i = 0; i < _runningActions.Count; i++)
        {
            var timeAction = _runningActions[i];
            try
            {
                // A throwing callback is logged and the loop goes on to the next timer; Advance
                // still finishes the timer in its finally.
                timeAction.Advance(deltaTime, unscaledDeltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        RemoveStopped();
    }

    private void RemoveStopped()
    {
        // Walks backward so RemoveAt doesn't shift entries still to visit.
        for (int i = _runningActions.Count - 1; i >= 0; i--)
        {
            var timeAction = _runningActions[i];
            if (timeAction.IsRunning)
            {
                continue;
            }

            _runningActions.RemoveAt(i);
            // Checked by object because after id wrap-around a newer timer can hold the same id;
            // only this timer's own entry is removed.
            if (_actionsById.TryGetValue(timeAction.Id, out var stored) && stored == timeAction)
            {
                _actionsById.Remove(timeAction.Id);
            }
        }
    }

    private void DiscardAll()
    {
        foreach (var timeAction in _runningActions)
        {
            timeAction.Discard();
        }

        foreach (var timeAction in _addedActions)
        {
            timeAction.Discard();
        }

        _runningActions.Clear();
        _addedActions.Clear();
        _actionsById.Clear();
    }

    public override void Initialize()
    {
        base.Initialize();
        // Drops old timers without callbacks and restarts ids at 1.
        DiscardAll();
        _nextId = 1;
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        DiscardAll();
    }

    public override void OnQuitGame()
    {
        DiscardAll();
        base.OnQuitGame();
    }
}
