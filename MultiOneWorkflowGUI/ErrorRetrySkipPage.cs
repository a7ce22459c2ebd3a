/*
 * Shows an error page that offers both retry and skip. Its text is resolved from
 * Storage.GuiMessage through ErrorTextLookup.GetErrorText.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

internal class ErrorRetrySkipPage : PageViewBuilderBase
{
	public ErrorRetrySkipPage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// The view model is rebuilt on each read of PageView, so the text reflects whatever
			// GuiMessage holds at that moment. The retry and skip commands passed to the builder
			// come from this same instance.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				ErrorTextLookup.GetErrorText(Storage.GuiMessage),
				Visibility.Visible
			);

			return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
