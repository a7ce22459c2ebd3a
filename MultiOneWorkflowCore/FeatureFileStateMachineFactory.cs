/*
 * Builds the state machine that prepares the system and then asks for a feature file, ending at
 * STOP. A preparation failure goes directly to STOP. A failed or cancelled file selection returns
 * to the selection step, so that step reaches STOP only through a successful open.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using FeaturesHandler.Activity;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;

class FeatureFileStateMachineFactory : IAbstractStateMachineFactory
{
    #region Activity ID-s

    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string SELECT_FEATURE_FILE = "SelectFeatureFile";
    /// <summary>
    /// This id is "STOP" in upper case, while the other factories use "Stop"; the links here all
    /// use the constant, so only this machine's own keys have to agree.
    /// </summary>
    private const string STOP = "STOP";

    #endregion

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        stateMachine.AddTransition(PREPARE_SYSTEM,
            new Transition(
                new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SELECT_FEATURE_FILE,
                OnFailure = STOP
            });
        stateMachine.AddTransition(SELECT_FEATURE_FILE,
            new Transition(
                new OpenFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = SELECT_FEATURE_FILE,
                OnCancel = SELECT_FEATURE_FILE
            });
        stateMachine.AddTransition(STOP,
            new Transition(
                new StopActivity(workflowStorage, waitForUserInput)));

        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string> { STOP };
        // Unlike the other factories, STOP is also named as the shutdown activity here.
        stateMachine.ShutdownActivityId = STOP;
        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
    }
}
