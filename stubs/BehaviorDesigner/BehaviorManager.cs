// Stand-in for Behavior Designer's BehaviorManager: the enabled behaviours, ticked once per frame on FrameLoop.Update.
// A behaviour whose component is disabled stays enabled here but is not ticked (paused) until the component is enabled.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Unlike Behavior Designer's BehaviorManager, which is a MonoBehaviour on its own GameObject,
    /// this stub is a plain object made on first use of instance and hooked to FrameLoop.Update,
    /// with no update interval setting: every frame ticks each enabled behaviour.
    /// </summary>
    public class BehaviorManager
    {
        private static BehaviorManager _instance;
        private readonly List<Behavior> _behaviors = new List<Behavior>();

        private BehaviorManager()
        {
            FrameLoop.Update += Tick;
        }

        public static BehaviorManager instance => _instance ??= new BehaviorManager();

        public void EnableBehavior(Behavior behavior)
        {
            if (behavior == null || _behaviors.Contains(behavior)) return;
            if (!behavior.Prepare())
            {
                Debug.LogWarning($"[BehaviorDesigner] {behavior.name}: no tree to run ({behavior.ExternalBehavior})");
                return;
            }

            _behaviors.Add(behavior);
        }

        public void DisableBehavior(Behavior behavior)
        {
            if (ReferenceEquals(behavior, null) || !_behaviors.Remove(behavior)) return;
            behavior.Stop(TaskStatus.Inactive);
            behavior.RaiseEnd();
        }

        public void RestartBehavior(Behavior behavior)
        {
            if (!ReferenceEquals(behavior, null) && _behaviors.Contains(behavior)) behavior.Restart();
        }

        public bool IsBehaviorEnabled(Behavior behavior)
        {
            return !ReferenceEquals(behavior, null) && _behaviors.Contains(behavior);
        }

        private void Tick()
        {
            foreach (var behavior in _behaviors.ToArray())
            {
                if (!_behaviors.Contains(behavior)) continue;
                if (behavior == null)
                {
                    _behaviors.Remove(behavior);
                    continue;
                }

                if (!behavior.isActiveAndEnabled) continue;
                bool running;
                try
                {
                    running = behavior.Tick();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    continue;
                }

                if (!running && _behaviors.Remove(behavior)) behavior.RaiseEnd();
            }
        }
    }
}
