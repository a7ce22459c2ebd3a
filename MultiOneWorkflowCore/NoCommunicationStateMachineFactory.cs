/*
 * Minimal factory for runs with no device communication. The graph holds only PREPARE_SYSTEM and
 * STOP, and preparation goes to STOP whether it succeeds or fails. ModifyStateMachine changes no
 * routes; it only sets the culture from SelectedLanguage, falling back to the invariant culture
 * when that is null or empty.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

// ReSharper disable once CheckNamespace
class NoCommunicationStateMachineFactory : IAbstractStateMachineFactory
{
    /// <summary>
    /// These hold the same id strings as the base factory's PREPARE_SYSTEM and STOP, kept as
    /// private copies because this class does not derive from it.
    /// </summary>
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string STOP = "Stop";

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();
        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string>() { STOP };
        stateMachine.ShutdownActivityId = STOP;
        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        stateMachine.CurrentCultureInfo = !string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage) : CultureInfo.InvariantCulture;
    }
}
