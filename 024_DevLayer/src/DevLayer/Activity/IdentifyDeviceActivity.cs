using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using DeviceLayer.Device;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Finds the one device on the bus (giving it a short address when it has none), reads its
    /// identity and checks it against the supported devices, when a list of them is given.
    /// </summary>
    public class IdentifyDeviceActivity : ActivityBase
    {
        public IdentifyDeviceActivity(WorkflowStorage storage, bool waitForUserInput, bool ignoreWarnings, ApplicationProfile applicationProfile)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.IdentifyDevice;
            Storage.ReadDevice = null;
            var devices = Dali.FindDevices(true);
            if (devices.Count == 0)
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_NODEVICE_MOREINFO, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound);
            }

            if (devices.Count > 1)
            {
                return Fail(Step.IdentificationErrorMultipleDevices, ErrorCode.DL_IDENTIFYDEVICE_MULTIPLEDEVICESFOUND, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound);
            }

            var device = devices[0];
            if (device.ShortAddress == null || !Dali.ReadIdentity(device))
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_PROTOCOL, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover);
            }

            var gtin = device.Gtin.ToString(CultureInfo.InvariantCulture);
            var supported = Storage.SupportedDevicesCollection?.Devices.FirstOrDefault(d => d.Gtin == gtin);
            if (Storage.SupportedDevicesCollection != null && supported == null)
            {
                return Fail(Step.IdentificationErrorUnsupportedDevice, ErrorCode.DL_IDENTIFYDEVICE_UNSUPPORTEDDEVICE, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice);
            }

            Storage.ReadDevice = new IdentifiedDevice { DisplayName = supported?.Name ?? "GTIN " + gtin, Identity = device };
            Storage.CurrentStep = Step.IdentificationDone;
            Log("Device " + Storage.ReadDevice.DisplayName + " found at short address " + device.ShortAddress + ".");
            return new SuccessPurpose();
        }
    }
}
