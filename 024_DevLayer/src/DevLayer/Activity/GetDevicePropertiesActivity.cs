using ActivitiesInterface;
using DaliCommunicationModule;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Reads the identity (memory bank 0) and device type of the identified device again, so the
    /// properties are those the device holds now.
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
            if (!Dali.ReadIdentity((DaliDevice)Storage.ReadDevice.Identity))
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_PROTOCOL, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover);
            }

            return new SuccessPurpose();
        }
    }
}
