/*
 * Shows the error page for a failed attempt to finalize communication, offering both retry and
 * skip commands from one view model.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;
using Languages;
using Languages.Resources;
using WorkflowActivities.Storage;

internal class FinalizeCommunicationErrorPage : PageViewBuilderBase
{
	public FinalizeCommunicationErrorPage(WorkflowStorage storage):
		base(storage)
	{
		// Empty
	}

	internal override UserControl PageView
	{
		get
		{
			// The message is a fixed localized string passed through
			// Languages.PrefixWithErrorNumber rather than anything read from storage.
			// Storage.GuiMessage therefore has no effect on the text shown here.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FinalizingCommunicationErrorView_FinalizeCommunicationFailed),
				Visibility.Hidden
			);

			return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
