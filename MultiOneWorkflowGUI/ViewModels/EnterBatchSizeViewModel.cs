/*
 * A view model for entering a batch size. BatchSize reads and writes WorkflowStorage.BatchSize
 * directly, so the value lives in the shared storage rather than in this object. The feedback type
 * and status text pass straight to GenericViewModel.
 */
namespace MultiOneWorkflowGUI.ViewModels
{
    using MultiOneWorkflowGUI.Services.Views;
    using WorkflowActivities.Storage;

    public class EnterBatchSizeViewModel : GenericViewModel
    {
        public EnterBatchSizeViewModel(
            WorkflowStorage workflowStorage,
            ViewFeedbackType feedbackType,
            string statusText)
            : base(
                storage: workflowStorage, 
                feedbackType: feedbackType,
                statusText: statusText)
        {
        }

        public uint BatchSize
        {
            get
            {
                return this.Storage.BatchSize;
            }

            set
            {
                this.Storage.BatchSize = value;
            }
        }
    }
}
