/*
 * Builds a one-pass state machine that reads a value from a single device. It prepares the system,
 * waits for a device, opens NFC communication, identifies the device, fetches its properties,
 * reads the AOC value and closes communication. Every activity gets the same MultiOneBasicStorage,
 * so steps pass results to each other through it. Each step's failure jumps to Stop, the only
 * final state, and finalize also leads there on success, so the run ends after one device.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System;
using System.Collections.Generic;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class ReadActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        #region "Steps"

        /// <summary>
        /// State ids: each one keys a transition and is also the string other transitions point to,
        /// so a target must match a key passed to AddTransition.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string READ_AOC_VALUE = "ReadAocValue";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string STOP = "Stop";

        #endregion

        /// <summary>
        /// Cancel is routed to the same Stop step as failure; in this machine only the
        /// wait-for-device step sets a cancel target.
        /// </summary>
        private static string CANCEL = STOP;

        public ActivitiesExecutor.StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new ActivitiesExecutor.StateMachine();

            // PrepareSystem is the start state and the only one with a retry target, which
            // re-enters itself.
            stateMachine.AddTransition(PREPARE_SYSTEM, new ActivitiesExecutor.Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput)) { OnSuccess = WAIT_FOR_DEVICE_TO_READ, OnFailure = STOP, OnRetry = PREPARE_SYSTEM });
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_READ, new ActivitiesExecutor.Transition(new WaitForDeviceToReadActivity(workflowStorage, waitForUserInput)) { OnSuccess = INITIALIZE_COMMUNICATION, OnCancel = CANCEL, OnFailure = STOP });

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new ActivitiesExecutor.Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });
            stateMachine.AddTransition(IDENTIFY_DEVICE, new ActivitiesExecutor.Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.Program)) { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP });
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new ActivitiesExecutor.Transition(new GetDevicePropertiesActivity(workflowStorage, waitForUserInput)) { OnSuccess = READ_AOC_VALUE, OnFailure = STOP });

            stateMachine.AddTransition(READ_AOC_VALUE, new ActivitiesExecutor.Transition(new ReadAocValueActivity(workflowStorage, waitForUserInput)) { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = STOP });
            // Success and failure both lead to Stop, so no path returns to waiting for another
            // device.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new ActivitiesExecutor.Transition(new BasicReadFinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });

            // Stop has no outgoing targets and is set below as both the shutdown and the sole
            // final activity.
            stateMachine.AddTransition(STOP, new ActivitiesExecutor.Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            stateMachine.ShutdownActivityId = STOP;
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            // Fixed value written into the storage each time the machine is built, replacing any
            // earlier value before the first activity runs.
            workflowStorage.ReadAocValue = 0x4321;

            // Seeds the shown step with "PrepareSystem", the name Enum.GetName returns for
            // Step.PrepareSystem and the same string as the start state, and an empty GUI message.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.PrepareSystem), string.Empty);

            return stateMachine;
        }

        /// <summary>
        /// Makes no change to the machine or storage.
        /// </summary>
        public void ModifyStateMachine(ActivitiesExecutor.StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        {

        }
    }
}
