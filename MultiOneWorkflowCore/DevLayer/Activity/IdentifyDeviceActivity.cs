/*
 * Finds exactly one device for the selected communication type and checks that it can be addressed
 * and read. When a supported list is loaded, it also checks the device's GTIN against it. It then
 * stores the device, with a display name, as the storage's identified device. Storage.ReadDevice
 * is cleared first, so after any failure it stays null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using DeviceLayer.Device;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Finds the one device: on the DALI bus (giving it a short address when it has none) or in the
    /// NFC reader's field; reads its identity and checks it against the supported devices, when a
    /// list of them is given.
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
            // Cleared before the search so that a device from an earlier run can't survive a
            // failed identification.
            Storage.ReadDevice = null;
            // For NFC the list holds at most the one tag in the field; for DALI it holds every
            // device the bus search returns, so both paths share the count checks below.
            var devices = Storage.CommunicationType == CommType.Nfc
                ? (Nfc.IsTagPresent() ? new List<DeviceIdentity> { Nfc.ReadIdentity() } : new List<DeviceIdentity>())
                : Dali.FindDevices(true).Cast<DeviceIdentity>().ToList();
            if (devices.Count == 0)
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_NODEVICE_MOREINFO, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound);
            }

            if (devices.Count > 1)
            {
                return Fail(Step.IdentificationErrorMultipleDevices, ErrorCode.DL_IDENTIFYDEVICE_MULTIPLEDEVICESFOUND, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound);
            }

            var device = devices[0];
            var gear = device as DaliDevice;
            // A DALI gear still fails when it has no short address or its identity can't be read
            // through it; a non-DALI identity is taken as already read. A null entry, such as a
            // null identity read from a present tag, fails here too.
            if (device == null || (gear != null && (gear.ShortAddress == null || !Dali.ReadIdentity(gear))))
            {
                return Fail(Step.IdentificationErrorNoDevices, ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_PROTOCOL, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover);
            }

            // The match below is exact string equality with the supported entry's Gtin attribute,
            // so that attribute must be written in the same invariant-culture form.
            var gtin = device.Gtin.ToString(CultureInfo.InvariantCulture);
            var supported = Storage.SupportedDevicesCollection?.Devices.FirstOrDefault(d => d.Gtin == gtin);
            // With no supported list every device is accepted; with a list, a GTIN missing from it
            // fails.
            if (Storage.SupportedDevicesCollection != null && supported == null)
            {
                return Fail(Step.IdentificationErrorUnsupportedDevice, ErrorCode.DL_IDENTIFYDEVICE_UNSUPPORTEDDEVICE, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice);
            }

            // The name comes from the supported entry, or is "GTIN " plus the number when no list
            // is loaded.
            Storage.ReadDevice = new IdentifiedDevice { DisplayName = supported?.Name ?? "GTIN " + gtin, Identity = device };
            Storage.CurrentStep = Step.IdentificationDone;
            Log("Device " + Storage.ReadDevice.DisplayName + " found.");
            return new SuccessPurpose();
        }
    }
}
