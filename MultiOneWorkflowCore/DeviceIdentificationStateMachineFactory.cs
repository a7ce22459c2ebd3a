/*
 * Builds the state machine for a device-identification run: prepare the system, open
 * communication, identify the device, log its properties, close communication, then Stop. Every
 * step except FinalizeCommunication sends failure to Stop, which has no outgoing links and is the
 * single final id. The string constants are the keys that tie transitions together, so each
 * OnSuccess or OnFailure value must match a key passed to AddTransition.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using Scheduler.Activity;
using StateMachineHandler;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

class DeviceIdentificationStateMachineFactory : IAbstractStateMachineFactory
{
    #region ActivityID

    /// <summary>
    /// Each id is both the key given to AddTransition and the target named in OnSuccess or
    /// OnFailure, so the values must stay distinct to keep the links apart.
    /// </summary>
    private const string STOP = "Stop";
    private const string IDENTIFY = "Identify";
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";

    #endregion ActivityID

    #region IAbstractStateMachineFactory Implementation
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        // Logging sits between Identify and FinalizeCommunication; if it fails the run goes
        // straight to Stop and FinalizeCommunication is skipped.
        stateMachine.AddTransition(LOG_DEVICE_PROPERTIES,
            new Transition(
                new LogDevicePropertiesActivity(workflowStorage, true))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnFailure = STOP
            });

        stateMachine.AddTransition(STOP,
            new Transition(
                new StopActivity(workflowStorage, waitForUserInput)));

        stateMachine.AddTransition(IDENTIFY,
            new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.DevLayerStandAlone))
            {
                OnSuccess = LOG_DEVICE_PROPERTIES,
                OnFailure = STOP,
            });

        // The start id is set once its transition is added; the order of AddTransition calls
        // does not fix the run order, the OnSuccess and OnFailure links do.
        stateMachine.AddTransition(PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnFailure = STOP,
            });
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.AddTransition(INITIALIZE_COMMUNICATION,
            new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY,
                OnFailure = STOP,
            });
        // Stop is the only final id and is where every failure link in this machine lands.
        stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };

        // Only a success link is set on this step, unlike the earlier steps, which also route
        // failure to Stop.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = STOP
        });

        return stateMachine;
    }

    /// <summary>
    /// Identification has no storage-dependent variant, so nothing is added or rerouted after
    /// GetStateMachine builds the machine.
    /// </summary>
    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
    }
    #endregion IAbstractStateMachineFactory Implementation
}
