using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services.Views;
using System.Windows;
using MultiOneWorkflowGUI.ViewModels;

/// <summary>
/// Error view that only offers to exit.
/// </summary>
class ErrorExitStep : PageViewBuilderBase
{
    public ErrorExitStep(WorkflowStorage storage)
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
            // Storage.GuiMessage goes through ErrorTextLookup before display; exit is the only
            // action.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                ViewFeedbackType.Error, ErrorTextLookup.GetErrorText(Storage.GuiMessage), Visibility.Hidden);

            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // Finish batch is the only shell control shown; progress is hidden.
        get { return false; }
    }

    internal override bool FileLocationVisible
    {
        get { return false; }
    }

    /// <summary>
    /// Specifies if finish batch is visible.
    /// </summary>
    internal override bool FinishBatchVisible
    {
        get { return true; }
    }

    internal override bool ProgressVisible
    {
        get { return false; }
    }
}
