using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

/// <summary>
/// View provider for a config file error view
/// </summary>
internal class ConfigFileErrorView : PageViewBuilderBase
{
    /// <summary>
    /// Create a new provider for a config file error view
    /// </summary>
    /// <param name="storage">Workflow storage dependency injection</param>
    public ConfigFileErrorView(WorkflowStorage storage) : base(storage)
    {
    }

    /// <summary>
    /// Create the content of this view
    /// </summary>
    internal override UserControl CreateContent
    {
        get
        {
            // When Storage.GuiMessage is null, a generic invalid-config message with an
            // error-number prefix is shown instead.
            var viewModel = new GenericViewModel(Storage, ViewFeedbackType.Error, Storage.GuiMessage ?? Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.ConfigFileErrorView_InvalidConfigFileLoaded), Visibility.Visible);

            // This error page has an exit action rather than a retry.
            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
        }
    }

    /// <summary>
    /// Indicates whether the cancel batch button should be visible or not
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            // This view keeps cancel batch, file location and progress all visible.
            return true;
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
            return true;
        }
    }

    /// <summary>
    /// Indicates whether the progress should be visible or not
    /// </summary>
    internal override bool ProgressVisible
    {
        get
        {
            return true;
        }
    }
}
