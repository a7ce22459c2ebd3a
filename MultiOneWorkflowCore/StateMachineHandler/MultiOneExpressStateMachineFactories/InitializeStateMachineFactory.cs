/*
 * Builds a short startup state machine that selects the default printer and then validates the
 * direct printer, with every path ending in Stop.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using System.Collections.Generic;
using Utility;
using WorkflowActivities;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;


namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class InitializeStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        private const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";
        private const string VALIDATE_DIRECT_PRINTER = "ValidateDirectPrinter";
        private const string STOP = "Stop";

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.AddTransition(SELECT_DEFAULT_PRINTER, new Transition(new SelectDefaultPrinterActivity(workflowStorage, waitForUserInput)) { OnSuccess = VALIDATE_DIRECT_PRINTER, OnFailure = STOP});
            // Validation can send control back to printer selection through OnRetry, so the two
            // steps may loop until validation succeeds or fails; both of those outcomes go to
            // Stop.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP, OnRetry = SELECT_DEFAULT_PRINTER });
            // Stop is both the shutdown id and the only final id, and its activity takes a fixed
            // true instead of waitForUserInput.
            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, true)));
            stateMachine.ShutdownActivityId = STOP;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            stateMachine.StartActivityId = SELECT_DEFAULT_PRINTER;
            return stateMachine;
        }

        /// <summary>
        /// Returns without changing the machine.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        {
            return;
        }
    }
}
