using System.Collections.Generic;
using System.Xml.Serialization;

namespace DeviceLayer.Device
{
    /// <summary>
    /// The devices a workflow may program, read from the supported-devices file:
    /// &lt;SupportedDevices&gt;&lt;Device Name="..." Gtin="..." /&gt;...&lt;/SupportedDevices&gt;.
    /// </summary>
    [XmlRoot("SupportedDevices")]
    public class SupportedDevicesCollection
    {
        [XmlElement("Device")]
        public List<SupportedDevice> Devices { get; set; } = new List<SupportedDevice>();
    }

    public class SupportedDevice
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Gtin { get; set; }
    }
}
