/*
 * Shows the verification-failed error page, with retry and skip commands taken from one view
 * model.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;

using Languages;
using Languages.Resources;

using WorkflowActivities.Storage;

internal class VerificationFailedPage : PageViewBuilderBase
{
	public VerificationFailedPage(WorkflowStorage storage):
		base(storage)
	{
		// Empty
	}

	internal override UserControl PageView
	{
		get
		{
			// The message is fixed: a localized verification-failed string prefixed by
			// Languages.PrefixWithErrorNumber, independent of Storage.GuiMessage.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.VerifyErrorView_VerificationFailed),
				Visibility.Hidden
			);

			// The retry and skip commands come from the view model built just above, so they act
			// on the same storage instance.
			return BuildViewWithRetryAndSkip(viewModel, viewModel.RetryCommand, viewModel.SkipCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
