/*
 * Builds a non-interactive workflow executor: a CliStateMachineFactory creates the state machine
 * from the storage with waiting for user input turned off and with warnings ignored when the
 * storage's configuration says so, then adjusts it with the same settings; the storage's profile
 * is reset to DEFAULT before the machine is wrapped in a WorkflowExecutor.
 */
using StateMachineHandler;
using StateMachineHandler.WorkflowCliStateMachineFactories;

namespace MultiOneWorkflow.Factories
{
    public class CliExecutorFactory : IAbstractExecutorFactory
    {
        private const bool WAIT_FOR_USER_INPUT = false;

        public WorkflowExecutor GetExecutor(WorkflowActivities.Storage.WorkflowStorage workflowStorage, bool startup = false, ActivitiesExecutor.ExecutionDone executionDone = ActivitiesExecutor.ExecutionDone.None)
        {
            var stateMachineFactory = new CliStateMachineFactory(workflowStorage);
            ActivitiesExecutor.StateMachine stateMachine = stateMachineFactory.GetStateMachine(
                workflowStorage,
                WAIT_FOR_USER_INPUT,
                workflowStorage.WorkflowConfiguration.IgnoreWarnings);

            stateMachineFactory.ModifyStateMachine(stateMachine, workflowStorage, WAIT_FOR_USER_INPUT);
            workflowStorage.ApplicationProfile = WorkflowActivities.Storage.WorkflowProfile.DEFAULT;

            return new WorkflowExecutor(stateMachine);
        }
    }
}
