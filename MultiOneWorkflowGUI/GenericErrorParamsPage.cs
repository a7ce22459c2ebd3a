/*
 * Shows an error page with a retry action. Its text is built by
 * ErrorTextLookup.GetFormattedErrorText from both Storage.GuiMessage and Storage.GuiMessageParams.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;
using WorkflowActivities.Storage;

internal class GenericErrorParamsPage : PageViewBuilderBase
{
	public GenericErrorParamsPage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// Both storage values are read each time PageView is requested, so the page reflects
			// the message and parameters held at that moment.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				ErrorTextLookup.GetFormattedErrorText(Storage.GuiMessage, Storage.GuiMessageParams),
				Visibility.Visible
			);

			return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
