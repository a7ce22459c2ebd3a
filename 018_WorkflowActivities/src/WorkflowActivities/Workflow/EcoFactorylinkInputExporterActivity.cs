using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Exports the data of a written device for EcoFactorylink.
    /// </summary>
    public class EcoFactorylinkInputExporterActivity : ActivityBase
    {
        public EcoFactorylinkInputExporterActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the EcoFactorylink export");
        }
    }
}
