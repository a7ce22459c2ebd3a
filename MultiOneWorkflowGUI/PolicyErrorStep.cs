using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Policy error view.
/// </summary>
class PolicyErrorStep : PageViewBuilderBase
{
    public PolicyErrorStep(WorkflowStorage storage)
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
            // The fixed policy text gets an error number prefix, and the only choice given is
            // exit.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.PolicyErrorView_PolicyError), Visibility.Hidden);

            // Exit is the only action, so no retry or skip path leads out of this step.
            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // Every shell control is hidden here, including progress, leaving exit as the only way on.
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
