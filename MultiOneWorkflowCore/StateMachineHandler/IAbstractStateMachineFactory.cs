using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    /// <summary>
    /// Contract for building a state machine from general workflow storage or reshaping one that
    /// exists. The two MultiOne contracts have the same shape, each bound to its own storage type.
    /// </summary>
    public interface IAbstractStateMachineFactory
    {
        /// <summary>
        /// Create a <see cref="StateMachine"/> instance,
        /// based on the passed in execution storage.
        /// </summary>
        /// <param name="workflowStorage">
        /// Storage containing all needed data for the executions.
        /// </param>
        /// <param name="waitForUserInput">
        /// Whether to not continue with next state automatically or not after each state is finished.
        /// </param>
        /// <param name="ignoreWarnings">
        /// Warnings exceptions is to be ignored in special cases.
        /// </param>
        /// <returns>
        /// The final <see cref="StateMachine"/> instance for the passed in execution storage.
        /// </returns>
        StateMachine GetStateMachine(
            WorkflowStorage workflowStorage,
            bool waitForUserInput,
            bool ignoreWarnings
        );

        /// <summary>
        /// Modify a <see cref="StateMachine"/> instance,
        /// based on the passed in execution storage.
        /// </summary>
        /// <param name="stateMachine">
        /// State machine to modify.
        /// </param>
        /// <param name="workflowStorage">
        /// Storage containing all needed data for the executions.
        /// </param>
        /// <param name="waitForUserInput">
        /// Whether to not continue with next state automatically or not after each state is finished.
        /// </param>
        void ModifyStateMachine(
            StateMachine stateMachine,
            WorkflowStorage workflowStorage,
            bool waitForUserInput
        );
    }
}
