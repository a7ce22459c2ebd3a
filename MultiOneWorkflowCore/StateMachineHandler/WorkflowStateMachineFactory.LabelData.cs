using WorkflowActivities.Storage;

namespace StateMachineHandler
{
    internal partial class WorkflowStateMachineFactory
    {
        /// <summary>
        /// Whether the run asks the user for specific label data: for the labels or for the
        /// data-logging records.
        /// </summary>
        private static bool RequiresSpecificLabelData(WorkflowStorage workflowStorage)
        {
            return workflowStorage.LabelPrintingSpecificData || workflowStorage.DataLoggingSpecificData;
        }
    }
}
