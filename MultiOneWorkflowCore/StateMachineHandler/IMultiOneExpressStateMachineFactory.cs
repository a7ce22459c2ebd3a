using ActivitiesExecutor;
using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    /// <summary>
    /// Same contract as the general factory, bound to express MultiOne storage. Nothing in the
    /// shown code ties it to the general or basic interfaces, so a single call site cannot serve
    /// all three without knowing the storage type.
    /// </summary>
    public interface IMultiOneExpressStateMachineFactory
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
            MultiOneExpressStorage workflowStorage,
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
            MultiOneExpressStorage workflowStorage,
            bool waitForUserInput
        );
    }
}
