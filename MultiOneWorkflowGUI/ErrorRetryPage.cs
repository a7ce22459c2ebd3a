/*
 * Shows an error page with a retry action. Its text is Storage.GuiMessage passed through
 * unchanged, while several other error pages translate that message through ErrorTextLookup first.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;

using WorkflowActivities.Storage;

internal class ErrorRetryPage : PageViewBuilderBase
{
	public ErrorRetryPage(WorkflowStorage storage) : 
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
				Storage.GuiMessage,
				Visibility.Hidden
			);

			return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FinishBatchVisible => true;

	/// <summary>
	/// This error page keeps the file location visible; most of the other error pages hide it.
	/// </summary>
	internal override bool FileLocationVisible => true;
}
