/*
 * Assembles the state machine for a command-line run that programs a DALI device. Each string
 * state id names the activity to run next on success and on failure. All activities share one
 * workflowStorage, through which results of earlier steps can reach later ones. Steps up to
 * feature conversion fail straight to Stop, while from traceability onward failures go through
 * DataLoggingFail, which logs and then stops. A successful run ends with label export, logging and
 * view-model serialization before Stop, and ModifyStateMachine adds nothing.
 */
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System.Collections.Generic;
using ActivitiesExecutor;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    /// <summary>
    /// This flow uses InitializeCommunicationActivity and FinalizeCommunicationActivity rather than
    /// the NFC variants. It also compares against an identical device after logging properties and
    /// writes without a separate write-flags step. It then resets the short address and applies
    /// DALI factory-new before dropping the access level.
    /// </summary>
    public class DaliCliStateMachineFactory : IAbstractStateMachineFactory
    {
        /// <summary>
        /// Each constant is a state id used both as an AddTransition key and as an OnSuccess or
        /// OnFailure target, so a link resolves by matching string values, not constant names.
        /// </summary>
        private const string PREPARE_SYSTEM = "PrepareSystem";
        private const string OPEN_FILE = "OpenFile";
        private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        private const string IDENTIFY_DEVICE = "IdentifyDevice";
        private const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
        private const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
        private const string SET_ACCESS_LEVEL = "SetAccessLevel";
        private const string TRACEABILITY = "Traceability";
        private const string WRITE_FEATURE_DATA = "WriteFeatureData";
        private const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        private const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        private const string STOP = "Stop";
        private const string RESET_SHORTADDRESS = "ResetShortAddress";
        private const string DALI_FACTORY_NEW = "DaliFactoryNew";
        private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
        private const string READ_FEATURE_DATA = "ReadFeatureData";
        private const string CTC_SERIALIZE_VIEWMODELS_ACTIVITY = "CityTouchClientSerializeViewModelData";
        private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";
        /// <summary>
        /// DATA_LOGGING ends a successful run and continues to serialization. DATA_LOGGING_FAIL
        /// runs the same logging activity on the failure path and goes directly to Stop.
        /// </summary>
        private const string DATA_LOGGING = "DataLogging";
        private const string DATA_LOGGING_FAIL = "DataLoggingFail";
        private const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";

        /// <summary>
        /// The calls are registered in success order, so reading them top to bottom traces a
        /// complete run from PrepareSystem to Stop; DataLoggingFail is the only step left out of
        /// that path.
        /// </summary>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput)) { OnSuccess = OPEN_FILE, OnFailure = STOP });
            stateMachine.AddTransition(OPEN_FILE, new Transition(new OpenFileActivity(workflowStorage, waitForUserInput)) { OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP });
            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });
            // This identification step is the only one that uses ignoreWarnings, and it runs under
            // the CLI_DALI profile.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.CLI_DALI)) { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP });
            // Property reading and logging take a fixed false and true as their second argument in
            // place of waitForUserInput.
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, false)) { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP});
            stateMachine.AddTransition(LOG_DEVICE_PROPERTIES, new Transition(new LogDevicePropertiesActivity(workflowStorage, true)) { OnSuccess = IDENTICAL_DEVICE_COMPARISON, OnFailure = STOP });
            // The comparison against an identical device sits between property logging and the
            // file match check. A failure here stops the run without logging.
            stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON, new Transition(new IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput)) { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP });
            stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE, new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput)) { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP });
            stateMachine.AddTransition(CONVERT_FEATURE_DATA, new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP });
            stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = TRACEABILITY});
            // From traceability onward, every failure is routed to DataLoggingFail, so failures
            // from this point are logged before Stop.
            stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput)) { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL});
            stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(READ_FEATURE_DATA, new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = RESET_SHORTADDRESS, OnFailure = DATA_LOGGING_FAIL });
            // After the written data is read back, the short address is reset and the DALI
            // factory-new step runs, both before the access level is reset.
            stateMachine.AddTransition(RESET_SHORTADDRESS, new Transition(new ResetShortAddressActivity(workflowStorage, waitForUserInput)) { OnSuccess = DALI_FACTORY_NEW, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(DALI_FACTORY_NEW, new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput)) { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL });
            stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = DATA_LOGGING, OnFailure = DATA_LOGGING_FAIL });
            // A failed logging step skips serialization and goes to Stop, while serialization ends
            // at Stop either way.
            stateMachine.AddTransition(DATA_LOGGING, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput)) { OnSuccess = CTC_SERIALIZE_VIEWMODELS_ACTIVITY, OnFailure = STOP });
            stateMachine.AddTransition(CTC_SERIALIZE_VIEWMODELS_ACTIVITY, new Transition(new CityTouchClientSerializeViewmodelsActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });
            stateMachine.AddTransition(DATA_LOGGING_FAIL, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            return stateMachine;
        }

        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            // Returns without changing the machine.
            return;
        }
    }
}
