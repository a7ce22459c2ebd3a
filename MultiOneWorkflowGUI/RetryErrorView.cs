using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

/// <summary>
/// View provider for an error view with a retry option
/// </summary>
internal class RetryErrorView : PageViewBuilderBase
{
    /// <summary>
    /// Create a new provider for an error view with a retry option
    /// </summary>
    /// <param name="storage">Workflow storage dependency injection</param>
    public RetryErrorView(WorkflowStorage storage) : base(storage)
    {
    }

    /// <summary>
    /// Create the content of this view
    /// </summary>
    internal override UserControl CreateContent
    {
        get
        {
            // The hidden visibility argument sets this view apart from RetryFileErrorView, which
            // passes Visible and is otherwise the same.
            var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Hidden);

            // Retry lets the user repeat the failed step instead of leaving the batch.
            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
        }
    }

    /// <summary>
    /// Indicates whether the cancel batch button should be visible or not
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            // Only finish batch is offered, so the user cannot cancel the batch from this page.
            return false;
        }
    }

    /// <summary>
    /// Indicates whether the finish batch button should be visible or not
    /// </summary>
    internal override bool FinishBatchVisible
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Indicates whether the file location should be visible or not
    /// </summary>
    internal override bool FileLocationVisible
    {
        get
        {
            return false;
        }
    }
}
