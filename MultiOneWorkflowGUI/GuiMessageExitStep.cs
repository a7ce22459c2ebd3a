using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class GuiMessageExitStep : PageViewBuilderBase
{
    public GuiMessageExitStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error,
                    Storage.GuiMessage, Visibility.Hidden);

            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
        }
    }

    /// <summary>
    /// Normal mode (template configuration) shows cancel batch; every other mode shows finish
    /// batch, so exactly one of the two is always visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            return (Storage.ConfigurationMode == DeviceConfigurationMode.Normal);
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
            return Storage.ConfigurationMode != DeviceConfigurationMode.Normal;
        }
    }
}
