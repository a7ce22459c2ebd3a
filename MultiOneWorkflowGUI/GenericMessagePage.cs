/*
 * Shows Storage.GuiMessage unchanged in a status view, using the Error feedback type.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;

using WorkflowActivities.Storage;

internal class GenericMessagePage : PageViewBuilderBase
{
	public GenericMessagePage(WorkflowStorage storage) : 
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
				Visibility.Visible
			);

			// BuildStatusView receives only the view model, so this page offers no retry or skip
			// command.
			return BuildStatusView(viewModel);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
