/*
 * Shows an error page with a retry action, with text looked up by ErrorTextLookup.GetErrorText
 * from Storage.GuiMessage. It differs from ErrorRetryPage in that lookup, in passing
 * Visibility.Visible, and in hiding the file location.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class GenericErrorRetryPage : PageViewBuilderBase
{
	public GenericErrorRetryPage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				ErrorTextLookup.GetErrorText(Storage.GuiMessage),
				Visibility.Visible
			);

			return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
