/*
 * Final batch page that shows the stored GUI message with an exit command. Finish batch and the
 * features-written flag are on; cancel batch and file location are off.
 */
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

class FinishBatchStep : PageViewBuilderBase
{
    public FinishBatchStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // GuiMessage is shown as stored, without ErrorTextLookup or an error-number prefix,
            // under the Error feedback type.
            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error,
                    Storage.GuiMessage, Visibility.Hidden);

            return BuildViewWithExit(viewModel, viewModel.ExitCommand);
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

    /// <summary>
    /// Turns FeaturesWrittenVisible on, as SystemErrorPageBuilder also does.
    /// </summary>
    internal override bool FeaturesWrittenVisible
    {
        get
        {
            return true;
        }
    }
}
