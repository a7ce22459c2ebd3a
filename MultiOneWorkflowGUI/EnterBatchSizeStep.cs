/*
 * Input page for the batch size. An InputField holding a prompt and a second resource string goes
 * to the base builder, together with an EnterBatchSizeViewModel and its OK command. Only finish
 * batch shows; cancel batch, file location and progress are hidden.
 */
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using Languages.Resources;

/// <summary>
/// Generic input view.
/// </summary>
class EnterBatchSizeStep : PageViewBuilderBase
{
    public EnterBatchSizeStep(WorkflowStorage storage)
		: base(storage)
	{
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            InputField batchSizeInput = new InputField(WorkflowStrings.EnterBatchSizeView_EnterBatchSize, ResourceStrings.GetString(31026));

            // The message argument is empty; the prompt text reaches the page through
            // batchSizeInput instead.
            EnterBatchSizeViewModel viewModel = new EnterBatchSizeViewModel(Storage,
                    ViewFeedbackType.Info, string.Empty);

            return BuildInputFieldView(viewModel, batchSizeInput, viewModel.OkCommand);
        }
    }

	/// <summary>
	/// Specifies if cancel batch is visible.
	/// </summary>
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

	/// <summary>
	/// Specifies if finish batch is visible.
	/// </summary>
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
			return false;
		}
	}
}
