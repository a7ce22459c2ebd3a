/*
 * Shows a waiting page while a device is being identified. It uses a fixed localized message and
 * BuildView with no command, so the page itself offers no action.
 */
using System.Windows.Controls;
using System.Windows;
using Languages.Resources;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Services.Views;

internal class IdentifyingDevicePage : PageViewBuilderBase
{
	public IdentifyingDevicePage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// The view model is recreated on each read of PageView, like every page built on
			// PageViewBuilderBase here.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.WaitingForUser,
				WorkflowStrings.IdentifyingDeviceView_Identifying,
				Visibility.Visible
			);

			return BuildView(viewModel);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
