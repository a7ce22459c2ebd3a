using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Generic error view.
/// </summary>
class GuiMessageRetrySkipStep : PageViewBuilderBase
{
    public GuiMessageRetrySkipStep(WorkflowStorage storage)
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
            // Storage.GuiMessage is read at build time, so it must be set before this step is
            // shown.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Hidden);

            // Retry and skip are both bound to the same view model as the message.
            return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // Only finish batch is offered next to retry and skip; cancel and file location stay
        // hidden.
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
            return true;
        }
    }
}
