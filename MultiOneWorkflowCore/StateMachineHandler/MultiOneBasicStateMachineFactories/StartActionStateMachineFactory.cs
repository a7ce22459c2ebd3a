/*
 * Builds a state machine that programs devices one after another. After preparing the system it
 * waits for a device, opens NFC communication, identifies the device, sets up the features to
 * write including an AOC feature, handles OWP, raises the access level, records traceability, then
 * sets write flags, writes and verifies the feature data, resets the access level and closes
 * communication. On success the done step loops back to waiting, so PrepareSystem is not revisited
 * after it succeeds. All activities share one MultiOneBasicStorage to pass data. Each failure, and
 * each cancel where one is set, goes to Stop, the only final state.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System;
using System.Collections.Generic;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Security.Activity;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class StartActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        #region "Steps"

        /// <summary>
        /// State ids used both as transition keys and as targets; each target string must match a
        /// key passed to AddTransition.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        protected const string CREATE_AOC_FEATURE = "CreateAocFeature";
        protected const string HANDLE_OWP = "HandleOemWriteProtection";
        protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
        protected const string TRACEABILITY = "Traceability";
        protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
        protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
        protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string DONE_AND_WAIT_FOR_DEVICE_TO_START = "DoneAndWaitForDeviceToStart";
        protected const string STOP = "Stop";
        #endregion

        /// <summary>
        /// Cancel shares the Stop step with failure; every state except PrepareSystem and Stop sets
        /// it.
        /// </summary>
        private static string CANCEL = STOP;

        public ActivitiesExecutor.StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new ActivitiesExecutor.StateMachine();

            // PrepareSystem is the only state with a retry target, which re-enters itself, and it
            // sets no cancel target.
            stateMachine.AddTransition(PREPARE_SYSTEM, new ActivitiesExecutor.Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput)) { OnSuccess = WAIT_FOR_DEVICE_TO_START, OnFailure = STOP, OnRetry = PREPARE_SYSTEM });
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_START, new ActivitiesExecutor.Transition(new WaitForDeviceToStartActivity(workflowStorage, waitForUserInput)) { OnSuccess = INITIALIZE_COMMUNICATION, OnCancel = CANCEL, OnFailure = STOP });

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new ActivitiesExecutor.Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = IDENTIFY_DEVICE, OnCancel = CANCEL, OnFailure = STOP });
            // ignoreWarnings reaches only the identify activity, together with the Program
            // application profile.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new ActivitiesExecutor.Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.Program)) { OnSuccess = INITIALIZE_FEATURES_TO_WRITE, OnCancel = CANCEL, OnFailure = STOP });

            stateMachine.AddTransition(INITIALIZE_FEATURES_TO_WRITE, new ActivitiesExecutor.Transition(new InitializeFeaturesToWriteActivity(workflowStorage, waitForUserInput)) { OnSuccess = CREATE_AOC_FEATURE, OnCancel = CANCEL, OnFailure = STOP });
            stateMachine.AddTransition(CREATE_AOC_FEATURE, new ActivitiesExecutor.Transition(new CreateAocFeatureActivity(workflowStorage, waitForUserInput)) { OnSuccess = HANDLE_OWP, OnCancel = CANCEL, OnFailure = STOP });

            stateMachine.AddTransition(HANDLE_OWP, new ActivitiesExecutor.Transition(new HandleOwpSimplifiedWorkflowActivity(workflowStorage, waitForUserInput)) { OnSuccess = SET_ACCESS_LEVEL, OnCancel = CANCEL, OnFailure = STOP });
            // The access level raised here is lowered again at ResetAccessLevel; a failure or
            // cancel in between goes straight to Stop, so the reset runs only on the success path.
            stateMachine.AddTransition(SET_ACCESS_LEVEL, new ActivitiesExecutor.Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = TRACEABILITY, OnCancel = CANCEL, OnFailure = STOP });

            stateMachine.AddTransition(TRACEABILITY, new ActivitiesExecutor.Transition(new TraceabilityActivity(workflowStorage, waitForUserInput)) { OnSuccess = SET_FEATURE_WRITE_FLAGS, OnCancel = CANCEL, OnFailure = STOP });
            // Write flags are set before the write so WriteFeatureData runs on features already
            // marked for writing.
            stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new ActivitiesExecutor.Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput)) { OnSuccess = WRITE_FEATURE_DATA, OnFailure = STOP, OnCancel = CANCEL });
            stateMachine.AddTransition(WRITE_FEATURE_DATA, new ActivitiesExecutor.Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = VERIFY_FEATURE_DATA, OnCancel = CANCEL, OnFailure = STOP });
            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new ActivitiesExecutor.Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = RESET_ACCESS_LEVEL, OnCancel = CANCEL, OnFailure = STOP });
            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new ActivitiesExecutor.Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = FINALIZE_COMMUNICATION, OnCancel = CANCEL, OnFailure = STOP });
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new ActivitiesExecutor.Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START, OnCancel = CANCEL, OnFailure = STOP });
            // Success returns to WaitForDeviceToStart rather than Stop, so the machine keeps
            // handling devices until a cancel or failure reaches Stop.
            stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_TO_START, new ActivitiesExecutor.Transition(new DoneAndWaitForDeviceToStartActivity(workflowStorage, waitForUserInput)) { OnSuccess = WAIT_FOR_DEVICE_TO_START, OnCancel = CANCEL, OnFailure = STOP });

            // Stop has no outgoing targets and is set below as both the shutdown and the sole
            // final activity.
            stateMachine.AddTransition(STOP, new ActivitiesExecutor.Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            stateMachine.ShutdownActivityId = STOP;
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            // Seeds the shown step with "PrepareSystem", the name Enum.GetName returns for
            // Step.PrepareSystem and the start state's id, plus an empty GUI message; unlike the
            // read factory, no AOC value is preset.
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
