/*
 * Builds the page that asks the user to connect a device. It pairs a waiting-state view model with
 * a button view whose shortcut label is a localized string and whose command is that view model's
 * DeviceConnectedCommand.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using Languages.Resources;
using WorkflowActivities.Storage;

internal class ConnectDevicePage : PageViewBuilderBase
{
	public ConnectDevicePage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// A new view model is created on every read of PageView, so each request yields a
			// fresh view bound to the current storage.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.WaitingForUser,
				WorkflowStrings.WaitForConnectedDeviceView_ConnectADevice,
				Visibility.Visible
			);

			return BuildErrorButtonView(
				viewModel,
				WorkflowStrings.WaitForConnectedDeviceView_OK_Shortcut,
				viewModel.DeviceConnectedCommand,
				true
			);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
