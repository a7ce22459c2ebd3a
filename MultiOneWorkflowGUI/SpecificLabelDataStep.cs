/*
 * Page for entering specific label data, built from a SpecificLabelDataViewModel and its OK
 * command. Cancel batch and file location show; finish batch and progress are hidden.
 */
using System.Windows.Controls;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Specific label data view.
/// </summary>
class SpecificLabelDataStep : PageViewBuilderBase
{
    public SpecificLabelDataStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override UserControl Content
    {
        get
        {
            // The view model takes only storage, with no feedback type or message, unlike the
            // GenericViewModel pages.
            SpecificLabelDataViewModel viewModel = new SpecificLabelDataViewModel(Storage);

            return BuildSpecificLabelDataView(viewModel, viewModel.OkCommand);
        }
    }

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
            return true;
        }
    }

    internal override bool ProgressVisible
    {
        get
        {
            return false;
        }
    }
}
