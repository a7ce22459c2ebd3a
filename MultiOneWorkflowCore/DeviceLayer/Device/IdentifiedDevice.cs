using System.Collections.Generic;
using CommLayerInterface;
using FeaturesHandler;

namespace DeviceLayer.Device
{
    /// <summary>
    /// The device a run works on, as identification found it: its name, and its identity read from
    /// the device (for a DALI gear a DaliDevice, with its short address), and its features once read.
    /// </summary>
    public class IdentifiedDevice
    {
        public string DisplayName { get; set; }

        public DeviceIdentity Identity { get; set; }

        /// <summary>
        /// The features read back from the device.
        /// </summary>
        public List<Feature> Features { get; set; } = new List<Feature>();
    }
}
