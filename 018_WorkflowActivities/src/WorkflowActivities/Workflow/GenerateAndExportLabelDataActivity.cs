using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Writes the label data of the device to the label data folder.
    /// </summary>
    public class GenerateAndExportLabelDataActivity : ActivityBase
    {
        public GenerateAndExportLabelDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the label data export");
        }
    }
}
