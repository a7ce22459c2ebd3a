/*
 * Builds the scheduler run: prepare the system, open communication, run traceability, load the
 * schedule file, check it, execute it, then close communication and stop. Each step before
 * FinalizeCommunication sends failure to Stop, the single final id. ModifyStateMachine is a second
 * pass over the machine returned by GetStateMachine: when the storage asks for DaliFactoryNew, it
 * inserts that step between ExecuteSchedule and FinalizeCommunication. That pass must therefore
 * run after GetStateMachine has added ExecuteSchedule.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using Scheduler.Activity;
using StateMachineHandler;
using Traceability.Activity;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

class SchedulerStateMachineFactory : IAbstractStateMachineFactory
{
    #region Private Constants

    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string TRACEABILITY = "Traceability";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string STOP = "Stop";
    private const string EXECUTE_SCHEDULE = "ExecuteSchedule";
    /// <summary>
    /// DaliFactoryNew is not part of the base machine; only ModifyStateMachine adds it.
    /// </summary>
    private const string DALI_FACTORY_NEW = "DaliFactoryNew";
    private const string LOAD_SCHEDULE = "LoadSchedule";
    private const string CHECK_SCHEDULE = "CheckSchedule";

    #endregion

    #region Public methods

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        // PrepareSystem 
        stateMachine.AddTransition(PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnFailure = STOP
            });
        // The start id points at PrepareSystem right after its transition is added; the later
        // steps are reached only through the success links.
        stateMachine.StartActivityId = PREPARE_SYSTEM;

        // InitializeCommunication
        stateMachine.AddTransition(INITIALIZE_COMMUNICATION,
            new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnFailure = STOP
            });

        // Traceability
        stateMachine.AddTransition(TRACEABILITY,
            new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = LOAD_SCHEDULE,
                OnFailure = STOP
            });

        // LoadSchedule
        stateMachine.AddTransition(LOAD_SCHEDULE,
            new Transition(new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHECK_SCHEDULE,
                OnFailure = STOP
            });

        //CheckSchedule
        stateMachine.AddTransition(CHECK_SCHEDULE,
            new Transition(new CheckSchedulerActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = EXECUTE_SCHEDULE,
                OnFailure = STOP,

            });

        //ExecuteSchedule
        stateMachine.AddTransition(EXECUTE_SCHEDULE,
            new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnFailure = STOP
            });

        // FinalizeCommunication
        stateMachine.AddTransition(FINALIZE_COMMUNICATION,
            new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP
            });

        // Stop
        stateMachine.AddTransition(STOP,
            new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        // Stop is the only final id; with DaliFactoryNew inserted, the run still ends there
        // through FinalizeCommunication.
        stateMachine.FinalActivitiesIds = new System.Collections.Generic.List<string> { STOP };

        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // With the flag clear, the machine stays as GetStateMachine built it, with ExecuteSchedule
        // going straight to FinalizeCommunication.
        if (workflowStorage.DaliFactoryNew)
        {
            // DaliFactoryNewActivity
            stateMachine.AddTransition(DALI_FACTORY_NEW,
                new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = FINALIZE_COMMUNICATION,
                    OnFailure = STOP
                });
            // Rewires ExecuteSchedule's success link to the new step, while its failure link still
            // points to Stop. Example with the flag set: ExecuteSchedule succeeds, DaliFactoryNew
            // runs, then FinalizeCommunication and Stop follow. A DaliFactoryNew failure skips
            // FinalizeCommunication and goes to Stop.
            stateMachine.ModifyTransition(EXECUTE_SCHEDULE, TransitionType.OnSuccess, DALI_FACTORY_NEW);
        }
    }

    #endregion
}
