/*
 * Shows a success label once a batch has finished. The view is built by BuildLabelView, which
 * receives only the view model, so no command is passed in.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;
using Languages.Resources;

using WorkflowActivities.Storage;

internal class FinishBatchPage : PageViewBuilderBase
{
	public FinishBatchPage(WorkflowStorage storage): 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// This is the only page in this set that uses ViewFeedbackType.Success, and it pairs
			// it with the fixed FinishBatchView_FinishBatch text.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Success,
				WorkflowStrings.FinishBatchView_FinishBatch,
				Visibility.Hidden
			);
			
			return BuildLabelView(viewModel);
		}
	}

	/// <summary>
	/// Cancel batch stays visible; finishing again is hidden since the batch is done.
	/// </summary>
	internal override bool CancelBatchVisible => true;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => false;
}
