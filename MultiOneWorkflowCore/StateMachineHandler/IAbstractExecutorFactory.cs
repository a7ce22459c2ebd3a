using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    /// <summary>
    /// Contract for supplying a runner for stored workflow data, kept apart from the factories that
    /// build state machines.
    /// </summary>
    public interface IAbstractExecutorFactory
    {

        /// <summary>
        /// The optional arguments let callers pass only the storage; startup defaults to false and
        /// executionDone to ExecutionDone.None.
        /// </summary>
        WorkflowExecutor GetExecutor(WorkflowStorage workflowStorage, bool startup = false,
            ExecutionDone executionDone = default(ExecutionDone));

    }

}
