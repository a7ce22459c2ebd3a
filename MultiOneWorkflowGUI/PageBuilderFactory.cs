/*
 * Picks the page builder for each workflow step, and that builder later produces the step's view.
 * The factory keeps the storage and two services it was given at construction. It passes the same
 * storage to every builder it creates, so all pages read one shared workflow state. Several steps
 * share one builder type, and the step itself is never handed on. For example, IdentifyingDevice
 * and IdentifyingDeviceRetry both yield an IdentifyingDevicePage built from storage alone. Each
 * call returns a new builder, and a step that is not listed falls back to a template page instead
 * of throwing.
 */
using WorkflowDataHandler;
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services;

internal class PageBuilderFactory
{
    /// <summary>
    /// The one storage instance given to every builder, so a value a page reads here is the value
    /// the workflow last wrote.
    /// </summary>
    private readonly WorkflowStorage _storage;
    private readonly IFileSystemService _fileSystemService;
    private readonly IScanningService _scanningService;

    /// <summary>
    /// Stores the references as given. Nothing is checked, so a null passed here reaches the
    /// builders unchanged.
    /// </summary>
    internal PageBuilderFactory(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService)
    {
        _storage = storage;
        _fileSystemService = fileSystemService;
        _scanningService = scanningService;
    }

    /// <summary>
    /// Returns a new builder on every call, so a page never sees state left by an earlier page's
    /// builder. The guiMessage argument only matters for Step.CustomError; every other step ignores
    /// it.
    /// </summary>
    internal PageViewBuilderBase CreatePage(Step step, string guiMessage = null)
    {
        switch (step)
        {
            case Step.UnknownError:
                return new SystemErrorPageBuilder(_storage);

            case Step.ExportingLabelData:
                return new ExportingLabelDataStep(_storage);

            // Read and write failures share one retry-or-skip page. Because the step is not passed
            // on, the page cannot tell from its constructor which of the two failed.
            case Step.ConfigurationModeReadFailed:
            case Step.ConfigurationModeWriteFailed:
                return new ConfigurationModeRetrySkipStep(_storage);

            // A file the run cannot read: the user cancels back to the file or ends the program.
            case Step.FileError:
            case Step.ScheduleFileError:
            case Step.SystemError:
            case Step.ConfigFileError:
                return new ConfigFileErrorView(_storage);

            case Step.ConnectDevice:
                return new ConnectDevicePage(_storage);

            case Step.IdentifyingDevice:
            case Step.IdentifyingDeviceRetry:
                return new IdentifyingDevicePage(_storage);

            // The error steps of the activities that offer a retry.
            case Step.LabelCreationError:
            case Step.ConvertFeatureDataError:
            case Step.DevicesNotMatchingError:
            case Step.UniqueIdCheckFailure:
            case Step.DeviceNotPresent:
            case Step.IdentificationErrorNoDevices:
            case Step.IdentificationErrorUnsupportedDevice:
            case Step.GenericErrorRetry:
                return new GenericErrorRetryPage(_storage);

            case Step.GenericErrorParams:
            case Step.GenericErrorParamsWrite:
                return new GenericErrorParamsPage(_storage);

            case Step.MultipleDevices:
                return new MultipleDevicesErrorPage(_storage);

            case Step.CollisionNotification:
                return new CollisionNotificationPage(_storage);

            case Step.ResettingAddresses:
                return new ResettingAddressesPage(_storage);

            case Step.RetryFileError:
                return new RetryFileErrorView(_storage);

            case Step.ErrorRetrySkip:
                return new ErrorRetrySkipPage(_storage);

            case Step.WritingFeatureData:
            case Step.WritingFeatureDataRetry:
                return new WriteFeatureDataPageBuilder(_storage);

            case Step.FinalizeCommunicationError:
                return new FinalizeCommunicationErrorPage(_storage);

            case Step.WriteError:
                return new WriteErrorPageBuilder(_storage);

            case Step.FeatureDataMismatch:
                return new FeatureDataMismatchStep(_storage);

            case Step.DoneAndConnectNextDevice:
                return new DoneAndConnectNextDeviceStep(_storage);

            case Step.FeatureFileReceived:
                return new FeatureStep(_storage);

            case Step.FeatureMismatch:
                return new FeatureMismatchStep(_storage);

            case Step.DeviceInfoMismatch:
                return new DeviceInfoMismatchStep(_storage);

            case Step.ErrorRetry:
                return new ErrorRetryStep(_storage);

            // The only case that forwards guiMessage. If the caller leaves out the argument, the
            // builder receives null.
            case Step.CustomError:
                return new CustomErrorStep(_storage, guiMessage);

            case Step.DoneAndWaitForDeviceLeave:
                return new DoneAndWaitForDeviceLeaveStep(_storage);

            case Step.WaitForDevice:
                return new WaitForDevicePage(_storage);

            case Step.EnterBatchSize:
                return new EnterBatchSizeStep(_storage);

            case Step.SpecificLabelDataNeeded:
                return new SpecificLabelDataStep(_storage);

            case Step.FinishBatch:
                return new FinishBatchPage(_storage);

            case Step.DatabaseError:
                return new DatabaseErrorStep(_storage);

            case Step.ErrorExit:
                return new ErrorExitStep(_storage);

            case Step.ReadingFeatureData:
                return new ReadFeatureDataStep(_storage);

            case Step.GuiMessageExit:
            case Step.GuiMessageExitScheduler:
                return new GuiMessageExitStep(_storage);

            case Step.GenericMessage:
            case Step.GenericMessageScheduler:
                return new GenericMessagePage(_storage);

            case Step.GuiMessageRetryAlt:
                return new GuiMessageRetryAltStep(_storage);

            // The first run, the retry and the next run of the scheduler all map to the same
            // builder type.
            case Step.RunScheduler:
            case Step.RunSchedulerRetry:
            case Step.RunSchedulerNext:
                return new RunSchedulerStep(_storage);

            case Step.ReadError:
                return new ReadErrorStep(_storage);

            case Step.GuiMessageRetryFeedback:
                return new GuiMessageRetryFeedbackStep(_storage);

            case Step.CommunicationErrorRetry:
                return new ErrorRetryPage(_storage);

            case Step.RetryError:
                return new RetryErrorView(_storage);

            case Step.ErrorSkip:
            case Step.ErrorSkipDevice:
                return new ErrorSkipPage(_storage);

            case Step.GuiMessageRetrySkip:
                return new GuiMessageRetrySkipStep(_storage);

            // The only builder that also receives the file system and scanning services; every
            // other builder gets storage alone.
            case Step.OpenFileLocation:
                return new OpenFileLocationPage(_storage, _fileSystemService, _scanningService);

            case Step.Error:
                return new ErrorView(_storage);

            case Step.PolicyError:
                return new PolicyErrorStep(_storage);

            // The error steps of the activities that offer a retry and a skip.
            case Step.PrinterError:
            case Step.PrintingError:
            case Step.DataLoggingError:
            case Step.ExportLabelDataError:
            case Step.EcoFactorylinkExportingDataFailed:
            case Step.SetFeatureWriteFlagsConnectionError:
            case Step.ErrorWhileExecutingSchedule:
            case Step.ErrorRetrySkipRead:
            case Step.ErrorRetrySkipWrite:
                return new ErrorRetrySkipStep(_storage);

            case Step.GuiMessageRetry:
                return new GuiMessageRetryStep(_storage);

            case Step.VerifyingFeatureData:
                return new VerifyingFeatureDataPage(_storage);

            case Step.VerificationFailed:
                return new VerificationFailedPage(_storage);

            case Step.FeaturesWritten:
            // The scheduler variant of the features-written step shares the exit page with the
            // plain one.
            case Step.FeaturesWrittenScheduler:
                return new FeaturesWrittenExitStep(_storage);

            // Any step not named above ends here, including an integer cast to Step outside its
            // named values. No input makes this method throw; such steps show the template page.
            default:
                return new TemplateStep(_storage);
        }
    }
}
