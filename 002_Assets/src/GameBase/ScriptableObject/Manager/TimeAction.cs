using System;
using UnityEngine;

/// <summary>
/// TimeLineManager 里的一条计时。
/// 先等待 delay 秒，然后在 Duration 秒内每帧回调 onUpdate，时间到后回调 onKill 和 onEnd。
/// 被 Kill(TimeLineManager.KillTimingAction 或在回调里设置 IsKilled = true)时只回调 onKill，不回调 onEnd。
/// onKill 无论计时怎样结束都只回调一次。
/// </summary>
public class TimeAction
{
    private enum State
    {
        Running,
        Finished,
        Killed
    }

    private readonly Action<TimeAction> _onEnd;
    private readonly Action<TimeAction> _onUpdate;
    private Action _onKill;
    private float _delay;
    private State _state;

    internal TimeAction(int id, float duration, Action<TimeAction> onEnd, Action<TimeAction> onUpdate,
        Action onKill, bool ignoreTimeScale, float delay)
    {
        Id = id;
        Duration = Mathf.Max(0f, duration);
        _onEnd = onEnd;
        _onUpdate = onUpdate;
        _onKill = onKill;
        IgnoreTimeScale = ignoreTimeScale;
        _delay = Mathf.Max(0f, delay);
        _state = State.Running;
    }

    /// <summary>
    /// AddTimingAction 返回的 id
    /// </summary>
    public int Id { get; }

    /// <summary>
    /// 计时总时长(不含延迟)
    /// </summary>
    public float Duration { get; }

    /// <summary>
    /// 已经走过的时间(不含延迟)
    /// </summary>
    public float ElapsedTime { get; private set; }

    /// <summary>
    /// true 时用不受 timeScale 影响的时间计时(暂停时也走)
    /// </summary>
    public bool IgnoreTimeScale { get; }

    /// <summary>
    /// 进度 0→1
    /// </summary>
    public float Normalized => Duration <= 0f ? 1f : Mathf.Clamp01(ElapsedTime / Duration);

    /// <summary>
    /// 剩余时间比例 1→0
    /// </summary>
    public float RemainTimeNormalized => 1f - Normalized;

    /// <summary>
    /// 是否已被终止。设置为 true 等同于 TimeLineManager.KillTimingAction(Id)：之后不再回调 onUpdate/onEnd。
    /// </summary>
    public bool IsKilled
    {
        get => _state == State.Killed;
        set
        {
            if (value)
            {
                Kill();
            }
            else if (_state == State.Killed)
            {
                throw new InvalidOperationException($"TimeAction {Id} 已被终止，不能恢复");
            }
        }
    }

    /// <summary>
    /// 还在计时(未结束也未被终止)
    /// </summary>
    public bool IsRunning => _state == State.Running;

    /// <summary>
    /// 推进计时，由 TimeLineManager.Tick 调用
    /// </summary>
    internal void Advance(float scaledDeltaTime, float unscaledDeltaTime)
    {
        if (_state != State.Running)
        {
            return;
        }

        float deltaTime = IgnoreTimeScale ? unscaledDeltaTime : scaledDeltaTime;
        if (_delay > 0f)
        {
            _delay -= deltaTime;
            if (_delay > 0f)
            {
                return;
            }

            //延迟结束后多出来的时间算进计时
            deltaTime = -_delay;
            _delay = 0f;
        }

        ElapsedTime = Mathf.Min(ElapsedTime + deltaTime, Duration);
        try
        {
            _onUpdate?.Invoke(this);
        }
        finally
        {
            //onUpdate 出错也要按时结束
            if (_state == State.Running && ElapsedTime >= Duration)
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// 终止计时：只回调 onKill。已经结束或已被终止时返回 false。
    /// </summary>
    internal bool Kill()
    {
        if (_state != State.Running)
        {
            return false;
        }

        _state = State.Killed;
        InvokeKill();
        return true;
    }

    /// <summary>
    /// 退出场景时丢弃：不回调任何方法
    /// </summary>
    internal void Discard()
    {
        if (_state != State.Running)
        {
            return;
        }

        _state = State.Killed;
        _onKill = null;
    }

    private void Finish()
    {
        _state = State.Finished;
        //先回调 onKill(多用来重置保存的 id)，这样 onEnd 里重新添加的计时 id 不会被它覆盖
        try
        {
            InvokeKill();
        }
        finally
        {
            _onEnd?.Invoke(this);
        }
    }

    private void InvokeKill()
    {
        var onKill = _onKill;
        _onKill = null;
        onKill?.Invoke();
    }
}
