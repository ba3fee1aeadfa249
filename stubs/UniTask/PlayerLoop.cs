// Stand-in for UniTask's player-loop runners (Cysharp.Threading.Tasks): waits polled once a frame from the stand-in FrameLoop, never on the thread pool.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        Initialization = 0,
        LastInitialization = 1,
        EarlyUpdate = 2,
        LastEarlyUpdate = 3,
        FixedUpdate = 4,
        LastFixedUpdate = 5,
        PreUpdate = 6,
        LastPreUpdate = 7,
        Update = 8,
        LastUpdate = 9,
        PreLateUpdate = 10,
        LastPreLateUpdate = 11,
        PostLateUpdate = 12,
        LastPostLateUpdate = 13,
        TimeUpdate = 14,
        LastTimeUpdate = 15
    }

    public enum DelayType
    {
        DeltaTime,
        UnscaledDeltaTime,
        Realtime
    }

    // Timings before Update run after FrameLoop.FixedUpdate, Update timings in FrameLoop.AfterUpdate,
    // late timings in FrameLoop.LateUpdate. A step returns true while it still waits.
    internal static class UniTaskLoop
    {
        private enum Runner
        {
            Fixed,
            Update,
            Late
        }

        private static readonly List<Func<bool>>[] _items =
        {
            new List<Func<bool>>(), new List<Func<bool>>(), new List<Func<bool>>()
        };

        static UniTaskLoop()
        {
            FrameLoop.FixedUpdate += () => Run(Runner.Fixed);
            FrameLoop.AfterUpdate += () => Run(Runner.Update);
            FrameLoop.LateUpdate += () => Run(Runner.Late);
        }

        // True when the timing is served by the AfterUpdate runner, which comes after MonoBehaviour.Update:
        // waits added in the frame itself go on to the next frame there, as Unity's Update-phase runner would do.
        public static bool IsUpdateTiming(PlayerLoopTiming timing) => RunnerOf(timing) == Runner.Update;

        public static void Add(PlayerLoopTiming timing, Func<bool> step)
        {
            _items[(int)RunnerOf(timing)].Add(step);
        }

        private static Runner RunnerOf(PlayerLoopTiming timing)
        {
            switch (timing)
            {
                case PlayerLoopTiming.PreUpdate:
                case PlayerLoopTiming.LastPreUpdate:
                case PlayerLoopTiming.Update:
                case PlayerLoopTiming.LastUpdate:
                    return Runner.Update;
                case PlayerLoopTiming.PreLateUpdate:
                case PlayerLoopTiming.LastPreLateUpdate:
                case PlayerLoopTiming.PostLateUpdate:
                case PlayerLoopTiming.LastPostLateUpdate:
                    return Runner.Late;
                default:
                    return Runner.Fixed;
            }
        }

        private static void Run(Runner runner)
        {
            var current = _items[(int)runner];
            if (current.Count == 0) return;
            var added = new List<Func<bool>>();
            _items[(int)runner] = added;
            var kept = new List<Func<bool>>(current.Count);
            foreach (var step in current)
            {
                bool waiting;
                try
                {
                    waiting = step();
                }
                catch (Exception e)
                {
                    UniTaskScheduler.PublishUnobservedTaskException(e);
                    waiting = false;
                }

                if (waiting) kept.Add(step);
            }

            kept.AddRange(_items[(int)runner]);
            _items[(int)runner] = kept;
        }
    }
}
