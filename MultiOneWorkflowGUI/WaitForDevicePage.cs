/*
 * Builds the waiting page for device detection. Each read of PageView creates a new
 * GenericViewModel with waiting-for-user feedback and passes it to BuildView, not to the label or
 * proceed builders used by other pages.
 */
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using Languages.Resources;

using WorkflowActivities.Storage;

/// <summary>
/// Waiting page shown until a device is detected; it has no buttons.
/// </summary>
internal class WaitForDevicePage : PageViewBuilderBase
{
	internal WaitForDevicePage(WorkflowStorage storage): 
		base(storage)
	{
		// Empty
	}

	internal override UserControl PageView
	{
		get
		{
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.WaitingForUser,
				WorkflowStrings.WaitForDevicePresentView_WaitForDevicePresent,
				Visibility.Visible
			);

			return BuildView(viewModel);
		}
	}

	/// <summary>
	/// While waiting, cancel batch and file location are hidden but finish batch stays visible,
	/// matching the collision page's settings.
	/// </summary>
	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
