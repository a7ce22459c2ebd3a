/*
 * Error page showing the stored GUI message with retry, with Visible as the last view-model
 * argument. It shows cancel batch, with finish batch and file location hidden.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class GuiMessageRetryFeedbackStep : PageViewBuilderBase
{
    public GuiMessageRetryFeedbackStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Visible);

            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
        }
    }

    /// <summary>
    /// Cancel batch on and finish batch off is the reverse of GuiMessageRetryStep, which builds the
    /// same content.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            return true;
        }
    }

    internal override bool FinishBatchVisible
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
}
