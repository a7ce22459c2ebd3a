using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services.Views;
using System.Windows;
using MultiOneWorkflowGUI.ViewModels;

/// <summary>
/// Generic error view.
/// </summary>
class CustomErrorStep : PageViewBuilderBase
{
    private readonly string _errorMessage;

    /// <summary>
    /// The message is stored raw and only turned into display text through ErrorTextLookup when
    /// Content is read.
    /// </summary>
    public CustomErrorStep(WorkflowStorage storage, string errorMessage)
		: base(storage)
	{
        _errorMessage = errorMessage;
    }

	/// <summary>
	/// Assembles the UserControl for the WPF MainWindow.
	/// </summary>
	internal override System.Windows.Controls.UserControl Content
	{
		get
		{
			// Unlike steps that show Storage.GuiMessage directly, this one maps its stored message
			// through ErrorTextLookup.
			GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, ErrorTextLookup.GetErrorText(_errorMessage), Visibility.Visible);

            return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
		}
    }

	/// <summary>
	/// Specifies if cancel batch is visible.
	/// </summary>
	internal override bool CancelBatchVisible
	{
		get { return true; }
	}

	/// <summary>
	/// Cancel batch and file location are shown while finish batch stays hidden.
	/// </summary>
	internal override bool FileLocationVisible
	{
		get { return true; }
	}

	/// <summary>
	/// Specifies if finish batch is visible.
	/// </summary>
	internal override bool FinishBatchVisible
	{
		get { return false; }
	}
}
