/*
 * Sets the storage's configuration result to Success for the current device. DataLoggingActivity
 * writes that value into the device's record, then resets it to Unknown.
 */
using ActivitiesInterface;
using DevLayer.Activity;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Records that the device's configuration went through, for its data-logging record.
    /// </summary>
    public class AssignConfigurationResultActivity : ActivityBase
    {
        public AssignConfigurationResultActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.AssignConfigurationResult;
            // Overwrites whatever value was there, Failure included.
            Storage.ConfigurationResult = ConfigurationResult.Success;
            return new SuccessPurpose();
        }
    }
}
