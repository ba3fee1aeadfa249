/*
 * Holds per-state event flags and a normalized event window for animator states.
 */
using UnityEngine;
using UnityEngine.Serialization;


//可以提供状态切换数据
[System.Serializable]
public class StateEvents
{
    public bool ShowDebug;

   
    public bool IsRunOnce;
    public bool RunOnce_isRun;
    public bool IsEnter;
    public bool IsEnd;
    public bool IsInRange;

    public Vector2 CurrentEventRange;
    public Vector2 EventRange = new Vector2(0, 1);


    /// <summary>
    /// Clears the per-run flags but leaves IsRunOnce, so a value set by JudgeIsRunOnce carries
    /// over.
    /// </summary>
    public void Reset()
    {

        RunOnce_isRun = false;
        IsEnter = false;
        IsEnd = false;
        IsInRange = false;
    }


    public void JudgeIsRunOnce(AnimatorStateInfo stateInfo)
    {
        // The window shrinks as speed rises: (0,1) at speed 2 gives (0,0.5).
        CurrentEventRange = EventRange / stateInfo.speed;
        //如果动画长度小于一帧，则直接运行一次
        if (CurrentEventRange.y - CurrentEventRange.x <= 0.02f)
        {
            IsRunOnce = true;
        }
    }
}
