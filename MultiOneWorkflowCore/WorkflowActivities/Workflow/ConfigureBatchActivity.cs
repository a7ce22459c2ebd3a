using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Asks for the size of the batch and starts counting its devices; a batch needs at least one
    /// device.
    /// </summary>
    public class ConfigureBatchActivity : ActivityBase
    {
        public ConfigureBatchActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            var purpose = WaitForUserInput ? PurposeOf(WaitForUserAction(Step.EnterBatchSize)) : new SuccessPurpose();
            if (purpose is SuccessPurpose && Storage.BatchSize == 0)
            {
                var message = "The batch size must be at least 1.";
                return Fail(Step.EnterBatchSize, message, message);
            }

            Storage.BatchProgress = 0;
            return purpose;
        }
    }
}
