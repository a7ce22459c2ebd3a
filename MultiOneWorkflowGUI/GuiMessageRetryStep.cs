/*
 * Error page showing the stored GUI message with retry, with Visible as the last view-model
 * argument. Finish batch is the only batch control it shows.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class GuiMessageRetryStep : PageViewBuilderBase
{
    public GuiMessageRetryStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The view model gets the same arguments as in GuiMessageRetryFeedbackStep; only the
            // batch flags below tell the two pages apart.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Visible);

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
