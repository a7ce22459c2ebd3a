/*
 * Builds the express start workflow, which loops over devices. After preparation it waits for a
 * device and opens NFC communication, then identifies the device and builds the AOC and 1-10 V
 * minimum dim level features. It then handles OEM write protection, sets the access level, runs
 * traceability, and writes and verifies the feature data. After resetting the access level and
 * finalizing communication, it makes a label image, picks and checks a printer, and prints. The
 * done step then returns to waiting for the next device. Failures go to Stop, and so do cancels in
 * every step after preparation.
 */
using System;
using System.Collections.Generic;
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class StartActionStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        protected const string CREATE_AOC_FEATURE = "CreateAocFeature";
        protected const string CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE = "CreateMinDimLevel1ToTenVFeature";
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
        protected const string GENERATE_LABEL_IMAGE = "GenerateLabelImage";
        protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
        protected const string PRINTING = "Printing";
        protected const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";


        /// <summary>
        /// Same text as STOP, so cancel and failure both end in the single
        /// MultiOneBasicStopActivity.
        /// </summary>
        private static string CancelActivityId => "Stop"; 


        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.ShutdownActivityId = STOP;

            // Written into the shared storage at build time: the aw(6) value is cast to Step and
            // its member name becomes the first tuple item, with an empty message.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), (Step)ActivityParameterSource.aw(6)), string.Empty);

            // Preparation is the only step without an OnCancel route; it can retry into itself,
            // succeed, or fail to Stop.
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM
            });
            // This is the start of each device cycle, because the done step at the end routes
            // success back here.
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_START, new Transition(new WaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            // The aw(3) value is cast to ApplicationProfile, and ignoreWarnings reaches only this
            // activity.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, (ApplicationProfile)ActivityParameterSource.aw(3))) // Do identify device
            {
                OnSuccess = INITIALIZE_FEATURES_TO_WRITE,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(INITIALIZE_FEATURES_TO_WRITE, new Transition(new InitializeFeaturesToWriteActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_AOC_FEATURE,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            // The two feature builders run in sequence, AOC first, before write protection and
            // access level are handled.
            stateMachine.AddTransition(CREATE_AOC_FEATURE, new Transition(new CreateAocFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE, new Transition(new CreateMinDimLevel1To10VFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = HANDLE_OWP,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(HANDLE_OWP, new Transition(new HandleOwpSimplifiedWorkflowActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            // The order of AddTransition calls differs from the run order, which comes only from
            // the OnSuccess names. From here the path goes to Traceability, then
            // SetFeatureWriteFlags, WriteFeatureData and VerifyFeatureData.
            stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            // Registered before Traceability, but it runs after it, because Traceability's
            // OnSuccess points here.
            stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = CancelActivityId
            });

            stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VERIFY_FEATURE_DATA,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            // Sits between SetAccessLevel and SetFeatureWriteFlags, so it runs before any feature
            // data is written.
            stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_FEATURE_WRITE_FLAGS,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });

            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });
            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });
            // The label and printing steps come after this, so a print failure happens once the
            // device communication has already finished.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_LABEL_IMAGE,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });
            // The express label activity has to finish before a printer is chosen.
            stateMachine.AddTransition(GENERATE_LABEL_IMAGE,
                new Transition(new ExpressGenerateLabelImageActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = SELECT_DEFAULT_PRINTER,
                    OnCancel = CancelActivityId,
                    OnFailure = STOP
                });
            stateMachine.AddTransition(SELECT_DEFAULT_PRINTER,
                new Transition(new SelectDefaultPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                    OnCancel = CancelActivityId,
                    OnFailure = STOP
                });
            // A retry goes back to SelectDefaultPrinter rather than repeating validation, so a new
            // printer is picked before the check runs again.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = PRINTING,
                    OnCancel = CancelActivityId,
                    OnRetry = SELECT_DEFAULT_PRINTER,
                    OnFailure = STOP
                });
            stateMachine.AddTransition(PRINTING, new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });
            // On success it goes back to WaitForDeviceToStart, so the machine keeps handling
            // devices until a cancel or failure reaches Stop.
            stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_TO_START, new Transition(new DoneAndWaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnCancel = CancelActivityId,
                OnFailure = STOP
            });
            // Stop has no outgoing outcomes and is both the shutdown activity and the only final
            // activity.
            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            stateMachine.FinalActivitiesIds = new List<string> { STOP };

            return stateMachine;
        }

        /// <summary>
        /// Empty body; the machine from GetStateMachine is left as built.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
