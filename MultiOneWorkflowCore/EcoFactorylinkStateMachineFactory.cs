/*
 * Assembles a state machine that drives one device through programming over an NFC link, using
 * string state ids as keys. GetStateMachine registers one activity per id and links each one to
 * the id that runs next on success and on failure. The run order therefore comes from those links,
 * not from the order of the AddTransition calls. Every activity receives the same workflowStorage,
 * which is how results of earlier steps can reach later ones. Failures before the access level is
 * set go straight to Stop, while later failures pass through a logging step first;
 * ModifyStateMachine changes nothing.
 */
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System.Collections.Generic;
using ActivitiesExecutor;
using StateMachineHandler;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

/// <summary>
/// Builds the command-line workflow for wireless programming.
/// </summary>
class EcoFactorylinkStateMachineFactory : IAbstractStateMachineFactory
{
    /// <summary>
    /// Each constant is a state id. It is both the key given to AddTransition and the target named
    /// in OnSuccess or OnFailure, so both uses must hold the same string for a link to resolve.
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
    private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    private const string READ_FEATURE_DATA = "ReadFeatureData";
    private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";
    /// <summary>
    /// Id of the exporter step, which runs after communication is finalized and before label data
    /// is generated.
    /// </summary>
    private const string ECOFACTORYLINK = "ECOFactorylink";
    private const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
    /// <summary>
    /// DATA_LOGGING and DATA_LOGGING_FAIL run the same logging activity under two ids, so the
    /// successful end of a run and the failure path each have their own entry before Stop.
    /// </summary>
    private const string DATA_LOGGING = "DataLogging";
    private const string DATA_LOGGING_FAIL = "DataLoggingFail";

    /// <summary>
    /// On a fully successful run the states follow this order: PrepareSystem, OpenFile,
    /// InitializeCommunication, IdentifyDevice, GetDeviceProperties, LogDeviceProperties,
    /// CheckIfFeaturesMatchFile, ConvertFeatureData, SetAccessLevel, Traceability,
    /// SetFeatureWriteFlags, WriteFeatureData, VerifyFeatureData, ReadFeatureData,
    /// ResetAccessLevel, FinalizeCommunication, ECOFactorylink, GenerateAndExportLabelData,
    /// DataLogging and Stop.
    /// </summary>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();
        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput)) { OnSuccess = OPEN_FILE, OnFailure = STOP });
        stateMachine.AddTransition(OPEN_FILE, new Transition(new OpenFileActivity(workflowStorage, waitForUserInput)) { OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP });
        stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });
        // The device is identified under the CLI_DALI application profile, and this is the only
        // activity that receives ignoreWarnings.
        stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.CLI_DALI)) { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP });
        // These two steps take a fixed second argument, false and then true, instead of
        // waitForUserInput.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, false)) { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP});
        stateMachine.AddTransition(LOG_DEVICE_PROPERTIES, new Transition(new LogDevicePropertiesActivity(workflowStorage, true)) { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP });
        stateMachine.AddTransition(ECOFACTORYLINK, new Transition(new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput)) { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(DATA_LOGGING, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });
        stateMachine.AddTransition(CONVERT_FEATURE_DATA, new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP });
        // Feature write flags are set after traceability and just before the write. From
        // traceability onward, every failure goes through DataLoggingFail rather than straight to
        // Stop.
        stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput)) { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput)) { OnSuccess = SET_FEATURE_WRITE_FLAGS, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(READ_FEATURE_DATA, new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL });
        // The NFC link is finalized before the exporter and label steps, which come last before
        // the final logging.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput)) { OnSuccess = ECOFACTORYLINK, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput)) { OnSuccess = DATA_LOGGING, OnFailure = DATA_LOGGING_FAIL });
        stateMachine.AddTransition(DATA_LOGGING_FAIL, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput)) { OnSuccess = STOP, OnFailure = STOP });
        stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput)) { OnSuccess = TRACEABILITY});
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE, new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput)) { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP });
        // Stop has no successors and is the only final id, so reaching it ends the run.
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
        stateMachine.StartActivityId = PREPARE_SYSTEM;
        stateMachine.FinalActivitiesIds = new List<string> { STOP };
        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // Leaves the given machine as it is.
        return;
    }
}
