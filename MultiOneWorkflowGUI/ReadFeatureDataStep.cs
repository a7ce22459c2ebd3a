/*
 * Info page with a fixed message, shown while feature data is read. It wires no command, and
 * cancel batch and finish batch both stay visible.
 */
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using Languages.Resources;
using System.Windows;

class ReadFeatureDataStep : PageViewBuilderBase
{
    public ReadFeatureDataStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Info, WorkflowStrings.ReadFeatureDataView_Reading, Visibility.Visible);

            // Only the view model is passed to BuildView; this step wires no retry, skip, OK or
            // exit command.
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
