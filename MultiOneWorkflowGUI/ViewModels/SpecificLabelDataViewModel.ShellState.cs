/*
 * SetShellFlags writes three visibility values on the view model, and ViewStateName returns a
 * fixed name from ViewStateNames.
 */
using MultiOneWorkflowGUI.Services.Views;
using Utility;
using WorkflowActivities.Storage;

namespace MultiOneWorkflowGUI.ViewModels
{
	/// <summary>
	/// The specific-label-data page's shell flags and view-state name.
	/// </summary>
	partial class SpecificLabelDataViewModel
	{
		private void SetShellFlags()
		{
			FileLocationVisibility = Visibilities.Collapsed;
			CancelBatchVisibility = Visibilities.Visible;
            FinishBatchVisibility = Visibilities.Collapsed;
		}

		/// <summary>
		/// The name is a constant, so it is the same for every instance and does not change with
		/// storage.
		/// </summary>
		public override string ViewStateName
		{
			get { return ViewStateNames.SpecificLabelDataView; }
		}
	}
}
