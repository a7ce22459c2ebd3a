using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Makes the device factory new.
    /// </summary>
    public class DaliFactoryNewActivity : ActivityBase
    {
        public DaliFactoryNewActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
