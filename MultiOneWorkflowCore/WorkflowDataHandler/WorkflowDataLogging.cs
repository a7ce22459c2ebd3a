/*
 * Defines the XML shape of a data-logging record: a Datalogging root holding one Device with its
 * info, its raw feature XML and the configuration data of the run. The constructors create Device,
 * DeviceInfo and ConfigurationData, so a fresh object already has that skeleton. BatchInfo,
 * CustomFields and WorkflowConfiguration start null, and XmlSerializer leaves null reference
 * elements out of the output.
 */
namespace WorkflowDataHandler
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Datalogging
    {

        public Datalogging()
        {
            this.Device = new DataloggingDevice();
        }

        public DataloggingDevice Device
        {
            get;
            set;
        }

        /// <summary>
        /// Written as an attribute on the root element rather than as a child element; being a
        /// byte, it is limited to 0 to 255.
        /// </summary>
        [XmlAttribute()]
        public byte Version
        {
            get;
            set;
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingDevice
    {
        public DataloggingDevice()
        {
            this.DeviceInfo = new DataloggingDeviceInfo();
            this.ConfigurationData = new DataloggingConfigurationData();
        }

        public DataloggingDeviceInfo DeviceInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Features are kept as raw XML nodes, so their content is passed through without a typed
        /// model, with items named Feature under the Features element.
        /// </summary>
        [XmlArrayItem("Feature", IsNullable = false)]
        public System.Xml.XmlNode[] Features
        {
            get;
            set;
        }

        public DataloggingConfigurationData ConfigurationData
        {
            get;
            set;
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingDeviceInfo
    {
        public DataloggingDeviceInfo()
        {
        }

        /// <summary>
        /// Defaulting to an empty string makes the serializer emit an empty element instead of
        /// leaving it out.
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        public string DeviceVersion { get; set; } = string.Empty;

        public string HardwareVersion { get; set; } = string.Empty;

        public string FirmwareRevision { get; set; } = string.Empty;

        public string DeviceIdentifier { get; set; } = string.Empty;

        public string TwelveNc { get; set; } = string.Empty;
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingConfigurationData
    {
        /// <summary>
        /// Held as a string, so any date format is kept exactly as given and is never parsed.
        /// </summary>
        public string DateTime
        {
            get;
            set;
        }

        public string SchedulerFile
        {
            get;
            set;
        }

        public string FeatureFileLocation
        {
            get;
            set;
        }

        public DevLayer.Activity.ConfigurationResult ConfigurationResult
        {
            get;
            set;
        }

        public CommLayerInterface.CommType Protocol
        {
            get;
            set;
        }

        /// <summary>
        /// Not created by the constructor; the caller must assign it, or the element is left out.
        /// </summary>
        public DataloggingBatchInfo BatchInfo
        {
            get;
            set;
        }

        public DataloggingCustomFields CustomFields
        {
            get;
            set;
        }

        public DataloggingWorkflowConfiguration WorkflowConfiguration
        {
            get;
            set;
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingBatchInfo
    {

        public uint BatchSize
        {
            get;
            set;
        }

        public uint BatchProgress
        {
            get;
            set;
        }

    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingCustomFields
    {
        public DataloggingCustomFields()
        {

        }

        public string CustomField1 { get; set; } = string.Empty;

        public string CustomField2 { get; set; } = string.Empty;
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DataloggingWorkflowConfiguration
    {
        public DataloggingWorkflowConfiguration()
        {

        }

        public string WorkflowVersion { get; set; } = string.Empty;

        public string WorkflowType { get; set; } = string.Empty;

        public string FileLocation { get; set; } = string.Empty;

        /// <summary>
        /// These flags are strings that default to the text "false", so each is serialized as
        /// literal text rather than as an XML boolean.
        /// </summary>
        public string Verify { get; set; } = "false";

        public string IdentifyAlways { get; set; } = "false";

        public string MultiDevice { get; set; } = "false";

        public string CommissionAll { get; set; } = "false";

        public string CheckDevicemodel { get; set; } = "false";

        public string DaliFactoryNew { get; set; } = "false";

        public string CheckDevicePresent { get; set; } = "false";
    }
}
