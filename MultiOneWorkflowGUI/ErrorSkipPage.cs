/*
 * Shows an error page whose only action is skip. Its text is looked up from Storage.GuiMessage
 * through ErrorTextLookup.GetErrorText.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class ErrorSkipPage : PageViewBuilderBase
{
	public ErrorSkipPage(WorkflowStorage storage):
		base(storage)
	{
		// Empty
	}

	internal override UserControl PageView
	{
		get
		{
			// This matches ErrorRetrySkipPage except that Visibility.Hidden is the last argument
			// and no retry command is passed to the builder.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				ErrorTextLookup.GetErrorText(Storage.GuiMessage),
				Visibility.Hidden
			);

			return BuildViewWithSkip(viewModel, viewModel.SkipCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
