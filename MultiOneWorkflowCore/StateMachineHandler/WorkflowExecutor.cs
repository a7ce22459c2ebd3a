using ActivitiesExecutor;

namespace StateMachineHandler
{
    /// <summary>
    /// default WorkflowExecutor for all state machines.
    /// Implements abstract method SetExecutionDoneReason()
    /// </summary>
    public class WorkflowExecutor : Executor
    {
        /// <summary>
        /// Leaves the done reason unset, so a plain runner reports no particular stopping point;
        /// subclasses pick one.
        /// </summary>
        public WorkflowExecutor(StateMachine stateMachine)
            : base(stateMachine)
        {
        }

        protected override void SetExecutionDoneReason()
        {
            // noop, do nothing
        }
    }
}
