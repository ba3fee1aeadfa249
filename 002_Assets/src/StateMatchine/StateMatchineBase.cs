/*
 * Base for Animator state behaviours that turns Unity's state callbacks into OnEnter, OnUpdate,
 * OnEnd and OnExit hooks limited to a window of the state's normalized time. OnStateEnter finds
 * the owning Logic object and scales updateRange by playback speed. OnStateUpdate then drives
 * TriggerUpdate in fixed 1/60 s steps of unscaled time. The flags isEnter, isEnd and RunOnce_isRun
 * track progress within one pass; OnStateExit resets them, and so does a wrap of normalized time
 * when isRepeat is set.
 */
using UnityEngine;

public abstract class StateMatchineBase : StateMachineBehaviour
{
    public bool isEnter;
    [SerializeField] private bool isRunOnce;
    public bool isEnd;
    public float normallized;
    public bool isInRange;
    public int SelfLayer;
    public bool isRepeat;
    public bool isExitInvokeEnd;
    public bool IncludeEnterTranslation;
    public bool IncludeExitTranslation = true;
    /// <summary>
    /// Window start and end in normalized time, divided by state speed on enter to give
    /// currentUpdateRange.
    /// </summary>
    [SerializeField] protected Vector2 updateRange = new Vector2(0, 1);
    private bool RunOnce_isRun;

    protected GameObject _gameObject;
    protected Transform _transform;
    protected Vector2 currentUpdateRange;
    protected Animator _animator;
    AnimatorStateInfo stateInfo;
    private bool _isInit;

    /// <summary>
    /// Runs after _gameObject, _transform and _animator are set, but before the window is computed
    /// and before OnEnter.
    /// </summary>
    protected virtual void OnEnterInit()
    {
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The animator's own object or one of its ancestors must carry Logic, because the lookup
        // result is dereferenced directly.
        _gameObject = animator.gameObject.GetComponentInParent_C<Logic>().gameObject;
        _transform = _gameObject.transform;

        _animator = animator;
        this.stateInfo = stateInfo;
        if (_transform == null)
        {
            Debug_M.LogErr("entityLogic IS NULL");
            return;
        }

        OnEnterInit();

        // Worked example: updateRange (0.2, 0.8) at speed 2 gives a window of (0.1, 0.4).
        currentUpdateRange = updateRange / stateInfo.speed;
        //如果动画长度小于一帧，则直接运行一次
        if (currentUpdateRange.y - currentUpdateRange.x <= 0.02f)
        {
            // This overwrites the serialized flag, so the behaviour stays in run-once mode for
            // later entries; for example, (0.5, 0.51) at speed 1 is 0.01 wide and qualifies.
            isRunOnce = true;
        }

        // The modulo keeps only the progress within the current loop; for example, normalizedTime
        // 1.3 at speed 1 gives 0.3, and 0.3 at speed 2 gives 0.6.
        normallized = stateInfo.normalizedTime * stateInfo.speed % 1;
        isInRange = MyMath.IsInRange(normallized, currentUpdateRange);

        //判断是否处于当前状态的过渡帧，因为如果从当前状态到其他状态，会导致updaterange的变化，从而无法执行参数范围变化内的指令。
        //这里解决的很粗暴，直接判断是否处于过渡帧，输入参数变化，正常情况下，过渡帧不会处于当前状态，所以可以直接判断
        // 第一次执行 
        if (IncludeEnterTranslation || !animator.IsInTransition(SelfLayer))
        {
            // If playback already starts inside the window, OnEnter fires at once, and a run-once
            // behaviour also gets its single OnUpdate here.
            if (isInRange)
            {
                isEnter = true;
                OnEnter(animator, stateInfo, layerIndex);
                if (isRunOnce && !RunOnce_isRun)
                {
                    OnUpdate(animator, stateInfo, layerIndex);
                    RunOnce_isRun = true;
                }
            }
        }
    }

    //用于解决mouser相关问题
    private float _accumulatedTime = 0.0f;
    private const float FixedTimeStep = 1f / 60f; // 固定时间步长（60Hz）
    private float beforeNoramlized;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Unscaled time keeps this stepping while timeScale is 0. A 0.04 s frame runs two steps
        // and carries about 0.0067 s over, and every step in one frame sees the same stateInfo.
        _accumulatedTime += Time.unscaledDeltaTime;
        while (_accumulatedTime >= FixedTimeStep)
        {
            TriggerUpdate(animator, stateInfo, layerIndex);
            _accumulatedTime -= FixedTimeStep;
        }
    }

    void TriggerUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        normallized = stateInfo.normalizedTime * stateInfo.speed % 1;
        var isIntransition = animator.IsInTransition(SelfLayer);
        var isEnterTransition = false;
        if (isIntransition)
        {
            // When the next state is this one, the layer is blending into this state, which counts
            // as an enter transition; otherwise the layer is leaving it.
            if (animator.GetNextAnimatorStateInfo(SelfLayer).fullPathHash == stateInfo.fullPathHash)
            {
                isEnterTransition = true;
            }
        }


        isInRange = MyMath.IsInRange(normallized, currentUpdateRange);
        //是否重复判断
        if (isRepeat && normallized < beforeNoramlized)
        {
            isEnter = false;
            RunOnce_isRun = false;
            isEnd = false;
        }

        beforeNoramlized = normallized;


        if (!isEnter)
        {
            //进入事件，只运行一次 
            if (!isIntransition || IncludeEnterTranslation)
            {
                // Run-once entry only needs progress past the window start, so a slow state that
                // skips over the window still enters.
                if (isRunOnce && !RunOnce_isRun && normallized >= currentUpdateRange.x) //在此帧开始运行且当前帧大于开始时间（低速状态）
                {
                    isEnter = true;
                    OnEnter(animator, stateInfo, layerIndex);
                }
                else if (!isRunOnce && isInRange)
                {
                    isEnter = true;
                    OnEnter(animator, stateInfo, layerIndex);
                }
            }
        }

        if (isEnter)
        {
            //单一运行判断
            if (isRunOnce && !RunOnce_isRun && normallized >= currentUpdateRange.x)
            {
                // During a blend, the single update runs only if that direction of transition is
                // included by IncludeEnterTranslation or IncludeExitTranslation.
                if (isIntransition)
                {
                    //进入过渡，但需要判断是否是当前状态的过渡，如果是当前状态的过渡则运行，否则不运行，因为已经是下一个状态的过渡了
                    if (isEnterTransition && IncludeEnterTranslation)
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        RunOnce_isRun = true;
                    }
                    else if (!isEnterTransition && IncludeExitTranslation)
                    {
                        OnUpdate(animator, stateInfo, layerIndex);
                        RunOnce_isRun = true;
                    }
                }
                else
                {
                    OnUpdate(animator, stateInfo, layerIndex);
                    RunOnce_isRun = true;
                }
            }
            //非单一运行
            else if (!isRunOnce && isInRange)
            {
                // Outside run-once mode, OnUpdate fires on every fixed step inside the window.
                OnUpdate(animator, stateInfo, layerIndex);
            }

            //结束事件
            if ((!isInRange && !isEnd)
                || (!isEnd && !isRepeat && stateInfo.normalizedTime / stateInfo.speed > currentUpdateRange.y))
            {
               
                    // Fires when progress leaves the window, or for non-repeating states once
                    // normalizedTime / speed passes the window end; for example, 0.9 / 2 = 0.45
                    // exceeds an end of 0.4.
                    OnEnd(animator, stateInfo, layerIndex);
                


                // isEnd keeps OnEnd to one call per pass until a wrap or an exit resets it.
                isEnd = true;
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //进入过渡则进入结束事件,所以此状态不打算输出中断事件
        //如果正在状态中又进入了过渡，则收尾所有事件

        if (isExitInvokeEnd)
        {
            // With isExitInvokeEnd set, OnEnter and OnEnd are each guaranteed to fire once per
            // pass, even if the window was never reached.
            if (!isEnter)
            {
                OnEnter(animator, stateInfo, SelfLayer);
            }


            if (!isEnd)
            {
                OnEnd(animator, stateInfo, layerIndex);
            }



            isEnd = true;
        }

        // Resetting here makes the next entry start fresh; _accumulatedTime is kept, so a leftover
        // fraction of a step carries into the next entry.
        RunOnce_isRun = false;
        isEnter = false;
        isEnd = false;


        OnExit(animator, stateInfo, layerIndex);
    }


    /// <summary>
    /// The hooks run in the order OnEnter, then OnUpdate (once or per step), then OnEnd, with
    /// OnExit last when the state is left.
    /// </summary>
    public virtual void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
