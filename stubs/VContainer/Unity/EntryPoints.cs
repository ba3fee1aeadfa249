// Stand-in for VContainer.Unity entry points: IStartable/ITickable/IFixedTickable/ILateTickable of a scope run from the stand-in FrameLoop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VContainer.Unity
{
    public interface IStartable
    {
        void Start();
    }

    public interface ITickable
    {
        void Tick();
    }

    public interface IFixedTickable
    {
        void FixedTick();
    }

    public interface ILateTickable
    {
        void LateTick();
    }

    // One per built scope that registered entry points. Start runs once at the beginning of the next frame
    // (Unity's Startup phase), before the first tick; ticks follow the frame's FixedUpdate, Update and LateUpdate.
    internal sealed class EntryPointDispatcher : IDisposable
    {
        private static readonly List<EntryPointDispatcher> _active = new List<EntryPointDispatcher>();

        private readonly List<IStartable> _startables;
        private readonly List<ITickable> _tickables;
        private readonly List<IFixedTickable> _fixedTickables;
        private readonly List<ILateTickable> _lateTickables;
        private readonly int _builtFrame;
        private bool _started;
        private bool _disposed;

        static EntryPointDispatcher()
        {
            FrameLoop.Input += () => Each(d => d.RunStart());
            FrameLoop.FixedUpdate += () => Each(d => d.Run(d._fixedTickables, t => t.FixedTick()));
            FrameLoop.Update += () => Each(d => d.Run(d._tickables, t => t.Tick()));
            FrameLoop.LateUpdate += () => Each(d => d.Run(d._lateTickables, t => t.LateTick()));
        }

        private EntryPointDispatcher(ScopedContainer container)
        {
            _startables = container.ResolveLocal<IStartable>();
            _tickables = container.ResolveLocal<ITickable>();
            _fixedTickables = container.ResolveLocal<IFixedTickable>();
            _lateTickables = container.ResolveLocal<ILateTickable>();
            _builtFrame = Time.frameCount;
        }

        public static void Dispatch(ScopedContainer container)
        {
            var dispatcher = new EntryPointDispatcher(container);
            if (dispatcher._startables.Count + dispatcher._tickables.Count + dispatcher._fixedTickables.Count + dispatcher._lateTickables.Count == 0)
                return;
            container.AddDisposable(dispatcher);
            _active.Add(dispatcher);
        }

        private static void Each(Action<EntryPointDispatcher> action)
        {
            foreach (var dispatcher in _active.ToArray())
            {
                if (!dispatcher._disposed) action(dispatcher);
            }
        }

        private void RunStart()
        {
            if (_started || Time.frameCount == _builtFrame) return;
            _started = true;
            foreach (var startable in _startables)
            {
                try
                {
                    startable.Start();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void Run<T>(List<T> entries, Action<T> call)
        {
            if (!_started) return;
            foreach (var entry in entries)
            {
                try
                {
                    call(entry);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _active.Remove(this);
        }
    }
}
