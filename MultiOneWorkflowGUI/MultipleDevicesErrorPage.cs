/*
 * Shows the error page for more than one connected device, offering the view model's retry
 * command.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Controls;

using Languages;
using Languages.Resources;

using WorkflowActivities.Storage;

internal class MultipleDevicesErrorPage : PageViewBuilderBase
{
	public MultipleDevicesErrorPage(WorkflowStorage storage) : 
		base(storage)
	{
	}

	internal override UserControl PageView
	{
		get
		{
			// The text is a fixed localized string prefixed through
			// Languages.PrefixWithErrorNumber. Storage is passed to the view model, but its
			// GuiMessage does not contribute to the text.
			var viewModel = new GenericViewModel(
				Storage,
				ViewFeedbackType.Error,
				Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.IdentificationErrorMultipleDevicesView_MultipleDevicesConnected),
				Visibility.Visible
			);

			return BuildViewWithRetry(viewModel, viewModel.RetryCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
