/*
 * Runs a large zombie wave across a group of child spawn points. Awake collects the IProgress
 * component of each child, and StartProgress, which can override Duration, launches Timing. Timing
 * counts down Delay while exposing remainingTime and plays the incoming effect after half the
 * delay. It then plays a sound, starts every child with this Duration, and waits until Duration
 * elapses or no child still reports progressing. Finally it stops every child and clears
 * isProgressing; StopProgress or the scene-level cancel ends either phase early.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

public class ZombieSpawnHuge : MonoBehaviour, IProgress
{
    public float Duration = 10f;
    public float Delay = 3;

    private List<IProgress> _spawnWavePoints;

    [System.NonSerialized] public bool isProgressing = true;

    private bool isCancle = false;

    public FxData HugeComingFx = null;
    public SoundData ZombieShowSound = null;

    private void Awake()
    {
        var children = MyTools.GetAllChild(transform);
        _spawnWavePoints = new List<IProgress>();
        foreach (var child in children)
        {
            // One entry per direct or nested child returned by GetAllChild, in that order.
            _spawnWavePoints.Add(child.GetComponent<IProgress>());
        }
    }

    [System.NonSerialized] public float remainingTime = 0f;

    private async UniTask Timing()
    {
        bool isShowComingFx = false;

        var delayBeginTime = Time.time;
        // The countdown phase ends when Delay passes, StopProgress is called, or the scene token
        // is cancelled.
        while (Time.time - delayBeginTime < Delay && !isCancle && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
            var dt = Time.time - delayBeginTime;
            remainingTime = Delay - dt;
            // With Delay 3, the effect fires on the first frame after 1.5 s, and only once.
            if (!isShowComingFx && dt / Delay > 0.5f)
            {
                HugeComingFx?.PlayFx();
                isShowComingFx = true;
            }
            await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }

        ZombieShowSound?.PlaySound();

        if (_spawnWavePoints != null)
        {
            foreach (var point in _spawnWavePoints)
            {
                // Children receive this wave's Duration, which overrides their own configured
                // duration.
                point.StartProgress(Duration);
            }
        }


        var beginTime = Time.time;
        while (Time.time - beginTime < Duration && !isCancle && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
            bool isProgress = false;
            remainingTime = Duration - (Time.time - beginTime);
            // Once no child is progressing, the wave finishes early instead of waiting out
            // Duration.
            foreach (var point in _spawnWavePoints)
            {
                if (point.IsProgressing())
                {
                    isProgress = true;
                    break;
                }
            }

            if (!isProgress)
            {
                break;
            }

            await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }

        if (_spawnWavePoints != null)
        {
            // Children are stopped whether the wave timed out, finished early or was cancelled.
            foreach (var point in _spawnWavePoints)
            {
                point.StopProgress();
            }
        }

        // isProgressing starts true and is cleared only here, so IsProgressing reads true even
        // before StartProgress is called.
        isProgressing = false;
    }


    /// <summary>
    /// A null duration keeps the inspector value of Duration.
    /// </summary>
    public void StartProgress(float? duration = null)
    {
        if (duration != null)
        {
            Duration = duration.Value;
        }

        Timing().Forget();
    }

    public bool IsProgressing()
    {
        return isProgressing;
    }

    /// <summary>
    /// Only sets the flag; the Timing loops see it on their next frame and then stop the children.
    /// </summary>
    public void StopProgress()
    {
        isCancle = true;
    }
}
