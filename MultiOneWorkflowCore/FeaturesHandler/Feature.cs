using System.Xml.Serialization;

namespace FeaturesHandler
{
    /// <summary>
    /// One feature: its id (and extension, for a feature the device has more than once), where it
    /// lies in the device's memory, and its value: the hexadecimal text of the file, and the bytes
    /// ConvertFeatureData makes of it or a read gets from the device.
    /// </summary>
    public class Feature : IFeatureInfo
    {
        [XmlAttribute]
        public string FeatureId { get; set; }

        [XmlAttribute]
        public string FeatureIdExtension { get; set; }

        [XmlAttribute]
        public byte Bank { get; set; }

        [XmlAttribute]
        public byte Location { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlIgnore]
        public byte[] Data { get; set; }
    }
}
