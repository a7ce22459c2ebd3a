/*
 * Label-only page shown while waiting for the finished device to leave. The step wires no command,
 * and finish batch is the only batch control that shows.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;
using Languages.Resources;

class DoneAndWaitForDeviceLeaveStep : PageViewBuilderBase
{
    internal DoneAndWaitForDeviceLeaveStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The text is the same either way; only the feedback type changes, Error when
            // Storage.EarlierActivityFailed is true and Info otherwise.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    Storage.EarlierActivityFailed ? ViewFeedbackType.Error : ViewFeedbackType.Info, WorkflowStrings.DoneAndWaitForDeviceLeaveView_WaitForDeviceLeave, Visibility.Hidden);

            return BuildLabelView(viewModel);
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
