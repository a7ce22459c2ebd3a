/*
 * Error page for a failed read, with a fixed error-number-prefixed message and retry and skip
 * commands. Finish batch shows, while cancel batch and file location stay hidden.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;
using Languages.Resources;

class ReadErrorStep : PageViewBuilderBase
{
    public ReadErrorStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // The text does not depend on storage, so every build of this page shows the same
            // message.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.ReadErrorView_ReadFailed), Visibility.Visible);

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
