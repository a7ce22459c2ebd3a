using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Writes the device data for CityTouch to the given location.
    /// </summary>
    public class CityTouchClientSerializeViewmodelsActivity : ActivityBase
    {
        public CityTouchClientSerializeViewmodelsActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the CityTouch output");
        }
    }
}
