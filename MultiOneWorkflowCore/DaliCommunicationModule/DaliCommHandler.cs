using System;
using System.Linq;
using CommLayerInterface;
using DaliInterface;

namespace DaliCommunicationModule
{
    /// <summary>
    /// The DALI interfaces of this PC and the bus of the one opened: forward frames out, backward
    /// frames back. The IEC 62386-102 operations built on them are in DaliCommHandler.Gear.cs.
    /// </summary>
    public partial class DaliCommHandler : CommHandler
    {
        /// <summary>
        /// The kinds of interface, in the order of the settings tree: the command line lists the
        /// ports of positions 0 and 25; positions 1-24 are kept for kinds this module has no
        /// driver for, and list no ports.
        /// </summary>
        private static readonly string[] InterfaceNames =
            new[] { "LCN9600" }.Concat(Enumerable.Range(1, 24).Select(i => "Reserved " + i)).Concat(new[] { "USB-DALI" }).ToArray();

        private DaliInterfaceDevice _device;

        /// <summary>
        /// Opens the interface of that kind on that port (storage.SelectedInterface and
        /// SelectedPort); false when it is not there.
        /// </summary>
        public bool Connect(string iface, string port)
        {
            Disconnect();
            _device = iface == null || port == null ? null : DaliInterfaceDevice.Open(iface, port);
            if (_device == null)
            {
                return false;
            }

            SetConnection(iface, port);
            return true;
        }

        public bool IsConnected => _device != null;

        public override void Disconnect()
        {
            if (_device != null)
            {
                _device = null;
                SetConnection(null, null);
            }
        }

        /// <summary>
        /// Sends a 16-bit forward frame (address byte, then opcode or data) and gives the backward
        /// frame. A configuration command is sent twice, as the gear only take it so.
        /// </summary>
        public DaliAnswer Send(ushort frame, bool sendTwice = false)
        {
            if (_device == null)
            {
                throw new InvalidOperationException("The DALI interface is not open.");
            }

            int backward = _device.Transmit(frame);
            if (sendTwice)
            {
                backward = _device.Transmit(frame);
            }

            return backward == DaliInterfaceDevice.NoAnswer ? new DaliAnswer(DaliAnswerKind.NoAnswer, 0)
                : backward == DaliInterfaceDevice.Collision ? new DaliAnswer(DaliAnswerKind.Collision, 0)
                : new DaliAnswer(DaliAnswerKind.Answer, (byte)backward);
        }

        public override string GetApplication() => _device?.Name ?? string.Empty;

        public override string GetApplicationUniqueId() => _device?.UniqueId ?? string.Empty;

        public override string GetHardwareVersion() => _device?.HardwareVersion ?? string.Empty;

        public override string GetVersion() => _device?.FirmwareVersion;

        protected override ItemValue[] FindInterfaces()
        {
            return InterfaceNames.Select(name => Interface(name, DaliInterfaceDevice.FindPorts(name))).ToArray();
        }
    }
}
