using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeviceLayer.Device;
using FeatureGenerics.ViewModel;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// The data of the programmed device as the exporters take it: a Device group (name,
    /// identity) and a Features group (the features read back, as hexadecimal).
    /// </summary>
    internal static class DeviceData
    {
        public static SerializedFeatureItemData Device(IdentifiedDevice device, bool includeSerialNumber)
        {
            var identity = device.Identity;
            var group = Group("Device",
                Item("Name", device.DisplayName),
                Item("GTIN", identity.Gtin.ToString(CultureInfo.InvariantCulture)),
                Item("Firmware version", identity.FirmwareVersion),
                Item("Hardware version", identity.HardwareVersion));
            if (includeSerialNumber)
            {
                group.ItemValues.Add(Item("Serial number", identity.SerialNumber.ToString(CultureInfo.InvariantCulture)));
            }

            return group;
        }

        public static SerializedFeatureItemData Features(IdentifiedDevice device)
        {
            return Group("Features", device.Features.Select(feature => Item(feature.FeatureId + feature.FeatureIdExtension, feature.Value)).ToArray());
        }

        public static SerializedFeatureItemData Group(string name, params SerializedFeatureItemData[] items)
        {
            return new SerializedFeatureItemData { ItemName = name, ItemValues = items.ToList() };
        }

        public static SerializedFeatureItemData Item(string name, string value)
        {
            return new SerializedFeatureItemData { ItemName = name, ItemValue = value ?? string.Empty };
        }

        /// <summary>
        /// The device and its features, as the CityTouch and EcoFactorylink exports write them.
        /// </summary>
        public static List<SerializedFeatureItemData> Of(IdentifiedDevice device)
        {
            return new List<SerializedFeatureItemData> { Device(device, true), Features(device) };
        }

        /// <summary>
        /// The file name for the device's data: its GTIN and serial number.
        /// </summary>
        public static string FileName(IdentifiedDevice device)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", device.Identity.Gtin, device.Identity.SerialNumber);
        }
    }
}
