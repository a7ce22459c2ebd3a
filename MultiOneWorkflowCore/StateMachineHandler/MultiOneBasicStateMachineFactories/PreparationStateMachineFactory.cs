/*
 * Builds the preparation workflow for the basic storage as a three-step state machine.
 * PrepareSystem runs first and reruns itself on retry; on success it hands over to ChooseAction,
 * and ChooseAction ends at Stop on success. A failure in either step goes to FailStop. Every
 * activity gets the same storage object and waitForUserInput flag, so the steps share their data
 * through that storage.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class PreparationStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        /// <summary>
        /// These IDs link the steps by name: each OnSuccess, OnRetry or OnFailure value below is
        /// also a key passed to AddTransition.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string CHOOSE_ACTION = "ChooseAction";
        protected const string FAIL_STOP = "FailStop";
        protected const string STOP = "Stop";

        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.ShutdownActivityId = STOP;
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHOOSE_ACTION,
                OnRetry = PREPARE_SYSTEM,
                OnFailure = FAIL_STOP
            });
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
            stateMachine.AddTransition(CHOOSE_ACTION,
                new Transition(new ChooseActionActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = FAIL_STOP
                });
            // FailStop has no outgoing outcomes and is not listed in FinalActivitiesIds, which
            // holds only Stop.
            stateMachine.AddTransition(FAIL_STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            return stateMachine;
        }

        /// <summary>
        /// Empty body, so the given machine is returned to the caller unchanged.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput) { }
    }
}
