using ActivitiesInterface;
using DaliCommunicationModule;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Reads the identity (memory bank 0, and a DALI gear's device type) of the identified device
    /// again, so the properties are those the device holds now.
    /// </summary>
    public class GetDevicePropertiesActivity : ActivityBase
    {
        public GetDevicePropertiesActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.GetDeviceProperties;
            var gear = Storage.ReadDevice.Identity as DaliDevice;
            var identity = gear == null ? Nfc.ReadIdentity() : (Dali.ReadIdentity(gear) ? gear : null);
            if (identity == null)
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_PROTOCOL, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover);
            }

            Storage.ReadDevice.Identity = identity;
            return new SuccessPurpose();
        }
    }
}
