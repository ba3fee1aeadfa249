// Stand-in for Behavior Designer's decorator tasks: Repeater, Inverter, UntilSuccess, UntilFailure, ReturnSuccess, ReturnFailure.
// A decorator that runs its child again does so on the next tick (one run of a task per tick, as Behavior Designer does).
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract partial class Decorator
    {
        // Runs the child once this tick and hands its status to Decorate; Inactive if the tree was stopped meanwhile.
        internal override TaskStatus Step()
        {
            var child = Child;
            if (child == null) return TaskStatus.Success;
            int run = Owner.RunId;
            var status = child.Execute();
            if (Halted(run)) return TaskStatus.Inactive;
            return Decorate(status);
        }

        internal virtual TaskStatus Decorate(TaskStatus childStatus)
        {
            return childStatus;
        }
    }

    public class Repeater : Decorator
    {
        public SharedInt count = 1;
        public SharedBool repeatForever = false;
        public SharedBool endOnFailure = false;

        private int _executions;

        internal override void Begin()
        {
            _executions = 0;
        }

        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            if (childStatus == TaskStatus.Running) return TaskStatus.Running;
            _executions++;
            if (endOnFailure.Value && childStatus == TaskStatus.Failure) return TaskStatus.Failure;
            if (!repeatForever.Value && _executions >= count.Value) return childStatus;
            return TaskStatus.Running;
        }
    }

    public class Inverter : Decorator
    {
        internal override bool CanReevaluate => Child != null && Child.CanReevaluate;

        internal override TaskStatus Reevaluate()
        {
            return Decorate(Child.Reevaluate());
        }

        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            if (childStatus == TaskStatus.Success) return TaskStatus.Failure;
            if (childStatus == TaskStatus.Failure) return TaskStatus.Success;
            return childStatus;
        }
    }

    public class UntilSuccess : Decorator
    {
        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            return childStatus == TaskStatus.Success ? TaskStatus.Success : TaskStatus.Running;
        }
    }

    public class UntilFailure : Decorator
    {
        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            return childStatus == TaskStatus.Failure ? TaskStatus.Failure : TaskStatus.Running;
        }
    }

    public class ReturnSuccess : Decorator
    {
        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            return childStatus == TaskStatus.Running ? TaskStatus.Running : TaskStatus.Success;
        }
    }

    public class ReturnFailure : Decorator
    {
        internal override TaskStatus Decorate(TaskStatus childStatus)
        {
            return childStatus == TaskStatus.Running ? TaskStatus.Running : TaskStatus.Failure;
        }
    }
}
