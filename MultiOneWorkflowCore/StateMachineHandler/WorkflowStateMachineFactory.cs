/*
 * Builds the state graph that drives a device-configuration workflow: GetStateMachine registers
 * each activity under a string id together with its exits for success, failure, cancel, skip,
 * retry and batch completion, and ModifyStateMachine then rewires or removes states according to
 * the settings held in WorkflowStorage. Both methods share the id constants and the CancelTarget
 * property, and ModifyStateMachine only touches states that GetStateMachine adds, so it needs a
 * machine built by GetStateMachine. The base graph runs from PrepareSystem through file, schedule
 * and batch setup into a per-device loop of identify, write, verify, finalize, label, print and
 * log. That loop ends at Stop, or returns to OpenFile once a batch is finished.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using FeaturesHandler.Activity;
using Scheduler.Activity;
using Security.Activity;
using System.Collections.Generic;
using System.Globalization;
using DevLayer.Activity;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

namespace StateMachineHandler
{
    internal partial class WorkflowStateMachineFactory : IAbstractStateMachineFactory
    {
        // System general activities
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        /// <summary>
        /// OpenFile is the default cancel destination through CancelTarget, and FinishBatch also
        /// returns here, so a finished batch starts again from file selection rather than from
        /// system preparation.
        /// </summary>
        protected const string OPEN_FILE = "OpenFile";
        /// <summary>
        /// This state only stays in the graph when the configuration mode matches the value
        /// ModifyStateMachine compares against; otherwise that method removes it and rewires
        /// CheckSchedule past it.
        /// </summary>
        protected const string ENTER_BATCH_SIZE = "EnterBatchSize";

        // Communication
        protected const string INITIALIZE_FIRST_TIME_COMMUNICATION = "InitializeFirstTimeCommunication";
        /// <summary>
        /// This state is not in the base graph; ModifyStateMachine adds it only for the
        /// reconnect-without-identify setup, where it jumps straight to the file match check.
        /// </summary>
        protected const string INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME = "InitializeCommunicationAfterFirstTime";

        // Check branching
        protected const string WAIT_FOR_CONNECTED_DEVICE = "WaitForConnectedDevice";
        /// <summary>
        /// WaitForConnectedDevice is the re-entry point for skips (through
        /// DataLoggingWaitForDevice) and for retries from the identical-device, match, conversion
        /// and write-protection checks.
        /// </summary>
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        /// <summary>
        /// The retry exit of VerifyFeatureData comes back here, so a failed verification re-runs
        /// conversion, write protection, access level, traceability and writing before verifying
        /// again.
        /// </summary>
        protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
        /// <summary>
        /// The value differs from the constant name; transitions are registered and looked up by
        /// this string, so each value must stay distinct from every other id here.
        /// </summary>
        protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";

        /// <summary>
        /// Reached from CheckIfDeviceMatchesFile in the base graph, and also from
        /// CheckDevicePresent when ModifyStateMachine adds that state.
        /// </summary>
        protected const string HANDLE_OWP = "HandleOemWriteProtection";
        /// <summary>
        /// Paired with ResetAccessLevel in the finalize section, which runs after DaliFactoryNew.
        /// </summary>
        protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
        /// <summary>
        /// TraceabilityActivity gates writing: success leads to WriteFeatureData, while skip sends
        /// the device to logging and the next-device wait without writing.
        /// </summary>
        protected const string TRACEABILITY = "Traceability";


        // Write/Program
        protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
        /// <summary>
        /// Verification is followed by ReadFeatureData, which ModifyStateMachine may redirect into
        /// ExecuteSchedule when a scheduler file is set.
        /// </summary>
        protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";

        // Execute scheduling command
        protected const string EXECUTE_SCHEDULE = "ExecuteSchedule";

        // Finalize
        protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        /// <summary>
        /// Finalize has two rewirable exits: its retry target goes back to first-time communication
        /// here, and ModifyStateMachine may point one of its transitions at the after-first-time
        /// initialization instead.
        /// </summary>
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        /// <summary>
        /// Only added by ModifyStateMachine, when RequiresSpecificLabelData returns true for the
        /// storage.
        /// </summary>
        protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";

        // Done
        protected const string DONE_AND_CONNECT_NEXT_DEVICE = "DoneAndConnectNextDevice";

        // Stop
        protected const string STOP = "Stop";

        // Reset short address
        protected const string RESET_SHORTADDRESS = "ResetShortAddress";

        // FactoryNew
        protected const string DALI_FACTORY_NEW = "DaliFactoryNew";

        // BatchCompleteGuard
        protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";

        // FinishBatch
        protected const string FINISH_BATCH = "FinishBatch";

        // Generate and export label data
        protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";

        //Read Feature Data
        protected const string READ_FEATURE_DATA = "ReadFeatureData";

        // Get device properties
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";

        // Check if the device is present
        protected const string CHECK_DEVICE_PRESENT = "CheckDevicePresent";

        //Data Logging
        protected const string DATA_LOGGING = "DataLogging";
        /// <summary>
        /// Data logging is registered under three ids with the same activity type but different
        /// exits; this one logs and then waits for the next device.
        /// </summary>
        protected const string DATA_LOGGING_WAIT_FOR_DEVICE = "DataLoggingWaitForDevice";
        /// <summary>
        /// This id logs and then continues at CancelTarget, so cancels after device identification
        /// still record data before returning.
        /// </summary>
        protected const string DATA_LOGGING_ON_CANCEL = "DataLoggingCancel";

        // Printing Activity
        protected const string PRINTING = "Printing";

        // identical device comparison
        protected const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";

        // Scheduler Activities
        protected const string LOAD_SCHEDULE = "LoadSchedule";
        /// <summary>
        /// CheckSchedule's forward transition is one of the links ModifyStateMachine redirects,
        /// either to AddSpecificLabelData or straight to WaitForConnectedDevice.
        /// </summary>
        protected const string CHECK_SCHEDULE = "CheckSchedule";

        // Generate label image
        protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";

        // printer checks
        protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
        /// <summary>
        /// The same ValidateDirectPrinterActivity type is registered twice; this early check lets
        /// printer problems surface right after the file is opened, before any device work.
        /// </summary>
        protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";

        // assign configuration result
        protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";

        /// <summary>
        /// Overriding this in a derived factory changes where every cancel exit ends, including the
        /// success and skip exits of DataLoggingCancel. The property is read while the transitions
        /// are built, so an override must return a registered id, e.g. OpenFile.
        /// </summary>
        protected virtual string CancelTarget => OPEN_FILE;

        // This method creates and returns the statemachine to be executed
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            // Every state below is added to this one machine and all activities share the same
            // workflowStorage, which is how data such as the opened file and device properties
            // reach later activities.
            var stateMachine = new StateMachine();

            #region Starting of activity: Are always used
            // Prepare system
            stateMachine.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = OPEN_FILE,
                    OnFailure = STOP,
                });

            // Failure stops the workflow, while cancel goes to CancelTarget, which by default is
            // this same state, so cancelling reopens file selection.
            stateMachine.AddTransition(OPEN_FILE,
                new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                    OnFailure = STOP,
                    OnCancel = CancelTarget,
                });

            // Skip here jumps ahead to DataLoggingWaitForDevice, bypassing schedule loading and
            // batch entry, and retry repeats the printer validation itself.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = LOAD_SCHEDULE,
                    OnFailure = STOP,
                    OnCancel = CancelTarget,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                });

            // Loading and checking the schedule always run in the base graph; whether a schedule
            // is executed per device is decided later in ModifyStateMachine from the scheduler
            // file locations.
            stateMachine.AddTransition(LOAD_SCHEDULE,
                new Transition(new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CHECK_SCHEDULE,
                    OnFailure = STOP,
                    OnCancel = CancelTarget,
                });

            // Success leads to batch size entry in the base graph; ModifyStateMachine replaces
            // this link when label data is needed or when the batch states are removed.
            stateMachine.AddTransition(CHECK_SCHEDULE,
                new Transition(new CheckSchedulerActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ENTER_BATCH_SIZE,
                    OnFailure = STOP,
                    OnCancel = CancelTarget,
                });

            // No failure exit is set here; retry re-enters the same state so the operator can
            // enter the batch size again.
            stateMachine.AddTransition(ENTER_BATCH_SIZE,
                new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
                    OnCancel = CancelTarget,
                    OnRetry = ENTER_BATCH_SIZE
                });
            #endregion


            #region Device Identifying
            // Only success and cancel exits are set, so the workflow waits here until a device is
            // connected or the operator cancels.
            stateMachine.AddTransition(WAIT_FOR_CONNECTED_DEVICE,
                new Transition(new WaitForConnectedDeviceActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = INITIALIZE_FIRST_TIME_COMMUNICATION,
                    OnCancel = CancelTarget
                });

            // After a device finishes, DoneAndConnectNextDevice returns here directly rather than
            // to WaitForConnectedDevice, so the next device is initialized without the explicit
            // waiting step.
            stateMachine.AddTransition(INITIALIZE_FIRST_TIME_COMMUNICATION,
                new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = IDENTIFY_DEVICE,
                    OnCancel = CancelTarget,
                    OnFailure = STOP
                });

            // IdentifyDevice is the only activity that receives ignoreWarnings, so that flag
            // affects only identification; retry repeats identification on the same connection.
            stateMachine.AddTransition(IDENTIFY_DEVICE,
                new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, (ApplicationProfile)ActivityParameterSource.aw(3)))
                {
                    OnSuccess = GET_DEVICE_PROPERTIES,
                    OnFailure = STOP,
                    OnCancel = CancelTarget,
                    OnRetry = IDENTIFY_DEVICE,
                });

            // From this state on, cancel exits go through DataLoggingCancel instead of straight to
            // CancelTarget, so a device that already has properties read is logged before the
            // workflow returns.
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES,
                new Transition(new GetDevicePropertiesActivity(workflowStorage, ActivityParameterSource.aw(6) != 0))
                {
                    // The comparison's retry exit goes back to WaitForConnectedDevice, so the
                    // operator can swap in a different device and start the per-device chain
                    // again.
                    OnSuccess = IDENTICAL_DEVICE_COMPARISON,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnFailure = STOP,
                });

            // If it is another device of the same kind
            stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON,
                new Transition(new IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnFailure = STOP,
                    OnRetry = WAIT_FOR_CONNECTED_DEVICE
                });

            // CheckIfDeviceMatchesFile is also the target of the after-first-time initialization
            // that ModifyStateMachine can add, which skips identification and property reading for
            // subsequent devices.
            stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
                new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CONVERT_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnRetry = WAIT_FOR_CONNECTED_DEVICE
                });

            // Conversion happens after the match check so that the file data is converted for a
            // device already accepted as matching.
            stateMachine.AddTransition(CONVERT_FEATURE_DATA,
                new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = HANDLE_OWP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnFailure = STOP,
                    OnRetry = WAIT_FOR_CONNECTED_DEVICE
                });

            // Handling write protection comes before setting the access level and writing, and
            // retry restarts from device connection rather than repeating this step.
            stateMachine.AddTransition(HANDLE_OWP,
                new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = SET_ACCESS_LEVEL,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnFailure = STOP,
                    OnRetry = WAIT_FOR_CONNECTED_DEVICE
                });

            // Only success and cancel exits are set, so this step moves on to traceability or
            // cancels with logging.
            stateMachine.AddTransition(SET_ACCESS_LEVEL,
                new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = TRACEABILITY,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                });

            // Retry repeats the traceability step itself, while skip abandons this device by
            // logging and waiting for the next one.
            stateMachine.AddTransition(TRACEABILITY,
                new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WRITE_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = TRACEABILITY,
                });
            #endregion

            #region Writing and verification
            // WriteFeatureData shares the same exit pattern as the following steps: stop on
            // failure, log on cancel or skip, retry in place.
            stateMachine.AddTransition(WRITE_FEATURE_DATA,
                new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VERIFY_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = WRITE_FEATURE_DATA,
                });

            // Retry goes back to ConvertFeatureData instead of rewriting directly, so a failed
            // verification redoes the whole conversion-to-write chain.
            stateMachine.AddTransition(VERIFY_FEATURE_DATA,
                new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = READ_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = CONVERT_FEATURE_DATA,
                });

            // ModifyStateMachine may point one of this state's transitions at ExecuteSchedule,
            // which itself continues to ResetShortAddress, inserting schedule execution between
            // reading and finalizing.
            stateMachine.AddTransition(READ_FEATURE_DATA,
                new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = RESET_SHORTADDRESS,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = READ_FEATURE_DATA,
                });
            #endregion


            #region Finalize
            // Finalization starts here in both the base and the scheduler variants of the graph.
            stateMachine.AddTransition(RESET_SHORTADDRESS,
                new Transition(new ResetShortAddressActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = DALI_FACTORY_NEW,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = RESET_SHORTADDRESS,
                });

            // Only success and failure exits are set, so this step can neither be cancelled nor
            // skipped from the graph.
            stateMachine.AddTransition(DALI_FACTORY_NEW,
                new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = RESET_ACCESS_LEVEL,
                    OnFailure = STOP,
                });

            // Only a success exit is set; the access level reset always leads into
            // FinalizeCommunication.
            stateMachine.AddTransition(RESET_ACCESS_LEVEL,
                new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = FINALIZE_COMMUNICATION,
                });

            // Retry re-enters first-time communication. When reconnect without identify is
            // configured, ModifyStateMachine points one of these transitions at the
            // after-first-time initialization, and the data-logging block can point it back.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION,
                new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = INITIALIZE_FIRST_TIME_COMMUNICATION,
                });

            // Label data is generated after communication is finalized, so the steps from here
            // through printing run without needing the device link.
            stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA,
                new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = GENERATE_LABEL_IMAGE,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = GENERATE_AND_EXPORT_LABEL_DATA,
                });
            #endregion


            #region Printing
            // The label image is produced from the exported data before the printer is checked a
            // second time.
            stateMachine.AddTransition(GENERATE_LABEL_IMAGE,
                new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnRetry = GENERATE_LABEL_IMAGE,
                });

            // This is the second ValidateDirectPrinterActivity instance; it checks the printer
            // again right before printing, since the printer state may have changed since the file
            // was opened.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = PRINTING,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                });

            // After a successful print the configuration result is assigned, and then data logging
            // runs.
            stateMachine.AddTransition(PRINTING,
                new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ASSIGN_CONFIG_RESULT,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = PRINTING,
                });

            // Only a success exit is set, so the result assignment always proceeds into
            // DataLogging.
            stateMachine.AddTransition(ASSIGN_CONFIG_RESULT,
                new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = DATA_LOGGING
                });
            #endregion


            #region Data logging and batch handling
            // In batch mode, logging is followed by the batch guard; ModifyStateMachine otherwise
            // rewires one of these transitions to DoneAndConnectNextDevice and removes the guard.
            stateMachine.AddTransition(DATA_LOGGING,
                new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = BATCH_COMPLETED_GUARD,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = DATA_LOGGING,
                });

            //Set up batch completed guard
            stateMachine.AddTransition(BATCH_COMPLETED_GUARD,
                new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = DONE_AND_CONNECT_NEXT_DEVICE,
                    OnBatchSuccess = FINISH_BATCH,
                });

            // DoneAndConnectNextDevice is the most rewired state: ModifyStateMachine can point its
            // transition at the after-first-time initialization, CheckDevicePresent or first-time
            // communication, depending on the configuration.
            stateMachine.AddTransition(DONE_AND_CONNECT_NEXT_DEVICE,
                new Transition(new DoneAndConnectNextDeviceActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = INITIALIZE_FIRST_TIME_COMMUNICATION,
                    OnCancel = CancelTarget,
                });

            // Returning to OpenFile instead of PrepareSystem lets a finished batch continue with a
            // new file without preparing the system again.
            stateMachine.AddTransition(FINISH_BATCH,
                new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = OPEN_FILE,
                });
            #endregion


            #region Final activities
            // Final activities ignoring every input
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

            // Success and skip both go to CancelTarget, so logging a cancelled device never
            // reaches the next-device wait, and retry repeats the logging.
            stateMachine.AddTransition(DATA_LOGGING_ON_CANCEL,
                new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CancelTarget,
                    OnSkip = CancelTarget,
                    OnRetry = DATA_LOGGING_ON_CANCEL,
                });

            // Success and skip both continue at WaitForConnectedDevice, so a skipped device is
            // logged before the workflow waits for another one.
            stateMachine.AddTransition(DATA_LOGGING_WAIT_FOR_DEVICE,
                new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
                    OnSkip = WAIT_FOR_CONNECTED_DEVICE,
                    OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE,
                });

            // Execution always starts at PrepareSystem, regardless of the changes
            // ModifyStateMachine makes later.
            stateMachine.StartActivityId = PREPARE_SYSTEM;

            // Stop activity (no links, will end the state machine after execution)
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            // Stop serves both as the only final state and as the shutdown state, so shutting down
            // and failing end in the same activity.
            stateMachine.ShutdownActivityId = STOP;
            #endregion

            // The returned machine still holds all batch, label and scheduler-independent states;
            // nothing here reads the workflow configuration flags.
            return stateMachine;
        }

        /// <summary>
        /// Rewires the base graph in a fixed sequence of blocks. Several later blocks change the
        /// same DoneAndConnectNextDevice and FinalizeCommunication transitions that earlier blocks
        /// set, so reordering the blocks changes which target is applied last. Example: with
        /// IdentifyAlways false, CheckDevicePresent false and data logging of properties enabled,
        /// the reconnect block adds the after-first-time initialization and the data-logging block
        /// then removes it again.
        /// </summary>
        public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            #region is Scheduler selected?
            // ExecuteSchedule is added when either the scheduler file or the single-shot scheduler
            // file location is non-empty; with both null or empty, the base graph keeps
            // ReadFeatureData going straight to ResetShortAddress.
            if (string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation) == false
                || string.IsNullOrEmpty(workflowStorage.SingleShotSchedulerFileLocation) == false)
            {
                //scheduler available =>  add activity for execution
                stateMachine.AddTransition(EXECUTE_SCHEDULE,
                    new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
                    {
                        OnSuccess = RESET_SHORTADDRESS,
                        OnFailure = STOP,
                        OnCancel = DATA_LOGGING_ON_CANCEL,
                        OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                        OnRetry = EXECUTE_SCHEDULE
                    });

                // This inserts the schedule between reading and finalizing for the transition type
                // given by the cast value; ExecuteSchedule itself already continues to
                // ResetShortAddress.
                stateMachine.ModifyTransition(READ_FEATURE_DATA, (TransitionType)ActivityParameterSource.aw(3), EXECUTE_SCHEDULE);
            }
            #endregion

            #region Modify Activities for special environments (hardware, process data...)

            #region Reconnect without identifying again?
            // This block applies only when neither IdentifyAlways nor CheckDevicePresent is set,
            // which excludes the block below that requires CheckDevicePresent.
            if (!workflowStorage.WorkflowConfiguration.IdentifyAlways && !workflowStorage.WorkflowConfiguration.CheckDevicePresent)
            {
                // This is a second InitializeCommunicationActivity instance whose success skips
                // identification, property reading and the identical-device comparison, and goes
                // straight to the file match check.
                stateMachine.AddTransition(INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME,
                    new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
                    {
                        OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                        OnCancel = CancelTarget,
                        OnFailure = STOP
                    });

                // Routes the next device through the shortcut initialization instead of first-time
                // communication, so only the first device is fully identified.
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, (TransitionType)ActivityParameterSource.aw(3), INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
                // Also points the finalize transition at the shortcut initialization, using a
                // different transition type than the one above.
                stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, (TransitionType)ActivityParameterSource.aw(5), INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
            }
            #endregion

            #region Check if device is still present?
            // Runs only with CheckDevicePresent set and IdentifyAlways clear, and adds the
            // presence check only when WriteAndVerify is also clear.
            if (workflowStorage.WorkflowConfiguration.CheckDevicePresent && !workflowStorage.WorkflowConfiguration.IdentifyAlways)
            {
                // When WriteAndVerify is set, no presence check state is added and
                // DoneAndConnectNextDevice keeps its earlier target.
                if (!workflowStorage.WorkflowConfiguration.WriteAndVerify)
                {
                    // Failure and retry both repeat the presence check, so it loops until the
                    // device answers or the operator cancels; success jumps to write protection
                    // handling, skipping identification, matching and conversion.
                    stateMachine.AddTransition(CHECK_DEVICE_PRESENT,
                    new Transition(new CheckIfDevicePresentActivity(workflowStorage, waitForUserInput))
                    {
                        OnSuccess = HANDLE_OWP,
                        OnCancel = CancelTarget,
                        OnFailure = CHECK_DEVICE_PRESENT,
                        OnRetry = CHECK_DEVICE_PRESENT
                    });

                    // Makes the next device start at the presence check; the data-logging block
                    // further down may replace this target.
                    stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, (TransitionType)ActivityParameterSource.aw(3), CHECK_DEVICE_PRESENT);
                }
            }
            #endregion

            #region Specific label data?
            // When RequiresSpecificLabelData is true, ADD_SPECIFIC_LABEL_DATA is placed after
            // CHECK_SCHEDULE.
            if (RequiresSpecificLabelData(workflowStorage))
            {
                // RequiresSpecificLabelData decides on the stored configuration whether this label
                // step is inserted.
                stateMachine.AddTransition(ADD_SPECIFIC_LABEL_DATA,
                    new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
                    {
                        OnSuccess = (int)workflowStorage.ConfigurationMode == ActivityParameterSource.aw(3)
                            ? ENTER_BATCH_SIZE
                            : WAIT_FOR_CONNECTED_DEVICE,
                        OnCancel = CancelTarget
                    });

                // Uses the same transition type as the other forward redirections in this method.
                stateMachine.ModifyTransition(CHECK_SCHEDULE, (TransitionType)ActivityParameterSource.aw(3), ADD_SPECIFIC_LABEL_DATA);
            }
            else if ((int)workflowStorage.ConfigurationMode != ActivityParameterSource.aw(3))
            {
                // Without the label step and outside the mode that keeps batch states,
                // CheckSchedule jumps straight to WaitForConnectedDevice, since batch size entry
                // is removed below.
                stateMachine.ModifyTransition(CHECK_SCHEDULE, (TransitionType)ActivityParameterSource.aw(3), WAIT_FOR_CONNECTED_DEVICE);
            }
            #endregion

            #region Batch handling
            // When the configuration mode differs from the compared value, the batch states are
            // dropped and each device goes straight from logging to the next-device step.
            if ((int)workflowStorage.ConfigurationMode != ActivityParameterSource.aw(3))
            {
                // Bypasses the batch guard, which is removed two lines below, so logging never
                // points at a removed state.
                stateMachine.ModifyTransition(DATA_LOGGING, (TransitionType)ActivityParameterSource.aw(3), DONE_AND_CONNECT_NEXT_DEVICE);

                // The removals happen after CheckSchedule and AddSpecificLabelData have already
                // been redirected away from these states.
                stateMachine.RemoveActivity(ENTER_BATCH_SIZE);
                stateMachine.RemoveActivity(BATCH_COMPLETED_GUARD);
                stateMachine.RemoveActivity(FINISH_BATCH);

                // With IdentifyAlways set, the next device is sent back through full first-time
                // communication and identification.
                if (workflowStorage.WorkflowConfiguration.IdentifyAlways)
                {
                    stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, (TransitionType)ActivityParameterSource.aw(3), INITIALIZE_FIRST_TIME_COMMUNICATION);
                }
            }
            #endregion

            #region DataLogging?
            // Read device properties through the first-time communication part, if active
            if (workflowStorage.DataLoggingEnabled
                && workflowStorage.DataLoggingReadDevicePropertiesEnabled
                && !workflowStorage.WorkflowConfiguration.IdentifyAlways)
            {
                // Only reached when IdentifyAlways is clear; the two branches undo whichever
                // shortcut the earlier blocks installed, so every device passes through
                // identification and GetDeviceProperties again.
                if (workflowStorage.WorkflowConfiguration.CheckDevicePresent)
                {
                    // The presence check state is removed and the next device goes back to
                    // first-time communication, so its properties can be read for logging.
                    stateMachine.RemoveActivity(CHECK_DEVICE_PRESENT);
                    stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, (TransitionType)ActivityParameterSource.aw(3), INITIALIZE_FIRST_TIME_COMMUNICATION);
                }
                else
                {
                    // Removes the shortcut initialization that the reconnect block added under the
                    // same conditions, which applies because CheckDevicePresent and IdentifyAlways
                    // are both clear here.
                    stateMachine.RemoveActivity(INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
                    // The shortcut is removed, so both transitions that pointed at it are sent
                    // back to first-time communication.
                    stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, (TransitionType)ActivityParameterSource.aw(3), INITIALIZE_FIRST_TIME_COMMUNICATION);
                    // This uses the same transition type that the reconnect block rewired on
                    // FinalizeCommunication, so the finalize retry path no longer targets the
                    // removed state.
                    stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, (TransitionType)ActivityParameterSource.aw(5), INITIALIZE_FIRST_TIME_COMMUNICATION);
                }
            }
            #endregion
            #endregion

            // A null or empty SelectedLanguage gives the invariant culture; otherwise
            // CreateSpecificCulture maps a neutral name to a specific culture, e.g. "de" becomes
            // de-DE, and throws for a name .NET does not know.
            stateMachine.CurrentCultureInfo = string.IsNullOrEmpty(workflowStorage.SelectedLanguage) == false
                ? CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage)
                : CultureInfo.InvariantCulture;
        }
    }
}
