/*
 * Builds the page shown during the first write of feature data and during its retry. It carries an
 * information message with no button or icon. Cancel-batch and finish-batch stay visible, and file
 * location is hidden.
 */
using MultiOneWorkflowGUI.ViewModels;
using Languages;
using System.Windows;
using System.Windows.Controls;

internal class WriteFeatureDataPageBuilder : PageViewBuilderBase
{
    public WriteFeatureDataPageBuilder(WorkflowActivities.Storage.WorkflowStorage storage) : base(storage)
    {
    }

    internal override UserControl PageContent
    {
        get
        {
            var viewModel = new GenericViewModel(Storage, MultiOneWorkflowGUI.Services.Views.ViewFeedbackType.Information, Languages.Resources.WorkflowStrings.WriteFeatureDataView_Writing, Visibility.Visible);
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
