// Stand-in for Behavior Designer's task model (BehaviorDesigner.Runtime.Tasks): Task with the OnAwake/OnStart/OnUpdate/OnEnd
// lifecycle, Action, Conditional, ParentTask/Composite/Decorator, TaskStatus, AbortType and TaskCategory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }

    public enum AbortType
    {
        None,
        Self,
        LowerPriority,
        Both
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
    }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;

        // Runtime state, not part of the tree asset.
        internal bool IsRunning;
        internal TaskStatus LastStatus;

        public Behavior Owner { get; set; }

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd()
        {
        }

        internal void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
        }

        internal virtual IEnumerable<Task> SubTasks => Array.Empty<Task>();

        // One tick of this task: OnStart when it begins, then its update; OnEnd once it stops running.
        // Returns Inactive without further calls when the owner was stopped or restarted meanwhile.
        internal TaskStatus Execute()
        {
            var owner = Owner;
            int run = owner.RunId;
            if (!IsRunning)
            {
                IsRunning = true;
                Begin();
                OnStart();
                if (owner.RunId != run) return TaskStatus.Inactive;
            }

            var status = Step();
            if (owner.RunId != run) return TaskStatus.Inactive;
            if (status != TaskStatus.Running)
            {
                IsRunning = false;
                LastStatus = status;
                OnEnd();
            }

            return status;
        }

        internal virtual void Begin()
        {
        }

        internal virtual TaskStatus Step()
        {
            return OnUpdate();
        }

        // Stops a running task from outside (tree disabled, restarted or a conditional abort): children first, then OnEnd.
        internal void Abort()
        {
            if (!IsRunning) return;
            foreach (var child in SubTasks)
                child?.Abort();
            IsRunning = false;
            OnEnd();
        }

        // Conditional aborts re-run a finished conditional's OnUpdate to see whether its answer changed.
        internal virtual bool CanReevaluate => false;

        internal virtual TaskStatus Reevaluate()
        {
            return OnUpdate();
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
        internal override bool CanReevaluate => true;
    }

    public abstract class ParentTask : Task
    {
        public List<Task> Children = new List<Task>();

        internal override IEnumerable<Task> SubTasks => Children;

        internal bool Halted(int run)
        {
            return Owner.RunId != run;
        }
    }

    public abstract partial class Decorator : ParentTask
    {
        internal Task Child => Children.Count > 0 ? Children[0] : null;
    }

    public abstract class Composite : ParentTask
    {
        public AbortType AbortType;

        internal int Index;
        internal int StartIndex;
        private bool[] _done;

        internal bool AbortsSelf => AbortType == AbortType.Self || AbortType == AbortType.Both;
        internal bool AbortsLowerPriority => AbortType == AbortType.LowerPriority || AbortType == AbortType.Both;

        // First reevaluable child before `end` whose answer differs from the one it gave when it last ran; -1 if none.
        internal int ChangedConditional(int end)
        {
            for (int i = 0; i < end && i < Children.Count; i++)
            {
                var child = Children[i];
                if (child == null || !child.CanReevaluate || child.IsRunning || child.LastStatus == TaskStatus.Inactive) continue;
                if (child.Reevaluate() != child.LastStatus) return i;
            }

            return -1;
        }

        internal override void Begin()
        {
            Index = Math.Min(StartIndex, Children.Count);
            StartIndex = 0;
            for (int i = Index; i < Children.Count; i++)
                if (Children[i] != null)
                    Children[i].LastStatus = TaskStatus.Inactive;
            _done = new bool[Children.Count];
        }

        // Sequence/Selector: children one after another until one returns `stopOn` (or Running); else the last child's status.
        internal TaskStatus RunInOrder(TaskStatus stopOn, TaskStatus whenEmpty)
        {
            int run = Owner.RunId;
            if (!CheckAborts(run)) return TaskStatus.Inactive;
            var status = whenEmpty;
            while (Index < Children.Count)
            {
                var child = Children[Index];
                if (child == null)
                {
                    Index++;
                    continue;
                }

                status = child.Execute();
                if (Halted(run)) return TaskStatus.Inactive;
                if (status == TaskStatus.Running || status == stopOn) return status;
                Index++;
            }

            return status;
        }

        // Parallel/ParallelSelector: every unfinished child ticks; one returning `stopOn` stops the rest.
        internal TaskStatus RunTogether(TaskStatus stopOn, TaskStatus whenAllDone)
        {
            int run = Owner.RunId;
            bool allDone = true;
            for (int i = 0; i < Children.Count; i++)
            {
                var child = Children[i];
                if (child == null || _done[i]) continue;
                var status = child.Execute();
                if (Halted(run)) return TaskStatus.Inactive;
                if (status == TaskStatus.Running)
                {
                    allDone = false;
                    continue;
                }

                _done[i] = true;
                if (status == stopOn)
                {
                    foreach (var other in Children)
                        other?.Abort();
                    return Halted(run) ? TaskStatus.Inactive : stopOn;
                }
            }

            return allDone ? whenAllDone : TaskStatus.Running;
        }

        // Conditional aborts while a child is running. LowerPriority: an earlier composite child whose conditionals changed
        // takes over again (from the changed conditional). Self: an earlier conditional child of this one that changed
        // restarts this composite from there. False when the tree was stopped meanwhile.
        private bool CheckAborts(int run)
        {
            if (Index >= Children.Count || Children[Index] == null || !Children[Index].IsRunning) return true;
            for (int k = 0; k < Index; k++)
            {
                if (!(Children[k] is Composite watcher) || !watcher.AbortsLowerPriority) continue;
                int changed = watcher.ChangedConditional(watcher.Children.Count);
                if (Halted(run)) return false;
                if (changed < 0) continue;
                Children[Index].Abort();
                if (Halted(run)) return false;
                Index = k;
                watcher.StartIndex = changed;
                return true;
            }

            if (AbortsSelf)
            {
                int changed = ChangedConditional(Index);
                if (Halted(run)) return false;
                if (changed >= 0)
                {
                    Children[Index].Abort();
                    if (Halted(run)) return false;
                    Index = changed;
                }
            }

            return true;
        }
    }
}
