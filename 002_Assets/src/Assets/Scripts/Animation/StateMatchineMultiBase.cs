/*
 * Base class for animator state behaviours that turn a state's normalized playback time into
 * enter, update, end, interrupt and exit callbacks for each configured time window. Unity calls
 * OnStateEnter, OnStateUpdate and OnStateExit, and each of them first refreshes the three time
 * fields through ReadNormalzied. Each one then walks StateEvents and sets each event's IsEnter,
 * IsEnd and RunOnce_isRun flags so that a window fires its hooks once per pass. Subclasses
 * override the virtual hooks, which get no event index, so a hook runs once for every matching
 * event. BeforeNoramlized and CycleCount carry over between frames to detect when a looping clip
 * wraps.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class StateMatchineMultiBase : StateMachineBehaviour
{
    /// <summary>
    /// Holds Normallized from the previous update and is stored after TriggerUpdate runs; if the
    /// current value is lower, the loop has wrapped past 1.
    /// </summary>
    public float BeforeNoramlized;
    /// <summary>
    /// 循环阶段的正规化时间。范围：[0, 1]
    /// </summary>
    public float Normallized;
    /// <summary>
    /// 循环阶段的实际正规化时间。范围：[0, ∞]
    /// </summary>
    public float RealNormallized;


    /// <summary>
    /// 阶段时间，动画进行中进来，进入阶段时间为0
    /// </summary>
    public float CycleNormalized;
    /// <summary>
    /// Counts the loop wraps seen since entering the state; OnStateEnter zeroes it and each update
    /// raises it at most once.
    /// </summary>
    public int CycleCount;


    /// <summary>
    /// 反复触发
    /// </summary>
    public bool IsRepeat;
    /// <summary>
    /// 如果离开时不处于触发结束状态则执行结束
    /// </summary>
    public bool IsExitInvokeEnd;

    /// <summary>
    /// 包含进出过渡
    /// </summary>
    public bool IncludeExitTranslation = true;
    /// <summary>
    /// 包括入场过渡
    /// </summary>
    public bool IncludeEnterTranslation;

    /// <summary>
    /// Time windows checked every frame; each CurrentEventRange uses x as the start threshold and y
    /// as the end threshold in normalized time.
    /// </summary>
    public StateEvents[] StateEvents;

    protected GameObject _gameObject;
    protected Transform _transform;
    protected Animator _animator;
    /// <summary>
    /// Set only after setup succeeds, so if the transform lookup fails, setup is tried again on the
    /// next enter.
    /// </summary>
    private bool _isInit;

    /// <summary>
    /// 转移到状态时
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!_isInit)
        {
            // The cached object and transform come from the parent that holds the Logic component,
            // which need not be the animator's own object.
            _gameObject = animator.gameObject.GetComponentInParent_C<Logic>().gameObject;
            _transform = _gameObject.transform;
            _animator = animator;

            // Returning here skips the rest of OnStateEnter, so no event is flagged on this entry.
            if (_transform == null) { Debug_M.LogErr("entityLogic IS NULL"); return; }

            for (var index = 0; index < StateEvents.Length; index++)
            {
                var item = StateEvents[index];

                item.JudgeIsRunOnce(stateInfo);
            }

            OnInit();
            _isInit = true;
        }

        BeforeNoramlized = 0;

        CycleCount = 0;

        ReadNormalzied(stateInfo);

        //每个状态只做一次触发
        for (var index = 0; index < StateEvents.Length; index++)
        {
            var item = StateEvents[index];

            item.IsInRange = MyMath.IsInRange(Normallized, item.CurrentEventRange);
            // Unless IncludeEnterTranslation is set, events already in range are not started while
            // the layer blends into this state; TriggerUpdate starts them later.
            if (IncludeEnterTranslation || !animator.IsInTransition(layerIndex))
            {
                if (item.IsInRange)
                {
                    item.IsEnter = true;

                    OnEnter(animator, stateInfo, layerIndex);

                    // A run-once event whose window already covers the entry time gets its single
                    // OnUpdate right away.
                    if (item.IsRunOnce && !item.RunOnce_isRun)
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        item.RunOnce_isRun = true;
                    }
                }
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The order matters: time is read first, hooks then fire against the old BeforeNoramlized,
        // and only after that is the current value saved for the next frame's wrap check.
        ReadNormalzied(stateInfo);
        TriggerUpdate(animator, stateInfo, layerIndex);
        BeforeNoramlized = Normallized;
    }

    /// <summary>
    /// 转移到下一个状态
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ReadNormalzied(stateInfo);

        for (var index = 0; index < StateEvents.Length; index++)
        {
            var item = StateEvents[index];
            // With IsExitInvokeEnd, every event gets its missing OnEnter and OnEnd, so none of
            // them reaches OnInterrupt below.
            if (IsExitInvokeEnd)
            {
                if (!item.IsEnter) { OnEnter(animator, stateInfo, layerIndex); }
                if (!item.IsEnd) { OnEnd(animator, stateInfo, layerIndex); item.IsEnd = true; }
            }

            //如果离开就会认为结束触发
            if (!item.IsEnd)
            {
                // Any event that never reached OnEnd, including one that was never entered,
                // reports OnInterrupt instead.
                OnInterrupt(animator, stateInfo, layerIndex);
            }
        }

        // OnExit runs once per exit, after all the per-event hooks.
        OnExit(animator, stateInfo, layerIndex);

        for (int i = 0; i < StateEvents.Length; i++)
        {
            // Reset runs only after every hook above has read the event flags.
            StateEvents[i].Reset();
        }
    }

    private void ReadNormalzied(AnimatorStateInfo stateInfo)
    {
        // Speed scales normalizedTime, and Normallized keeps the fraction: 2.3 × 1 gives 0.3.
        // CycleNormalized subtracts the wraps counted so far, so after two wraps 2.3 − 2 = 0.3,
        // and on the frame a wrap is first seen 1.05 − 0 = 1.05.
        RealNormallized = stateInfo.normalizedTime * stateInfo.speed;
        Normallized = RealNormallized % 1;
        CycleNormalized = RealNormallized - CycleCount;
    }

    private void TriggerUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        bool inTransitionState = animator.IsInTransition(layerIndex);

        // sameState is true when the layer is blending into this state and false when this state
        // is the one being left.
        bool sameState = false;

        if (inTransitionState)
        {
            AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(layerIndex);

            if (nextStateInfo.fullPathHash == stateInfo.fullPathHash)
            {
                sameState = true;
            }
        }

        for (int i = 0; i < StateEvents.Length; i++)
        {
            var item = StateEvents[i];
            // IsInRange is recomputed every frame; once it turns false for an entered event, OnEnd
            // fires below.
            item.IsInRange = MyMath.IsInRange(Normallized, item.CurrentEventRange);

            if (!item.IsEnter) //入场触发
            {
                if (!inTransitionState || IncludeEnterTranslation)
                {
                    // A run-once event starts as soon as time reaches the window start, even if
                    // the end has already passed; a repeating event starts only while time is
                    // inside the window.
                    if (item.IsRunOnce && !item.RunOnce_isRun && Normallized >= item.CurrentEventRange.x)
                    {
                        item.IsEnter = true;
                        OnEnter(animator, stateInfo, layerIndex);
                    }
                    else if (!item.IsRunOnce && item.IsInRange)
                    {
                        item.IsEnter = true;
                        OnEnter(animator, stateInfo, layerIndex);
                    }
                }
            }


            if (item.IsEnter)
            {
                if (item.IsRunOnce && !item.RunOnce_isRun && Normallized >= item.CurrentEventRange.x)
                {
                    // During a transition, a run-once update fires only if the matching flag
                    // allows it: IncludeEnterTranslation for the incoming blend,
                    // IncludeExitTranslation for the outgoing one. Otherwise it waits for a later
                    // frame.
                    if (inTransitionState)
                    {
                        if (sameState && IncludeEnterTranslation)
                        {
                            OnUpdate(animator, stateInfo, layerIndex);
                            item.RunOnce_isRun = true;
                        }
                        else if (!sameState && IncludeExitTranslation)
                        {
                            OnUpdate(animator, stateInfo, layerIndex);
                            item.RunOnce_isRun = true;
                        }

                    }
                    else
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        item.RunOnce_isRun = true;
                    }
                }
                else if (!item.IsRunOnce && item.IsInRange)
                {
                    OnUpdate(animator, stateInfo, layerIndex);
                }


                // Example with window (0.2, 0.6): at 0.3 the event enters and updates, and at 0.7
                // it leaves the range and fires OnEnd once.
                if (!item.IsInRange && !item.IsEnd)
                {
                    OnEnd(animator, stateInfo, layerIndex);
                    item.IsEnd = true;
                }
            }


            // A drop such as 0.95 to 0.05 means the clip looped. CycleNormalized still uses the
            // old CycleCount and reads 1.05, which catches windows that the frame skipped over.
            if (Normallized < BeforeNoramlized) //执行到结尾但不到结束
            {
                if (CycleNormalized >= item.CurrentEventRange.x && !item.IsEnter)
                {
                    OnEnter(animator, stateInfo, layerIndex);
                    item.IsEnter = true;
                }

                if (CycleNormalized >= item.CurrentEventRange.y && !item.IsEnd)
                {
                    OnEnd(animator, stateInfo, layerIndex);
                    item.IsEnd = true;
                }

                // With IsRepeat, each event is reset at every wrap so its window can fire again on
                // the next loop.
                if (IsRepeat)
                {
                    item.Reset();
                }
            }
        }

        if (Normallized < BeforeNoramlized)
        {
            // Incremented after the event loop, so the wrap checks above still saw the count from
            // before the wrap.
            CycleCount++;
        }
    }
    //进入状态调用
    protected virtual void OnInit()
    {
    }
    //状态逻辑核心
    protected virtual void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    //每走一帧就刷新
    protected virtual void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    //进入stateEvent事件结束时调用：即事件过了
    protected virtual void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    //进入S出stateEvent事件结束时调用：与上面相反 如果没有执行OnEnd则执行此处的OnInterrupt
    protected virtual void OnInterrupt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    //在离开状态的时候调用
    protected virtual void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
