using ActivitiesInterface;
using DaliCommunicationModule;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Deletes the short address of the gear, unless the workflow commissions the devices (keeps
    /// them addressed); from then on the gear is reached by broadcast.
    /// </summary>
    public class ResetShortAddressActivity : ActivityBase
    {
        public ResetShortAddressActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.ResetShortAddress;
            if (Storage.WorkflowConfiguration.CommissionAll)
            {
                return new SuccessPurpose();
            }

            var device = (DaliDevice)Storage.ReadDevice.Identity;
            if (!Dali.ResetShortAddress(DaliAddress))
            {
                var message = "The short address " + device.ShortAddress + " of the device cannot be deleted.";
                return Fail(Step.ResetShortAddress, message, message);
            }

            device.ShortAddress = null;
            return new SuccessPurpose();
        }
    }
}
