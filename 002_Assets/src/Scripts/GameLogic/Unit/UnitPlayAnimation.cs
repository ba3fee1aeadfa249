/*
 * Drives the child Animator through logical names that animationData maps to SavedAnimation
 * entries, so callers pass logical names rather than Animator state or parameter names.
 * GetFloatAnimation is the exception and uses its name as is. Show enables the Animator, restores
 * normal speed and rebinds; Hide disables it.
 */
using UnityEngine;

public class UnitPlayAnimation : UnitBase, IPlayAnimation, IResetState
{
    [SerializeField]
    public AnimationData animationData;

    private Animator animator;

    /// <summary>
    /// Scales Animator playback; Show sets it back to 1.
    /// </summary>
    public float TimeScale { get { return animator.speed; } set { animator.speed = value; } }

    public void PlayAnimation(string animationName)
    {
        // Applies the entry in order: the main state, then its bools, then each extra state on the
        // same layer and start time, then its triggers. An empty name skips only the main Play.
        SavedAnimation saveAnimation = animationData.GetAnimation(animationName);
        if (!string.IsNullOrEmpty(saveAnimation.AnimationName))
        {
            animator.Play(saveAnimation.AnimationName, saveAnimation.Layer, (float)saveAnimation.normalized);
        }
        if (saveAnimation.Bools != null)
        {
            for (int i = 0; i < saveAnimation.Bools.Length; i++)
            {
                Debug_M.Log($"PlayerAnimationName:{saveAnimation.Bools[i].AnimationName},state:{saveAnimation.Bools[i].State}");
                animator.SetBool(saveAnimation.Bools[i].AnimationName, saveAnimation.Bools[i].State);
            }
        }
        if (saveAnimation.OtherAnimation != null)
        {
            for (int i = 0; i < saveAnimation.OtherAnimation.Length; i++)
            {
                animator.Play(saveAnimation.OtherAnimation[i], saveAnimation.Layer, (float)saveAnimation.normalized);
            }
        }
        if (saveAnimation.Triggers != null)
        {
            for (int i = 0; i < saveAnimation.Triggers.Length; i++)
            {
                animator.SetTrigger(saveAnimation.Triggers[i]);
            }
        }
    }

    public void SetFloat(string floatName, float value)
    {
        SavedAnimation saveAnimation = animationData.GetAnimation(floatName);
        animator.SetFloat(saveAnimation.AnimationName, value);
    }

    public void SetBool(string boolName, bool value)
    {
       
        SavedAnimation saveAnimation = animationData.GetAnimation(boolName);
        animator.SetBool(saveAnimation.AnimationName, value);
    }

    public bool GetBoolAnimation(string animationName)
    {
        SavedAnimation saveAnimation = animationData.GetAnimation(animationName);
        return animator.GetBool(saveAnimation.AnimationName);
    }


    public float GetFloatAnimation(string animationName)
    {
        return animator.GetFloat(animationName);
    }

    public void StopAnimation()
    {
        // Idle is played through the same lookup, so stopping means switching to the idle entry.
        PlayAnimation(animationData.IdleAnimiation);
    }

    public void ReBindAnimator(RuntimeAnimatorController runtimeAnimatorController = null)
    {
        // With no controller given, the default from animationData is used when set; otherwise the
        // current controller stays.
        if (runtimeAnimatorController == null)
        {
            if (animationData.DefaultRuntimeAnimatorController != null)
            {
                animator.runtimeAnimatorController = animationData.DefaultRuntimeAnimatorController;
            }
        }
        else
        {

            animator.runtimeAnimatorController = runtimeAnimatorController;
        }

        // Every IResetState on this object is reset after the swap, including this component,
        // whose ResetState calls Animator.Rebind.
        foreach (var item in gameObject.GetInterfaces<IResetState>())
        {
            item.ResetState();
        }

    }

    private void Awake()
    {
        // The Animator is taken from this object or its children, so Awake must run before any
        // other member is used.
        animator = this.gameObject.GetComponentInChildren<Animator>();
    }


    public override void Show()
    {
        // 激活动画的运行
        animator.enabled = true;
        // 播放速度默认1
        animator.speed = 1;
        this.ReBindAnimator();
    }

    public override void Hide()
    {
        // 失效动画的运行
        animator.enabled = false;
    }

    public void ResetState()
    {
        animator.Rebind();
    }
}
