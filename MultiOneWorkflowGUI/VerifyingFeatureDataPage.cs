/*
 * Shows a waiting page while feature data is verified. BuildView attaches no action command.
 */
using System.Windows;
using System.Windows.Controls;

using Languages.Resources;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class VerifyingFeatureDataPage : PageViewBuilderBase
{
	public VerifyingFeatureDataPage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.WaitingForUser,
				WorkflowStrings.VerifyFeatureDataView_Verifying,
				Visibility.Hidden
			);

			return BuildView(viewModel);
		}
	}

	/// <summary>
	/// Unlike the other waiting pages here, this one keeps cancel batch visible during
	/// verification.
	/// </summary>
	internal override bool CancelBatchVisible => true;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
