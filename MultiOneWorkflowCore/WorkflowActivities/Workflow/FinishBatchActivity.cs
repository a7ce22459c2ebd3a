using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Reports the finished batch; waiting for the user, until the page is confirmed.
    /// </summary>
    public class FinishBatchActivity : ActivityBase
    {
        public FinishBatchActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.BatchProgress = 0;
            return WaitForUserInput ? PurposeOf(WaitForUserAction(Step.FinishBatch)) : new SuccessPurpose();
        }
    }
}
