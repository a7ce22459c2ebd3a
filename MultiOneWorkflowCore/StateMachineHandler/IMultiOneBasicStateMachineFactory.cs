using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    /// <summary>
    /// Same contract as the general factory, bound to basic MultiOne storage. Nothing in the shown
    /// code ties it to the general interface, so each implementation must be registered and called
    /// through its own contract.
    /// </summary>
    public interface IMultiOneBasicStateMachineFactory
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
            MultiOneBasicStorage workflowStorage,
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
            MultiOneBasicStorage workflowStorage,
            bool waitForUserInput
        );
    }
}
