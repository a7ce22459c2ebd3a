/*
 * Error page showing the stored GUI message with a retry command. Unlike
 * GuiMessageRetryFeedbackStep, it shows finish batch instead of cancel batch and passes Hidden
 * rather than Visible.
 */
using System.Windows;
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Services.Views;

class GuiMessageRetryAltStep : PageViewBuilderBase
{
    public GuiMessageRetryAltStep(WorkflowStorage storage) 
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The message comes from Storage.GuiMessage unchanged, so the text an earlier step
            // stored is what the operator reads.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error,
                    Storage.GuiMessage, Visibility.Hidden);

            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
        }
    }

    internal override bool CancelBatchVisible
    {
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

    internal override bool FinishBatchVisible
    {
        get
        {
            return true;
        }
    }
}
