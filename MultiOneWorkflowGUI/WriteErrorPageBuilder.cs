/*
 * Builds the page shown when a write fails: a warning whose text is prefixed with an error number,
 * Retry on the left and Skip on the right, bound to the view model's commands. Cancel-batch and
 * file location are hidden and finish-batch is shown. Features-written, progress and scheduler
 * location keep the base's defaults.
 */
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

internal class WriteErrorPageBuilder : PageViewBuilderBase
{
    public WriteErrorPageBuilder(WorkflowActivities.Storage.WorkflowStorage storage) : base(storage)
    {
    }

    internal override UserControl PageContent
    {
        get
        {
            var viewModel = new GenericViewModel(Storage, MultiOneWorkflowGUI.Services.Views.ViewFeedbackType.Warning, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WriteErrorView_WriteFailed), Visibility.Hidden);
            return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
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
