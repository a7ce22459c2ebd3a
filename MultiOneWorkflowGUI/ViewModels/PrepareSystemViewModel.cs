using WorkflowActivities.Storage;
using WorkflowDataHandler;
namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// A bind-able view model for the prepare-system page.
    /// </summary>
    // do not remove, this class is inherited in another project.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "This class is also inherited by another project.")]
    public class PrepareSystemViewModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrepareSystemViewModel"/> class.
        /// </summary>
        /// <param name="storage">The Workflow storage.</param>
        public PrepareSystemViewModel(WorkflowStorage storage)
            : base(storage)
        {
            // Connection settings are edited only when the workflow is at the PrepareSampleCarrier
            // step; on any other step the constructor does nothing beyond the base setup.
            if (storage.CurrentStep == Step.PrepareSampleCarrier)
            {
                var coordinator = new ConnectionSettingsCoordinator();
                // Runs during construction, so any editing it performs finishes before the caller
                // gets the view model back.
                coordinator.EditConnectionSettings(storage);
            }
        }
    }
}
