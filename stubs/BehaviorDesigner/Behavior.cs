// Stand-in for Behavior Designer's Behavior/BehaviorTree components and ExternalBehavior asset (BehaviorDesigner.Runtime):
// the component owns one instance of its external tree (tasks and variables cloned from the asset) that BehaviorManager
// ticks each frame while the component is active and enabled.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public delegate void BehaviorHandler(Behavior behavior);

    // A tree asset: the root task (composites hold their children in Children) and the tree's named variables.
    public class ExternalBehavior : ScriptableObject
    {
        public Task RootTask;
        public List<SharedVariable> Variables = new List<SharedVariable>();
    }

    public abstract class Behavior : MonoBehaviour
    {
        [SerializeField] private ExternalBehavior externalBehavior;
        [SerializeField] private bool startWhenEnabled = true;
        [SerializeField] private bool restartWhenComplete;

        private TreeInstance _tree;
        private bool _awoken;

        // Bumped whenever the running tree is stopped or restarted, so a tick in progress stops calling tasks.
        internal int RunId;

        public event BehaviorHandler OnBehaviorEnd;

        public ExternalBehavior ExternalBehavior
        {
            get => externalBehavior;
            set
            {
                BehaviorManager.instance.DisableBehavior(this);
                externalBehavior = value;
                _tree = null;
                _awoken = false;
            }
        }

        public bool StartWhenEnabled
        {
            get => startWhenEnabled;
            set => startWhenEnabled = value;
        }

        public bool RestartWhenComplete
        {
            get => restartWhenComplete;
            set => restartWhenComplete = value;
        }

        public TaskStatus ExecutionStatus { get; internal set; }

        public void EnableBehavior()
        {
            BehaviorManager.instance.EnableBehavior(this);
        }

        public void DisableBehavior()
        {
            BehaviorManager.instance.DisableBehavior(this);
        }

        public SharedVariable GetVariable(string name)
        {
            var tree = Tree();
            return tree != null && tree.Variables.TryGetValue(name, out var variable) ? variable : null;
        }

        public void SetVariableValue(string name, object value)
        {
            var variable = GetVariable(name);
            if (variable != null) variable.SetValue(value);
            else Debug.LogWarning($"[BehaviorDesigner] {name}: no variable '{name}' in {externalBehavior}");
        }

        private TreeInstance Tree()
        {
            if (_tree == null && externalBehavior != null && externalBehavior.RootTask != null)
                _tree = TreeInstance.Create(externalBehavior, this);
            return _tree;
        }

        // Called by BehaviorManager when the behaviour starts: builds the tree instance and wakes its tasks once.
        internal bool Prepare()
        {
            var tree = Tree();
            if (tree == null) return false;
            if (!_awoken)
            {
                _awoken = true;
                foreach (var task in tree.Tasks)
                    task.OnAwake();
            }

            RunId++;
            ExecutionStatus = TaskStatus.Running;
            return true;
        }

        // One frame of the tree; returns false once the tree has completed (and is not restarting).
        internal bool Tick()
        {
            int run = RunId;
            var status = _tree.Root.Execute();
            if (RunId != run || status == TaskStatus.Running) return true;
            if (restartWhenComplete)
            {
                RunId++;
                return true;
            }

            ExecutionStatus = status;
            return false;
        }

        // Stops every running task (OnEnd, deepest first).
        internal void Stop(TaskStatus status)
        {
            RunId++;
            _tree?.Root.Abort();
            ExecutionStatus = status;
        }

        internal void Restart()
        {
            RunId++;
            _tree?.Root.Abort();
        }

        internal void RaiseEnd()
        {
            OnBehaviorEnd?.Invoke(this);
        }

        private void Start()
        {
            if (startWhenEnabled && externalBehavior != null) EnableBehavior();
        }

        private void OnDestroy()
        {
            BehaviorManager.instance.DisableBehavior(this);
        }
    }

    public class BehaviorTree : Behavior
    {
    }
}
