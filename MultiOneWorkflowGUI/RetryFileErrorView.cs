using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

/// <summary>
/// View provider for a file error view with a retry option
/// </summary>
internal class RetryFileErrorView : PageViewBuilderBase
{
    /// <summary>
    /// Create a new provider for a file error view with a retry option
    /// </summary>
    /// <param name="storage">Workflow storage dependency injection</param>
    public RetryFileErrorView(WorkflowStorage storage) : base(storage)
    {
    }

    /// <summary>
    /// Create the content of this view
    /// </summary>
    internal override UserControl CreateContent
    {
        get
        {
            // Shows the message with visible visibility and offers retry; RetryErrorView differs
            // only in passing hidden visibility.
            var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Visible);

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
            // Cancel batch and file location are hidden, and only finish batch stays available
            // next to retry.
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
