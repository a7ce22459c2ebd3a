/*
 * Shows a waiting page while addresses are being reset. It has a fixed localized message and no
 * action command.
 */
using System.Windows;
using System.Windows.Controls;

using Languages.Resources;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class ResettingAddressesPage : PageViewBuilderBase
{
	public ResettingAddressesPage(WorkflowStorage storage):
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
				WorkflowStrings.IdentificationResettingAddressesView_ResettingAddresses,
				Visibility.Visible
			);

			return BuildView(viewModel);
		}
	}

	internal override bool CancelBatchVisible => false;

	/// <summary>
	/// The file location stays visible during the reset, unlike the other waiting pages here.
	/// </summary>
	internal override bool FileLocationVisible => true;
	internal override bool FinishBatchVisible => true;

	/// <summary>
	/// No other page here overrides ProgressVisible, so progress is shown only on this page.
	/// </summary>
	internal override bool ProgressVisible => true;
}
