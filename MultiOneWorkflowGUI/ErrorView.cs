using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

/// <summary>
/// View provider for an error view
/// </summary>
internal class ErrorView : PageViewBuilderBase
{
    /// <summary>
    /// Create a new provider for an error view
    /// </summary>
    /// <param name="storage">Workflow storage dependency injection</param>
    public ErrorView(WorkflowStorage storage) : base(storage)
    {
    }

    /// <summary>
    /// Create the content of this view
    /// </summary>
    internal override UserControl CreateContent
    {
        get
        {
            // Passes GuiMessage with no fallback text, unlike ConfigFileErrorView.
            var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Visible);

            // This builds a status-only view with no retry or exit action; finish batch is the way
            // forward.
            return BuildStatusView(viewModel);
        }
    }

    /// <summary>
    /// Indicates whether the cancel batch button should be visible or not
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            // Cancel batch is hidden, so finishing the batch is the only button left.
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
