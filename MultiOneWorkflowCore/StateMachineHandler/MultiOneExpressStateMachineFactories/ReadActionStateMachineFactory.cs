/*
 * Builds the express read workflow as a straight chain of steps. It prepares the system and waits
 * for a device, then opens NFC communication, identifies the device and gets its properties. Next
 * it works out which features to read, reads the AOC value and then the 1-10 V minimum dim level,
 * and finalizes communication. Every failure jumps directly to Stop, and so does a cancel while
 * waiting. Before any transition is added, the method writes a starting step message and read
 * values into the shared storage, so building the machine already changes that storage.
 */
using ActivitiesExecutor;
using FeaturesHandler.Activity;
using System.Collections.Generic;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Utility;
using DevLayer.Activity;
using System;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class ReadActionStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string DETERMINE_FEATURE_TO_READ = "DetermineFeaturesToRead";
        protected const string READ_AOC_VALUE = "ReadAocValue";
        protected const string READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT = "ReadMinDimLevel1To10V";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string STOP = "Stop";

        /// <summary>
        /// Has the same text as STOP, so a cancel lands on the same stop activity as a failure.
        /// </summary>
        private static string CancelActivityId => "Stop";

        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.ShutdownActivityId = STOP;

            // The value from aw(6) is cast to Step, and that member's name becomes the first tuple
            // item, with an empty second item. Enum.GetName returns null when the value matches no
            // Step member.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), (Step)ActivityParameterSource.aw(6)), string.Empty);
            // The same aw(6) value is stored as ReadAocValue and ReadLightLevel is cleared; these
            // writes happen each time the machine is built, not when it runs.
            workflowStorage.ReadAocValue = ActivityParameterSource.aw(6);
            workflowStorage.ReadLightLevel = null;

            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_READ,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM
            });
            // Only this wait step has an OnCancel route; the later read steps give only success
            // and failure targets.
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_READ, new Transition(new WaitForDeviceToReadActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnFailure = STOP
            });

            // The value from aw(3) is cast to ApplicationProfile. This is the only activity here
            // that also receives ignoreWarnings.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, (ApplicationProfile)ActivityParameterSource.aw(3))) // Do identify device
            {
                OnSuccess = GET_DEVICE_PROPERTIES,
                OnFailure = STOP
            });

            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DETERMINE_FEATURE_TO_READ,
                OnFailure = STOP
            });
            stateMachine.AddTransition(DETERMINE_FEATURE_TO_READ, new Transition(new DetermineFeaturesToReadActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = READ_AOC_VALUE,
                OnFailure = STOP
            });

            // The AOC value is read before the 1-10 V minimum dim level. A failure in either read
            // goes to Stop, which skips FinalizeCommunication.
            stateMachine.AddTransition(READ_AOC_VALUE, new Transition(new ReadAocValueActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT,
                OnFailure = STOP
            });

            stateMachine.AddTransition(READ_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT, new Transition(new ReadMinDimLevel1To10VActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnFailure = STOP
            });

            // Both outcomes lead to Stop, so a failed finalize still ends the run the same way.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new BasicReadFinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = STOP
            });
            // Stop has no outgoing outcomes; it is both the shutdown activity and the only final
            // activity.
            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            return stateMachine;
        }

        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
