/*
 * Builds the step graph for configuring devices. GetStateMachine registers each step under a
 * string id and wraps an activity in a Transition. Each Transition names the id to go to on
 * success, failure, cancel, skip, retry or batch success. ModifyStateMachine then reshapes that
 * graph for the configuration mode and label needs, and sets the culture. Every activity gets the
 * same WorkflowStorage, so the steps share state through it. ModifyStateMachine edits steps by the
 * ids GetStateMachine adds, so it expects a machine built by GetStateMachine.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using StateMachineHandler;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

// ReSharper disable once CheckNamespace
partial class BaseStateMachineFactory : IAbstractStateMachineFactory
{
    /// <summary>
    /// Step ids, used both as AddTransition keys and as outcome targets. The string value, not the
    /// constant's name, identifies a step: CHECK_IF_DEVICE_MATCHES_FILE is stored as
    /// "CheckIfFeaturesMatchFile". Two constants sharing a value would name the same step.
    /// </summary>
    protected const string PREPARE_SYSTEM = "PrepareSystem";
    protected const string OPEN_FILE = "OpenFile";
    protected const string ENTER_BATCH_SIZE = "EnterBatchSize";
    protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    protected const string WAIT_FOR_DEVICE_PRESENT = "WaitForDevicePresent";
    protected const string IDENTIFY_DEVICE = "IdentifyDevice";
    protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
    protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
    protected const string HANDLE_OWP = "HandleOemWriteProtection";
    protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
    protected const string TRACEABILITY = "Traceability";
    protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
    protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
    protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
    protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";
    protected const string DONE_AND_WAIT_FOR_DEVICE_LEAVE = "DoneAndWaitForDeviceLeave";
    protected const string STOP = "Stop";
    protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";
    protected const string FINISH_BATCH = "FinishBatch";
    protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    protected const string READ_FEATURE_DATA = "ReadFeatureData";
    protected const string ECOFACTORYLINK = "ECOFactorylink";
    protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    protected const string UNIQUE_ID_CHECK = "UniqueIdCheck";
    protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
    protected const string DATA_LOGGING = "DataLogging";
    protected const string DATA_LOGGING_FAIL_ON_CANCEL = "DataLoggingFailOnCancel";
    protected const string DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE = "DataLoggingFailWaitForDeviceLeave";
    protected const string PRINTING = "Printing";
    protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";
    protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
    protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";
    protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";

    /// <summary>
    /// Where a cancel ends up. Many steps set OnCancel to this, either directly or after the
    /// DATA_LOGGING_FAIL_ON_CANCEL step. Here it leads back to file opening. GetStateMachine reads
    /// it while building, so an override changes every cancel route in the built graph at once.
    /// </summary>
    protected virtual string CancelTargetId
    {
        get
        {
            return OPEN_FILE;
        }
    }

    /// <summary>
    /// Builds the full graph, batch steps included, starting at PREPARE_SYSTEM. An outcome a
    /// transition leaves unset has no target here; for example, ENTER_BATCH_SIZE sets no OnFailure.
    /// Only IDENTIFY_DEVICE receives ignoreWarnings.
    /// </summary>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();
        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput)) 
        {
            OnSuccess = OPEN_FILE, 
            OnFailure = STOP
        });
        stateMachine.AddTransition(OPEN_FILE, new Transition(new OpenFileActivity(workflowStorage, waitForUserInput)) 
        { 
            OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE, 
            OnFailure = STOP,
            OnCancel = CancelTargetId
        });
        // OnSkip picks its target from ConfigurationMode at build time: Batch goes to
        // ENTER_BATCH_SIZE, and any other mode goes straight to WAIT_FOR_DEVICE_PRESENT. OnSuccess
        // names ENTER_BATCH_SIZE for every mode here; ModifyStateMachine reroutes it for other
        // modes.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = ENTER_BATCH_SIZE,
            OnFailure = STOP,
            OnCancel = CancelTargetId,
            OnSkip = (workflowStorage.ConfigurationMode == DeviceConfigurationMode.Batch) ? ENTER_BATCH_SIZE : WAIT_FOR_DEVICE_PRESENT,
            OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE
        });
        stateMachine.AddTransition(ENTER_BATCH_SIZE, new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput)) 
        { 
            OnSuccess = WAIT_FOR_DEVICE_PRESENT, 
            OnCancel = CancelTargetId,
            OnRetry = ENTER_BATCH_SIZE
        });
        // Head of the per-device loop. DONE_AND_WAIT_FOR_DEVICE_LEAVE returns here after each
        // device, and several device steps retry from here so that communication is set up again
        // from the start.
        stateMachine.AddTransition(WAIT_FOR_DEVICE_PRESENT, new Transition(new WaitForDeviceActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = INITIALIZE_COMMUNICATION,
            OnCancel = CancelTargetId
        });
        // Retry goes back to waiting for a device rather than re-running this step on its own.
        stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput)) 
        { 
            OnSuccess = IDENTIFY_DEVICE, 
            OnCancel = CancelTargetId, 
            OnFailure = STOP, 
            OnRetry = WAIT_FOR_DEVICE_PRESENT 
        });
        // Cancel here still goes straight to CancelTargetId. From GET_DEVICE_PROPERTIES onward,
        // cancels first pass through a DataLoggingActivity before reaching it.
        stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.OperatorStep))
        {
            OnSuccess = GET_DEVICE_PROPERTIES,
            OnFailure = STOP,
            OnCancel = CancelTargetId,
            OnRetry = WAIT_FOR_DEVICE_PRESENT
        });
        // Properties are read with false in place of waitForUserInput, so this step asks nothing of
        // its own; in the desktop program its error page waits for the operator as every step's does.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, false))
        {
            OnSuccess = UNIQUE_ID_CHECK,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnFailure = STOP
        });
        // UNIQUE_ID_CHECK and the three check steps after it share one shape. Retry restarts at
        // WAIT_FOR_DEVICE_PRESENT, cancel goes through the logging step, and failure stops.
        stateMachine.AddTransition(UNIQUE_ID_CHECK, new Transition(new UniqueIdCheckActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnRetry = WAIT_FOR_DEVICE_PRESENT,
            OnFailure = STOP
        });
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE, new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = CONVERT_FEATURE_DATA,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnRetry = WAIT_FOR_DEVICE_PRESENT,
            OnFailure = STOP
        });
        stateMachine.AddTransition(CONVERT_FEATURE_DATA, new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = HANDLE_OWP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnFailure = STOP,
            OnRetry = WAIT_FOR_DEVICE_PRESENT
        });
        stateMachine.AddTransition(HANDLE_OWP, new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = SET_ACCESS_LEVEL,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnRetry = WAIT_FOR_DEVICE_PRESENT,
            OnFailure = STOP
        });
        // Sets only success and cancel targets, so failure, skip and retry have no route from this
        // step.
        stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = TRACEABILITY,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL
        });
        // From here on OnSkip leads to DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE, which logs and then
        // hands over to the leave-and-wait step. That way a skipped device still reaches the next
        // pass of the loop. Retry repeats this step alone.
        stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = SET_FEATURE_WRITE_FLAGS,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = TRACEABILITY
        });
        stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = WRITE_FEATURE_DATA,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = SET_FEATURE_WRITE_FLAGS
        });
        // Write and verify retry from WAIT_FOR_DEVICE_PRESENT. A retry therefore redoes
        // communication setup, identification and every check before the device is written again.
        stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = VERIFY_FEATURE_DATA,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = WAIT_FOR_DEVICE_PRESENT
        });
        stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = READ_FEATURE_DATA,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = WAIT_FOR_DEVICE_PRESENT
        });
        // Read-back follows verification. Unlike write and verify, its retry repeats only this
        // step.
        stateMachine.AddTransition(READ_FEATURE_DATA, new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = RESET_ACCESS_LEVEL,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = READ_FEATURE_DATA
        });
        // Only OnSuccess is set, so no other outcome of this step has a target.
        stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = FINALIZE_COMMUNICATION
        });
        // Retry reopens communication at INITIALIZE_COMMUNICATION instead of waiting for the
        // device again.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = ECOFACTORYLINK,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = INITIALIZE_COMMUNICATION
        });
        stateMachine.AddTransition(ECOFACTORYLINK, new Transition(new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
            OnRetry = ECOFACTORYLINK,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
        });
        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = GENERATE_LABEL_IMAGE,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = GENERATE_AND_EXPORT_LABEL_DATA
        });
        // The label image is made after the label data is exported. This step sets no OnSkip,
        // unlike its neighbours.
        stateMachine.AddTransition(GENERATE_LABEL_IMAGE, new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnRetry = GENERATE_LABEL_IMAGE
        });
        // A second ValidateDirectPrinterActivity instance, separate from the one after OPEN_FILE.
        // Here a skip ends the device through the logging-and-leave route instead of choosing
        // between batch and device steps.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = PRINTING,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING
        });
        stateMachine.AddTransition(PRINTING, new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = ASSIGN_CONFIG_RESULT,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = PRINTING
        });
        // Only OnSuccess is set; the result is assigned before DATA_LOGGING runs.
        stateMachine.AddTransition(ASSIGN_CONFIG_RESULT, new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = DATA_LOGGING
        });
        // Logging on the normal path. In Batch mode, success goes on to the batch guard;
        // ModifyStateMachine sends other modes straight to DONE_AND_WAIT_FOR_DEVICE_LEAVE.
        stateMachine.AddTransition(DATA_LOGGING, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = BATCH_COMPLETED_GUARD,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = DATA_LOGGING
        });
        // The guard's outcome picks the route: OnBatchSuccess goes to FINISH_BATCH, and OnSuccess
        // goes to the leave-and-wait step and the next device.
        stateMachine.AddTransition(BATCH_COMPLETED_GUARD, new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
            OnBatchSuccess = FINISH_BATCH
        });
        // Success loops back to WAIT_FOR_DEVICE_PRESENT for the next device.
        stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_LEAVE, new Transition(new DoneAndWaitForDeviceLeaveActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = WAIT_FOR_DEVICE_PRESENT,
            OnCancel = CancelTargetId
        });
        // After a batch finishes, the run goes back to OPEN_FILE, so a new file and batch size can
        // be chosen.
        stateMachine.AddTransition(FINISH_BATCH, new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = OPEN_FILE
        });
        // STOP sets no outcome targets; it is both the final step and the shutdown step below.
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));
        // Three DataLoggingActivity instances share one activity type and differ only in routing.
        // This one serves cancels: both success and skip continue to CancelTargetId, and retry
        // repeats the logging.
        stateMachine.AddTransition(DATA_LOGGING_FAIL_ON_CANCEL, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = CancelTargetId,
            OnSkip = CancelTargetId,
            OnRetry = DATA_LOGGING_FAIL_ON_CANCEL
        });
        // This one serves skips. Whether logging succeeds or is skipped, the device is released
        // through DONE_AND_WAIT_FOR_DEVICE_LEAVE and the loop goes on.
        stateMachine.AddTransition(DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
            OnSkip = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
            OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
        });
        stateMachine.StartActivityId = PREPARE_SYSTEM;

        stateMachine.FinalActivitiesIds = new List<string>() { STOP };
        stateMachine.ShutdownActivityId = STOP;
        return stateMachine;
    }

    /// <summary>
    /// Reshapes the built graph using ConfigurationMode, RequiresSpecificLabelData and
    /// SelectedLanguage from workflowStorage. Subclasses override it and call this first.
    /// </summary>
    public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        bool requiresSpecificLabelData = RequiresSpecificLabelData(workflowStorage);

        if (requiresSpecificLabelData)
        {
            // Inserts a step between the printer check and the batch or device step. Its OnSuccess
            // follows the mode, just as the printer check's OnSkip does. That OnSkip is left
            // unchanged, so a skipped check does not pass through this step.
            stateMachine.AddTransition(ADD_SPECIFIC_LABEL_DATA, new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = (workflowStorage.ConfigurationMode == DeviceConfigurationMode.Batch) ? ENTER_BATCH_SIZE : WAIT_FOR_DEVICE_PRESENT,
                OnCancel = CancelTargetId
            });
            stateMachine.ModifyTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE, TransitionType.OnSuccess, ADD_SPECIFIC_LABEL_DATA);
        }
        else if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.Batch)
        {
            // Without the extra step, a non-batch run needs the printer check to go straight to
            // waiting for a device, since ENTER_BATCH_SIZE is removed below. In Batch mode, the
            // built route to ENTER_BATCH_SIZE stays.
            stateMachine.ModifyTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE, TransitionType.OnSuccess, WAIT_FOR_DEVICE_PRESENT);
        }

        // Outside Batch mode the three batch steps are dropped. Every route into them has already
        // been redirected: printer-check success and skip, the added label step, and DATA_LOGGING
        // success.
        if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.Batch)
        {
            stateMachine.ModifyTransition(DATA_LOGGING, TransitionType.OnSuccess, DONE_AND_WAIT_FOR_DEVICE_LEAVE);
            stateMachine.RemoveActivity(ENTER_BATCH_SIZE);
            stateMachine.RemoveActivity(BATCH_COMPLETED_GUARD);
            stateMachine.RemoveActivity(FINISH_BATCH);
        }

        // A null or empty SelectedLanguage gives the invariant culture. Otherwise
        // CreateSpecificCulture turns a neutral name into a specific one, so "de" gives de-DE, and
        // an unknown name throws CultureNotFoundException.
        stateMachine.CurrentCultureInfo = !string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage) : CultureInfo.InvariantCulture;
    }
}
