using System.Collections.Generic;
using System.Xml.Serialization;

namespace FeaturesHandler
{
    /// <summary>
    /// A feature file: the device it is meant for and the features to write to it, each as the
    /// bytes of a memory bank from a location on, given in hexadecimal:
    /// &lt;FeatureConfigFileData&gt;
    ///   &lt;DeviceInfo DeviceName="..." DeviceVersion="..." Gtin="..." /&gt;
    ///   &lt;Feature FeatureId="..." Bank="1" Location="3" Value="02BC" /&gt;...
    /// &lt;/FeatureConfigFileData&gt;
    /// </summary>
    [XmlRoot("FeatureConfigFileData")]
    public class FeatureConfigFileData
    {
        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();

        [XmlElement("Feature")]
        public List<Feature> Features { get; set; } = new List<Feature>();
    }

    public class DeviceInfo
    {
        [XmlAttribute]
        public string DeviceName { get; set; }

        [XmlAttribute]
        public string DeviceVersion { get; set; }

        /// <summary>
        /// The GTIN of the device the file is meant for; empty for any device.
        /// </summary>
        [XmlAttribute]
        public string Gtin { get; set; }
    }
}
