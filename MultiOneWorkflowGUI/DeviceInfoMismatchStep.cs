using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Device info mismatch error view.
/// </summary>
class DeviceInfoMismatchStep : PageViewBuilderBase
{
    public DeviceInfoMismatchStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    /// <summary>
    /// Assembles the UserControl for the WPF MainWindow.
    /// </summary>
    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // A device info mismatch offers retry only, with no skip; the text carries an error
            // number prefix.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.DeviceInfoMismatchErrorView_DeviceInfoMismatchError), Visibility.Visible);

            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // All shell controls are hidden, so retry is the only way on.
        get
        {
            return false;
        }
    }

    internal override bool FileLocationVisible
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Specifies if finish batch is visible.
    /// </summary>
    internal override bool FinishBatchVisible
    {
        get
        {
            return false;
        }
    }
}
