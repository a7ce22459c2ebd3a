/*
 * Error page that maps the stored GUI message through ErrorTextLookup and offers retry and skip.
 * Cancel batch shows, while file location and finish batch stay hidden.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Error view that offers retry and skip.
/// </summary>
class ErrorRetrySkipStep : PageViewBuilderBase
{
    public ErrorRetrySkipStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // Differs from ConfigurationModeRetrySkipStep in two ways: GuiMessage goes through
            // ErrorTextLookup, and the last argument is Visible rather than Hidden.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                ViewFeedbackType.Error, ErrorTextLookup.GetErrorText(Storage.GuiMessage), Visibility.Visible);

            return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
        }
    }

    internal override bool CancelBatchVisible
    {
        get { return true; }
    }

    internal override bool FileLocationVisible
    {
        get { return false; }
    }

    internal override bool FinishBatchVisible
    {
        get { return false; }
    }
}
