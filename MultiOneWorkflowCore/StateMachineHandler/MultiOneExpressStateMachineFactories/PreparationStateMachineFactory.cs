/*
 * Builds the same preparation flow as the basic factory, but for the express storage.
 * PrepareSystem retries into itself, moves to ChooseAction on success, and goes to FailStop on
 * failure. ChooseAction then ends at Stop or FailStop. The single storage instance is handed to
 * each activity, and through it they share data.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class PreparationStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        /// <summary>
        /// The step keys match the basic factory's names; transitions refer to each other only
        /// through these strings.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string CHOOSE_ACTION = "ChooseAction";
        protected const string FAIL_STOP = "FailStop";
        protected const string STOP = "Stop";

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.ShutdownActivityId = STOP;
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHOOSE_ACTION,
                OnFailure = FAIL_STOP,
                OnRetry = PREPARE_SYSTEM
            });
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
            stateMachine.AddTransition(CHOOSE_ACTION,
                new Transition(new ChooseActionActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = FAIL_STOP
                });
            // FailStop is registered but has no outgoing outcomes, and only Stop is named as a
            // final activity.
            stateMachine.AddTransition(FAIL_STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            return stateMachine;
        }

        /// <summary>
        /// Does nothing, so machines from GetStateMachine are used exactly as built.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput) { }
    }
}
