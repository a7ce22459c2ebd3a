using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Database error view.
/// </summary>
class DatabaseErrorStep : PageViewBuilderBase
{
    public DatabaseErrorStep(WorkflowStorage storage)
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
            // The fixed database text gets an error number prefix, and the only choice given is
            // exit.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.DatabaseErrorView_DatabaseError), Visibility.Hidden);

            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // Every shell control is hidden, including progress, so the user can only exit.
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

    internal override bool ProgressVisible
    {
        get
        {
            return false;
        }
    }
}
