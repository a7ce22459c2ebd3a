/*
 * In this variant, every cancel ends the run at STOP instead of going back to file opening. In
 * Configure mode the run also skips file opening and stops once a single device has been handled.
 */
using ActivitiesExecutor;
using WorkflowActivities.Storage;

// ReSharper disable once CheckNamespace
class ModeAwareStateMachineFactory : BaseStateMachineFactory
{
    protected override string CancelTargetId
    {
        get
        {
            return STOP;
        }
    }

    public override void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // The base edits run first, so in Configure mode the batch steps are already gone before
        // the routes below change.
        base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        if (workflowStorage.ConfigurationMode == DeviceConfigurationMode.Configure)
        {
            stateMachine.ModifyTransition(DONE_AND_WAIT_FOR_DEVICE_LEAVE, TransitionType.OnSuccess, STOP);
            stateMachine.ModifyTransition(PREPARE_SYSTEM, TransitionType.OnSuccess, VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE);
            stateMachine.RemoveActivity(OPEN_FILE);
        }
    }
}
