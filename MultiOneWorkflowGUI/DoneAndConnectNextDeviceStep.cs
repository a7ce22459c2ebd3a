/*
 * Info page telling the operator that one device is done and the next can be connected, with an OK
 * command. Cancel batch and finish batch both show; file location does not.
 */
using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class DoneAndConnectNextDeviceStep : PageViewBuilderBase
{
    public DoneAndConnectNextDeviceStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The message is a fixed resource string, not Storage.GuiMessage, so it does not
            // depend on what an earlier step stored.
            var viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Info, WorkflowStrings.DoneAndConnectNextDeviceView_DoneAndConnectNextDevice, Visibility.Visible);

            return BuildLabelWithOkView(viewModel, viewModel.OkCommand);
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
