/*
 * Gives each step page that PageBuilderFactory can create a type of the same name. Each type
 * derives from an empty PageViewBuilderBase and has a constructor that ignores its arguments.
 * Station.WaitFor compares the created object's type name with the page a test expects, so these
 * names are what the tests check. The constructor parameters follow the calls PageBuilderFactory
 * makes, so changing them breaks that code.
 */
using MultiOneWorkflowGUI.Services;
using WorkflowActivities.Storage;

// Stand in for the desktop program's page builders, which build WPF views: PageBuilderFactory is
// compiled in as it is, and the builder it creates for a step names the page the step shows.
internal abstract class PageViewBuilderBase
{
}
/// <summary>
/// Every constructor here has an empty body, so building a page never reads or changes the storage.
/// </summary>
internal class CollisionNotificationPage : PageViewBuilderBase { internal CollisionNotificationPage(WorkflowStorage storage) { } }
/// <summary>
/// The page expected for Step.FileError when a feature file cannot be read.
/// </summary>
internal class ConfigFileErrorView : PageViewBuilderBase { internal ConfigFileErrorView(WorkflowStorage storage) { } }
internal class ConfigurationModeRetrySkipStep : PageViewBuilderBase { internal ConfigurationModeRetrySkipStep(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.ConnectDevice on the wired flow, where the test also sets DeviceConnected.
/// </summary>
internal class ConnectDevicePage : PageViewBuilderBase { internal ConnectDevicePage(WorkflowStorage storage) { } }
internal class DatabaseErrorStep : PageViewBuilderBase { internal DatabaseErrorStep(WorkflowStorage storage) { } }
internal class DeviceInfoMismatchStep : PageViewBuilderBase { internal DeviceInfoMismatchStep(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.DoneAndConnectNextDevice, after the first device of a batch.
/// </summary>
internal class DoneAndConnectNextDeviceStep : PageViewBuilderBase { internal DoneAndConnectNextDeviceStep(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.DoneAndWaitForDeviceLeave once an NFC tag has been programmed.
/// </summary>
internal class DoneAndWaitForDeviceLeaveStep : PageViewBuilderBase { internal DoneAndWaitForDeviceLeaveStep(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.EnterBatchSize, where the test enters a batch size of 2.
/// </summary>
internal class EnterBatchSizeStep : PageViewBuilderBase { internal EnterBatchSizeStep(WorkflowStorage storage) { } }
internal class ErrorExitStep : PageViewBuilderBase { internal ErrorExitStep(WorkflowStorage storage) { } }
internal class ErrorRetryPage : PageViewBuilderBase { internal ErrorRetryPage(WorkflowStorage storage) { } }
internal class ErrorRetrySkipPage : PageViewBuilderBase { internal ErrorRetrySkipPage(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.PrinterError when the selected printer does not exist, on both DALI and NFC
/// stations.
/// </summary>
internal class ErrorRetrySkipStep : PageViewBuilderBase { internal ErrorRetrySkipStep(WorkflowStorage storage) { } }
internal class ErrorRetryStep : PageViewBuilderBase { internal ErrorRetryStep(WorkflowStorage storage) { } }
internal class ErrorSkipPage : PageViewBuilderBase { internal ErrorSkipPage(WorkflowStorage storage) { } }
internal class ErrorView : PageViewBuilderBase { internal ErrorView(WorkflowStorage storage) { } }
internal class ExportingLabelDataStep : PageViewBuilderBase { internal ExportingLabelDataStep(WorkflowStorage storage) { } }
internal class FeatureDataMismatchStep : PageViewBuilderBase { internal FeatureDataMismatchStep(WorkflowStorage storage) { } }
internal class FeatureMismatchStep : PageViewBuilderBase { internal FeatureMismatchStep(WorkflowStorage storage) { } }
internal class FeatureStep : PageViewBuilderBase { internal FeatureStep(WorkflowStorage storage) { } }
internal class FeaturesWrittenExitStep : PageViewBuilderBase { internal FeaturesWrittenExitStep(WorkflowStorage storage) { } }
internal class FinalizeCommunicationErrorPage : PageViewBuilderBase { internal FinalizeCommunicationErrorPage(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.FinishBatch, which the test leaves with UserAction.Start.
/// </summary>
internal class FinishBatchPage : PageViewBuilderBase { internal FinishBatchPage(WorkflowStorage storage) { } }
internal class GenericErrorParamsPage : PageViewBuilderBase { internal GenericErrorParamsPage(WorkflowStorage storage) { } }
internal class GenericErrorRetryPage : PageViewBuilderBase { internal GenericErrorRetryPage(WorkflowStorage storage) { } }
internal class GenericMessagePage : PageViewBuilderBase { internal GenericMessagePage(WorkflowStorage storage) { } }
internal class GuiMessageExitStep : PageViewBuilderBase { internal GuiMessageExitStep(WorkflowStorage storage) { } }
internal class GuiMessageRetryAltStep : PageViewBuilderBase { internal GuiMessageRetryAltStep(WorkflowStorage storage) { } }
internal class GuiMessageRetryFeedbackStep : PageViewBuilderBase { internal GuiMessageRetryFeedbackStep(WorkflowStorage storage) { } }
internal class GuiMessageRetrySkipStep : PageViewBuilderBase { internal GuiMessageRetrySkipStep(WorkflowStorage storage) { } }
internal class GuiMessageRetryStep : PageViewBuilderBase { internal GuiMessageRetryStep(WorkflowStorage storage) { } }
internal class IdentifyingDevicePage : PageViewBuilderBase { internal IdentifyingDevicePage(WorkflowStorage storage) { } }
internal class MultipleDevicesErrorPage : PageViewBuilderBase { internal MultipleDevicesErrorPage(WorkflowStorage storage) { } }
internal class PolicyErrorStep : PageViewBuilderBase { internal PolicyErrorStep(WorkflowStorage storage) { } }
internal class ReadErrorStep : PageViewBuilderBase { internal ReadErrorStep(WorkflowStorage storage) { } }
internal class ReadFeatureDataStep : PageViewBuilderBase { internal ReadFeatureDataStep(WorkflowStorage storage) { } }
internal class ResettingAddressesPage : PageViewBuilderBase { internal ResettingAddressesPage(WorkflowStorage storage) { } }
internal class RetryErrorView : PageViewBuilderBase { internal RetryErrorView(WorkflowStorage storage) { } }
internal class RetryFileErrorView : PageViewBuilderBase { internal RetryFileErrorView(WorkflowStorage storage) { } }
internal class RunSchedulerStep : PageViewBuilderBase { internal RunSchedulerStep(WorkflowStorage storage) { } }
internal class SpecificLabelDataStep : PageViewBuilderBase { internal SpecificLabelDataStep(WorkflowStorage storage) { } }
internal class SystemErrorPageBuilder : PageViewBuilderBase { internal SystemErrorPageBuilder(WorkflowStorage storage) { } }
/// <summary>
/// Station.WaitFor expects this name whenever a test passes no page, and this is how the start page
/// is checked.
/// </summary>
internal class TemplateStep : PageViewBuilderBase { internal TemplateStep(WorkflowStorage storage) { } }
internal class VerificationFailedPage : PageViewBuilderBase { internal VerificationFailedPage(WorkflowStorage storage) { } }
internal class VerifyingFeatureDataPage : PageViewBuilderBase { internal VerifyingFeatureDataPage(WorkflowStorage storage) { } }
/// <summary>
/// Expected for Step.WaitForDevice while an NFC station waits for a tag.
/// </summary>
internal class WaitForDevicePage : PageViewBuilderBase { internal WaitForDevicePage(WorkflowStorage storage) { } }
internal class WriteErrorPageBuilder : PageViewBuilderBase { internal WriteErrorPageBuilder(WorkflowStorage storage) { } }
internal class WriteFeatureDataPageBuilder : PageViewBuilderBase { internal WriteFeatureDataPageBuilder(WorkflowStorage storage) { } }
/// <summary>
/// Takes a text as well as the storage; Station calls CreatePage with Storage.GuiMessage as the
/// second argument.
/// </summary>
internal class CustomErrorStep : PageViewBuilderBase { internal CustomErrorStep(WorkflowStorage storage, string guiMessage) { } }
/// <summary>
/// Also takes the file system and scanning services; Station passes itself to PageBuilderFactory as
/// the file system service.
/// </summary>
internal class OpenFileLocationPage : PageViewBuilderBase { internal OpenFileLocationPage(WorkflowStorage storage, IFileSystemService files, IScanningService scanner) { } }
