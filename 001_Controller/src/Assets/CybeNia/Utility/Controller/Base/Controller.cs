/*
 * Stores one state per integer level and hands reading and writing to strategy functions given at
 * construction. SetData and RemoveData edit the level table directly. GetState, GetLevel and
 * SetStateUseStrategy pass the controller itself to the matching delegate, which can read the
 * table back through Find and GetDefaultState. Without a delegate, GetState yields the default
 * state, GetLevel yields 0 and SetStateUseStrategy does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public enum ControllerState
{
    Free,
    Open,
    /// <summary>
    /// A member assigned another member shares that member's value, so Close equals Closed and
    /// Enabled equals Open.
    /// </summary>
    Close = Closed,
    Enabled = Open,
    Enable = Open,
    EnableControllerState = Open,
    Normal = Open,
    All = Open,
    Hurting,
    Rushing = Hurting,
    JustStick,
    Default = Open,
    Playing,
    JumpFly,
    Onground,
    Closed,
    Disable = Closed,
    DisableControllerState = Closed,
    Invalid = Closed,
    Fly,
    OnlyY,
    Locked,
    None = Open,
    Other,
    HitStop,
    _3D
}

namespace GARMERO.Utility
{
    public class Controller<T> : IDisposable
    {
        /// <summary>
        /// Keyed by level, so each level holds at most one state, and SetData on an existing level
        /// replaces its state.
        /// </summary>
        private Dictionary<int, T> levelStates;
        private Func<Controller<T>, T> _getStateStrategy;
        private Func<Controller<T>, int> _getLevelStrategy;
        private Action<Controller<T>, T, int> _setStateStrategy;
        private T defaultState;

        public Controller(T defaultState, Action<Controller<T>, T, int> setStateStrategy,
            Func<Controller<T>, T> getStateStrategy, Func<Controller<T>, int> getLevelStrategy)
        {
            levelStates = new Dictionary<int, T>();
            this.defaultState = defaultState;
            _getStateStrategy = getStateStrategy;
            _getLevelStrategy = getLevelStrategy;
            _setStateStrategy = setStateStrategy;
        }

        public T GetDefaultState => defaultState;

        public void SetData(T state, int level)
        {
            levelStates[level] = state;
        }

        public void RemoveData(int level)
        {
            levelStates.Remove(level);
        }

        /// <summary>
        /// Returns the first entry the predicate accepts, in dictionary enumeration order, or null.
        /// A predicate that always returns false visits every entry.
        /// </summary>
        public (int level, T state)? Find(Func<int, T, bool> find)
        {
            foreach (var levelState in levelStates)
            {
                if (find.Invoke(levelState.Key, levelState.Value))
                {
                    return (levelState.Key, levelState.Value);
                }
            }

            return null;
        }

        public void SetStateUseStrategy(T state, int level)
        {
            _setStateStrategy?.Invoke(this, state, level);
        }

        public T GetState()
        {
            if (_getStateStrategy != null)
                return _getStateStrategy.Invoke(this);

            return defaultState;
        }

        public int GetLevel()
        {
            if (_getLevelStrategy != null)
                return _getLevelStrategy.Invoke(this);

            return 0;
        }

        public void Reset()
        {
            // Keys are copied first so the dictionary is not written to while its key collection
            // is being enumerated. Entries stay but hold the default, which the highest-level
            // strategies skip.
            foreach (var key in levelStates.Keys.ToList())
            {
                levelStates[key] = defaultState;
            }
        }

        public void Dispose()
        {
        }
    }
}
