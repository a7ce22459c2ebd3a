/*
 * Error page that shows the stored GUI message with retry and skip commands. It also sets the
 * shell's batch controls: cancel batch and file location on, finish batch off, and progress on
 * only in batch mode.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Message view that offers retry and skip.
/// </summary>
class ConfigurationModeRetrySkipStep : PageViewBuilderBase
{
    public ConfigurationModeRetrySkipStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // A new view model is built on every read of Content, so the page shows whatever
            // GuiMessage storage holds at that moment. The message is passed unchanged, not
            // through ErrorTextLookup.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Hidden);

            return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
        }
    }

    internal override bool CancelBatchVisible
    {
        get { return true; }
    }

    internal override bool FinishBatchVisible
    {
        get { return false; }
    }

    internal override bool FileLocationVisible
    {
        get { return true; }
    }

    /// <summary>
    /// Progress shows only in batch mode; any other mode hides it.
    /// </summary>
    internal override bool ProgressVisible
    {
        get { return Storage.ConfigurationMode == DeviceConfigurationMode.Batch; }
    }
}
