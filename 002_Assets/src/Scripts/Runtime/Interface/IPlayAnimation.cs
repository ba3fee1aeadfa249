/*
 * Animation contract that plays animations by name, sets and reads float and bool parameters by
 * name, stops playback, exposes a time scale, and rebinds to a RuntimeAnimatorController whose
 * argument defaults to null. The getters and setters are keyed by string, so callers must pass the
 * same names the animator controller uses.
 */
using UnityEngine;

public interface IPlayAnimation
{
    float TimeScale { get; set; }

    void PlayAnimation(string animationName);

    void SetFloat(string floatName, float value);

    void SetBool(string BoolName, bool value);

    bool GetBoolAnimation(string animationName);

    float GetFloatAnimation(string animationName);

    void StopAnimation();
    
    void ReBindAnimator(RuntimeAnimatorController runtimeAnimatorController = null);
}
