/*
 * Info page with a fixed message, shown while a schedule executes. It wires no command, shows
 * cancel batch and finish batch, and hides file location.
 */
using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class RunSchedulerStep : PageViewBuilderBase
{
    public RunSchedulerStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The feedback type is Info, not Error, and the message is a fixed resource string
            // rather than Storage.GuiMessage.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Info, WorkflowStrings.RunSchedulerView_ExecuteSchedule, Visibility.Visible);

            return BuildView(viewModel);
        }
    }

    internal override bool CancelBatchVisible
    {
        get
        {
            return true;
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
