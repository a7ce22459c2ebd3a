using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Asks for the project-specific label data (SpecificLabelDataValue1 and 2), once per file:
    /// waiting for the user, it goes on when the page has set them; else the storage holds them.
    /// </summary>
    public class AddSpecificLabelDataActivity : ActivityBase
    {
        public AddSpecificLabelDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return WaitForUserInput ? PurposeOf(WaitForUserAction(Step.AddSpecificLabelData)) : new SuccessPurpose();
        }
    }
}
