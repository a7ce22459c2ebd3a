/*
 * A workflow step that makes the gear at DaliAddress factory new (RESET) when the configuration
 * asks for it.
 */
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// When the workflow asks for it, makes the gear factory new (RESET).
    /// </summary>
    public class DaliFactoryNewActivity : ActivityBase
    {
        public DaliFactoryNewActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.DaliFactoryNew;
            // With DaliFactoryNew off, the && skips Reset, so no RESET is sent and the step
            // succeeds; only a Reset that returns false fails it.
            if (Storage.WorkflowConfiguration.DaliFactoryNew && !Dali.Reset(DaliAddress))
            {
                var message = "The device does not report its reset state after RESET.";
                return Fail(Step.DaliFactoryNew, message, message);
            }

            return new SuccessPurpose();
        }
    }
}
