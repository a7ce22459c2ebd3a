/*
 * Info page with a fixed message, shown while label data is exported. Cancel batch and finish
 * batch stay visible during it; file location is hidden.
 */
using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class ExportingLabelDataStep : PageViewBuilderBase
{
    public ExportingLabelDataStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Info, WorkflowStrings.GeneratingExportingLabelDataView_ExportingLabelData, Visibility.Visible);

            // BuildView gets only the view model and no command, unlike the retry and exit pages
            // here.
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
