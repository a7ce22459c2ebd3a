/*
 * Builds the error page shown for a short-address collision. Each read of PageView creates a
 * GenericViewModel holding the collision message, with an error number prefixed, and pairs it with
 * a label-and-proceed view. The batch controls hide cancel and file location and show finish
 * batch.
 */
using System.Windows;
using System.Windows.Controls;

using Languages;
using Languages.Resources;

using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

/// <summary>
/// Shown when identification finds devices colliding on a short address; the user may only proceed.
/// </summary>
internal class CollisionNotificationPage : PageViewBuilderBase
{
	public CollisionNotificationPage(WorkflowStorage storage) :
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
				ViewFeedbackType.Error,
				Languages.Languages.PrefixWithErrorNumber(
					WorkflowStrings.IdentificationCollisionOnShortAddressView_CollisionNotification
				),
				Visibility.Visible
			);

			// The proceed button is bound to the same view model's ProceedCommand, so the instance
			// that supplies the message also handles proceeding.
			return BuildLabelWithProceedView(
				viewModel,
				viewModel.ProceedCommand
			);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => false;

	internal override bool FinishBatchVisible => true;
}
