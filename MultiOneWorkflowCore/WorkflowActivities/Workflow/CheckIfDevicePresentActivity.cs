using ActivitiesInterface;
using DaliCommunicationModule;
using DeviceLayer.Device;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// For the next device of a run that does not identify each one: opens the DALI interface and
    /// checks that one and only one gear is on the bus, which becomes the device of the run (its
    /// identity read from memory bank 0, by broadcast when it has no short address).
    /// </summary>
    public class CheckIfDevicePresentActivity : ActivityBase
    {
        public CheckIfDevicePresentActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.CheckIfDevicePresent;
            var devices = Dali.Connect(Storage.SelectedInterface, Storage.SelectedPort) ? Dali.FindDevices(false) : null;
            if (devices?.Count != 1)
            {
                var message = "Not one and only one device is connected.";
                return Fail(Step.DeviceNotPresent, message, message);
            }

            var device = devices[0];
            var bank0 = Dali.ReadMemory(device.ShortAddress ?? DaliCommHandler.Broadcast, 0, 0, 0x1B);
            if (bank0 != null)
            {
                device.ReadMemoryBank0(bank0);
            }

            Storage.ReadDevice = new IdentifiedDevice { DisplayName = Storage.ReadDevice?.DisplayName, Identity = device };
            return new SuccessPurpose();
        }
    }
}
