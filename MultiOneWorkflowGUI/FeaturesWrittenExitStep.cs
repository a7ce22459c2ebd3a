using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Status view for written features.
/// </summary>
class FeaturesWrittenExitStep : PageViewBuilderBase
{
    public FeaturesWrittenExitStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    /// <summary>
    /// Assembles the UserControl for the WPF MainWindow.
    /// </summary>
    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // Shows Storage.GuiMessage in a status view with no buttons.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, Storage.GuiMessage, Visibility.Hidden);

            return BuildStatusView(viewModel);
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        // All flags are off, including FeaturesWrittenVisible.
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

    /// <summary>
    /// Specifies if finish batch is visible.
    /// </summary>
    internal override bool FinishBatchVisible
    {
        get
        {
            return false;
        }
    }

    internal override bool FeaturesWrittenVisible
    {
        get
        {
            return false;
        }
    }
}
