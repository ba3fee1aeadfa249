// Stand-in for Behavior Designer's composite tasks: Sequence, Selector (both with conditional aborts), Parallel, ParallelSelector.
namespace BehaviorDesigner.Runtime.Tasks
{
    public class Sequence : Composite
    {
        internal override TaskStatus Step()
        {
            return RunInOrder(TaskStatus.Failure, TaskStatus.Success);
        }
    }

    public class Selector : Composite
    {
        internal override TaskStatus Step()
        {
            return RunInOrder(TaskStatus.Success, TaskStatus.Failure);
        }
    }

    public class Parallel : Composite
    {
        internal override TaskStatus Step()
        {
            return RunTogether(TaskStatus.Failure, TaskStatus.Success);
        }
    }

    public class ParallelSelector : Composite
    {
        internal override TaskStatus Step()
        {
            return RunTogether(TaskStatus.Success, TaskStatus.Failure);
        }
    }
}
