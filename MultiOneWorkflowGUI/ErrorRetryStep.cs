/*
 * Error page with only a retry command, its text taken from ErrorTextLookup applied to
 * Storage.GuiMessage. Cancel batch and file location show; finish batch does not.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Error view that offers retry.
/// </summary>
class ErrorRetryStep : PageViewBuilderBase
{
    public ErrorRetryStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The text is looked up on each read of Content, so a GuiMessage stored after an
            // earlier build appears the next time.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                ViewFeedbackType.Error, ErrorTextLookup.GetErrorText(Storage.GuiMessage), Visibility.Visible);

            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
        }
    }

    internal override bool CancelBatchVisible
    {
        get { return true; }
    }

    internal override bool FileLocationVisible
    {
        get { return true; }
    }

    internal override bool FinishBatchVisible
    {
        get { return false; }
    }
}
