using CommLayerInterface;

namespace DaliCommunicationModule
{
    /// <summary>
    /// A control gear found on the bus: its addresses, and once read its device type and identity.
    /// </summary>
    public class DaliDevice : DeviceIdentity
    {
        /// <summary>
        /// 0-63, or null when the gear has none.
        /// </summary>
        public byte? ShortAddress { get; set; }

        public uint RandomAddress { get; set; }

        /// <summary>
        /// The answer to QUERY DEVICE TYPE: the type (6 for LED gear), 0xFF for several types, or
        /// null when it did not answer.
        /// </summary>
        public byte? DeviceType { get; set; }
    }
}
