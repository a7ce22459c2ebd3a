namespace WorkflowDataHandler
{
    /// <summary>
    /// Steps are used for controlling the processing of commands for a device.
    /// </summary>
    public enum Step
    {
        /// <summary>
        /// No member has an explicit value, so each one takes its position in this list, counting
        /// from 0. Unknown is therefore 0 and is the value of default(Step), which an unset field
        /// or a fresh array element holds. Inserting, removing or reordering any member shifts the
        /// number of every member after it. Anything that stores, sends or compares these steps as
        /// integers would then read a different step.
        /// </summary>
        Unknown,                            // unknown step
        /// <summary>
        /// Stop is 1. Any integer comparison such as "later than Stop" depends on it keeping this
        /// position near the start.
        /// </summary>
        Stop,                               // stop execution
        PrepareSystem,                      // check schedule, user file and general files for correctness
        /// <summary>
        /// Error steps sit directly after the stage they belong to, or after a group of related
        /// stages. A new error state should go in the same way, next to its stage, and that changes
        /// the numbering described above.
        /// </summary>
        SystemError,                        // error in general files or COM Port setting
        ConfigFileError,                    // error in xml configuration file
        ProtocolSettings,                   // prepare protocol settings
        EnterBatchSize,                     // enter batchsize for comment
        SelectFile,                         // select a input or schedule file
        ReadFileContents,                   // read xml data from file
        SingleShotSelectFile,               // enter file for single shot
        FileError,                          // error in input file
        LoadProjectFile,                    // load project file
        ProjectFileError,                   // error in project file
        ValidateProjectFile,                // validate input file against project
        ProjectFileValidationError,         // error in validation of file against project
        WaitForConnectedDevice,             // wait for a device connection
        WaitForDevicePresent,               // wait for a device to be present
        CheckIfDevicePresent,               // check if one and only one device is present
        DeviceNotPresent,                   // error device not present
        InitializingCommunication,          // prepare device for communication
        IdentifyDevice,                     // identify all devices and params
        /// <summary>
        /// The identification results that follow cover the different outcomes of IdentifyDevice:
        /// no device, several devices, an unsupported device, or an address collision. Only
        /// IdentificationDone and IdentificationSupportedDevicesOnly carry on past identification
        /// without an error.
        /// </summary>
        IdentificationErrorNoDevices,       // no devices found
        IdentificationErrorMultipleDevices, // more than one device found
        IdentificationErrorUnsupportedDevice,       // unsupported device identified
        IdentificationCollisionOnShortAddress,      // collision detected at short address
        IdentificationResettingAddresses,           // resetting all addresses
        IdentificationDone,                 // identification finished
        IdentificationSupportedDevicesOnly, // identification contains also non supported devices
        ConvertingFeatureData,              // convert input file to features
        ConvertFeatureDataError,            // error converting input file to features
        CheckIfFeaturesMatchFile,           // compare features of device with features to write
        FeatureMismatchError,               // fatal error features write does not match features of device
        DeviceInfoMismatchError,            // error the device does not match the device params xml file
        SettingAccessLevel,                 // set access level
        ResettingAccessLevel,               // reset access level
        HandleOwp,                          // handle OWP for devices
        OwpPasswordError,                   // owp password not recognized
        CombinedFeatureError,               // one feature has an error in a combined feature
        StartingTraceabilitySession,        // start a traceability
        TraceabilitySessionFailed,          // traceability failed
        SetFeatureWriteFlags,               // set write flags for features
        /// <summary>
        /// These four steps split failures of SetFeatureWriteFlags by cause, so each cause can get
        /// its own handling or message instead of one shared error.
        /// </summary>
        SetFeatureWriteFlagsErrorRecoveringError, // feature write flags errors are not recovering
        SetFeatureWriteFlagsMultiOneDirtyBitsInvalid, // feature write flags error dirty bits not set for multione
        SetFeatureWriteFlagsConnectionError,        // feature write flags connection error
        SetFeatureWriteFlagsCommunicationError,     // feature write flags communication error
        WriteFeatureData,                   // write features to device
        WriteError,                         // error in write
        FeatureDataDoesNotMatchTheDevice,   // device to different
        /// <summary>
        /// These two steps are alternative ways to end one device, either connecting the next
        /// device or waiting for this one to leave.
        /// </summary>
        DoneAndConnectNextDevice,           // connect next device
        DoneAndWaitForDeviceLeave,          // ask to disconnect device
        RunSchedule,                        // run the schedule
        ErrorWhileExecutingSchedule,        // error while executing the schedule
        ResetShortAddress,                  // reset the short address
        DaliFactoryNew,                     // send factory new command to device
        FinalizingCommunication,            // stop communication with the device
        FinalizingCommunicationError,       // error while stopping communication
        DataLogging,                        // create a data log entry
        DataLoggingError,                   // error creating data log entry
        AddSpecificLabelData,               // add project specific data for labels
        FinishBatch,                        // finish the batch
        GenerateAndExportLabelData,         // generate and export label data
        GenerateLabelDataError,             // error while generation of label data
        ExportLabelDataError,               // error while exporting data
        ReadFeatureData,                    // read all known features
        ReadError,                          // error reading features
        CityTouchClientSerializeViewModelData, // serializing the data for CityTouch
        CityTouchClientSerializationError,  // error in CityTouch serialization
        EcoFactorylinkExportingDataFailed,  // error writing output xml file for ecofactorylink
        EcoFactorylinkStartGeneratingExportData, // called after finishing device. Sends a message to host api that the data for this device is written
        DatabaseError,                      // Generic Error reading the database.
        GetDeviceProperties,                // get gtin and device properties
        UniqueIdCheck,                      // check if device is already processed (uniqueId)
        UniqueIdCheckFailure,               // Error, Duplicate UniqueId
        PolicyError,                        // Error, not allowed by policy
        GenerateLabelImage,                 // generate the label image
        LabelCreationError,                 // creation of label failed
        ValidateDirectPrinter,              // validate if a direct printer is connected
        PrinterError,                       // error with printers
        Printing,                           // printer
        PrintingError,                      // error while printing
        CheckIfDevicesAreTheSame,           // check if the device is the first device which has been processed
        DevicesNotMatchingError,            // check if the device does not match the first processed device
        VerifyFeatureData,                  // verify the written data against the device data
        VerifyError,                        // error while verifying
        LogDeviceProperties,                // log device properties
        LoadScheduleFile,               // load schedule file
        ScheduleFileError,              // error in schedule file
        SingleShotFileError,            // error in single shot file
        CheckValues,                    // show a message and check for continue
        /// <summary>
        /// The two loop steps repeat programming for schedule files or single-shot features. As
        /// noted here, an error in the schedule step ends the loop instead of repeating it.
        /// </summary>
        InifiniteLoopSchedule,          // create an infinite loop for programming schedule files
                                        // this do not work if a error occurs in ExecuteSchedule step. This can be the case for
                                        // different levels, different xml files, interface errors
        InifiniteLoopSingleShot,        // create an infinite loop for programming  of features
                                        // this do not work if a error occurs in ExecuteSchedule step. This can be the case for
                                        // different levels, different xml files, interface errors
        ChooseUserAction,               // query the devices weather the device button was pressed to determine if the device must
                                        // be ignored by the firmware
        ReadAocValue,                   // read the AOC value
        ReadingValueDone,               // done reading the value
        ReadAocError,                   // error while reading AOC value
        /// <summary>
        /// These steps are used only when several devices are handled. They trigger the start or
        /// read of each device instead of waiting for a connect or a leave.
        /// </summary>
        WaitForDeviceToStart,           // special for multiple devices: trigger starting the device
        WaitForDeviceToRead,            // special for multiple devices: trigger reading the device
        DoneAndWaitForDeviceToStart,    // traceability special for multiple devices: trigger starting the device
        CreateAocFeature,               // create the aoc feature
        AocCreationError,               // error while creating the aoc feature
        CreateMinDimLevel1To10VFeature,     // create the MinDimLevel1To10V feature
        MinDimLevel1To10VCreationError,     // Error while creating the MinDimLevel1To10V feature
        /// <summary>
        /// This step must run before the next MultiOne sub device is identified.
        /// </summary>
        MultiOneBasicStop,                  // send a stop trigger for basic device before next MultiOne sub device is identified
        MultipleSupportedInterfacesConnected,   // error multiple supported interfaces connected
        NoSupportedInterfaceConnected,          // error no supported interface connected
        InitializingFeatures,               //initializing basic device features
        NoFeaturesToInitialize,             // no features to initialize
        ReadMinDimLevel1To10V,              // read the MinDimLevel1To10V feature from device
        ReadMinDimLevel1To10VError,         // error reading the MinDimLevel1To10V feature
        ReadingMinDimLevel1To10VDone,       // reading the MinDimLevel1To10V feature finished
        DetermineFeaturesToRead,            // determine the features to read
        DetermineFeaturesToReadError,       // error while determining the features to read
        SelectDefaultPrinter,               // select the default printer of the pc
        SelectDefaultPrinterError,          // error while accessing the printer
        /// <summary>
        /// This is the last processing step; the desktop program's pages follow it. Adding new steps
        /// after them leaves the values of all existing steps unchanged.
        /// </summary>
        AssignConfigurationResult,          // configuration assignment successful
        /// <summary>
        /// The desktop program's pages and the steps of opening a file (OpenFileActivityStep), set
        /// by name through SetCurrentStep and shown by the desktop program's page builders.
        /// </summary>
        UnknownError,
        ConfigurationModeReadFailed,
        ConfigurationModeWriteFailed,
        IdentifyingDeviceRetry,
        GenericErrorRetry,
        GenericErrorParams,
        GenericErrorParamsWrite,
        CollisionNotification,
        ResettingAddresses,
        RetryFileError,
        ErrorRetrySkip,
        WritingFeatureDataRetry,
        FeatureDataMismatch,
        FeatureFileReceived,
        ErrorRetry,
        CustomError,
        ErrorExit,
        GuiMessageExit,
        GuiMessageExitScheduler,
        GenericMessage,
        GenericMessageScheduler,
        GuiMessageRetryAlt,
        RunSchedulerRetry,
        RunSchedulerNext,
        GuiMessageRetryFeedback,
        CommunicationErrorRetry,
        RetryError,
        ErrorSkip,
        ErrorSkipDevice,
        GuiMessageRetrySkip,
        OpenFileLocation,
        Error,
        ErrorRetrySkipRead,
        ErrorRetrySkipWrite,
        GuiMessageRetry,
        FeaturesWritten,
        FeaturesWrittenScheduler,
        OpenFile,
        SelectBatchPrinter,
        ConnectPrinter,
        JobComplete,
        SelectPrinter,
        SetupPrinter,
        JobCanceled,
        JobStarted,
        Idle,
        PrepareSampleCarrier,
        LoadFeatureListFromFile,
        DisplayNoValidFileLocationSelected,
        DisplayNoFileLocationSelected,
        DisplayFeaturesAlreadyWritten,
        /// <summary>
        /// The pages that show a processing step above: each is that step under the page's name.
        /// </summary>
        StartPage = SelectFile,
        ConnectDevice = WaitForConnectedDevice,
        IdentifyingDevice = IdentifyDevice,
        WritingFeatureData = WriteFeatureData,
        VerifyingFeatureData = VerifyFeatureData,
        ReadingFeatureData = ReadFeatureData,
        WaitForDevice = WaitForDevicePresent,
        SpecificLabelDataNeeded = AddSpecificLabelData,
        MultipleDevices = IdentificationErrorMultipleDevices,
        FeatureMismatch = FeatureMismatchError,
        DeviceInfoMismatch = DeviceInfoMismatchError,
        VerificationFailed = VerifyError,
        FinalizeCommunicationError = FinalizingCommunicationError,
        RunScheduler = RunSchedule,
        ExportingLabelData = GenerateAndExportLabelData,
    }
}
