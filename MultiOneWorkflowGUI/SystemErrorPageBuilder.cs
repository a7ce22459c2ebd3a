using MultiOneWorkflowGUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Builds the page for an unknown error: a warning whose text is prefixed with an error number,
/// with a single Exit button bound to the view model's exit command. The page shows all five of its
/// overridden batch-level flags, which includes features-written and progress, hidden by default in
/// the base.
/// </summary>
internal class SystemErrorPageBuilder : PageViewBuilderBase
{
    public SystemErrorPageBuilder(WorkflowActivities.Storage.WorkflowStorage storage) : base(storage)
    {
    }

    internal override UserControl PageContent
    {
        get
        {
            // The message is passed through PrefixWithErrorNumber before it reaches the view
            // model, so the page never shows the bare resource string.
            var viewModel = new GenericViewModel(Storage, MultiOneWorkflowGUI.Services.Views.ViewFeedbackType.Warning, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.SystemErrorView_SystemError), Visibility.Visible);
            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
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

    internal override bool FeaturesWrittenVisible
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
            return true;
        }
    }

    internal override bool ProgressVisible
    {
        get
        {
            return true;
        }
    }
}
