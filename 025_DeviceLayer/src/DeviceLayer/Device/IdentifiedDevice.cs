using CommLayerInterface;

namespace DeviceLayer.Device
{
    /// <summary>
    /// The device a run works on, as identification found it: its name, and its identity read from
    /// the device (for a DALI gear a DaliDevice, with its short address).
    /// </summary>
    public class IdentifiedDevice
    {
        public string DisplayName { get; set; }

        public DeviceIdentity Identity { get; set; }
    }
}
