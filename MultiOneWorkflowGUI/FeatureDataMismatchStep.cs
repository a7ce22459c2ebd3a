/*
 * Error page for feature data that does not match the device, offering retry and skip. Its fixed
 * resource text gets an error-number prefix from PrefixWithErrorNumber. Cancel batch and file
 * location show; finish batch does not.
 */
using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Feature data does not match device error view.
/// </summary>
class FeatureDataMismatchStep : PageViewBuilderBase
{
    public FeatureDataMismatchStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // Unlike the GuiMessage pages, the text here ignores Storage.GuiMessage and is the
            // same every time the page is built.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FeatureDataDoesNotMatchDeviceView_FeatureDataDoesNotMatchDevice), Visibility.Visible);

            return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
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
}
