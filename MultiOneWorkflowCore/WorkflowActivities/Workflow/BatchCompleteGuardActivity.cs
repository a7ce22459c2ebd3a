using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Counts the device just done; with the batch complete it ends with BatchSuccess, else with
    /// Success for the next device.
    /// </summary>
    public class BatchCompleteGuardActivity : ActivityBase
    {
        public BatchCompleteGuardActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.BatchProgress++;
            return Storage.BatchProgress >= Storage.BatchSize ? (object)new BatchSuccessPurpose() : new SuccessPurpose();
        }
    }
}
