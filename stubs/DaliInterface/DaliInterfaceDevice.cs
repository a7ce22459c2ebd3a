// Stands in for a DALI interface plugged into a port of this PC (the LCN9600 serial interface, or a
// USB DALI interface), with its driver, and for the DALI bus behind it with the control gear wired
// to it. The interfaces, their ports and the gear on each bus come from the file named by the
// environment variable DALI_INTERFACE_BUS, one interface per line:
//     <interface> <port> <gear> <gear> ...
// each gear written <GTIN>:<serial number>[:<device type>[:<short address>]] (device type 6 and no
// short address when left out), for example "LCN9600 COM3 8711500000003:1001 8711500000003:1002:6:5".
// A line with no gear is an interface on an empty bus. Without the variable there is one LCN9600
// on COM3 with one factory-new gear. The gear keep their state for the life of the process; a test
// that wants fresh gear names a new file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaliInterface
{
    public class DaliInterfaceDevice
    {
        public const string BusVariable = "DALI_INTERFACE_BUS";
        public const int NoAnswer = -1;
        public const int Collision = -2;
        private const string DefaultBus = "LCN9600 COM3 8711500000003:1001";
        private static readonly Dictionary<string, List<ControlGear>> Buses = new Dictionary<string, List<ControlGear>>();
        private readonly List<ControlGear> _bus;

        private DaliInterfaceDevice(string name, string port, List<ControlGear> bus)
        {
            Name = name;
            UniqueId = name + "-" + port.ToUpperInvariant();
            _bus = bus;
        }

        public string Name { get; }

        public string UniqueId { get; }

        public string HardwareVersion { get; } = "1.0";

        public string FirmwareVersion { get; } = "2.3";

        /// <summary>
        /// The ports where an interface of this kind is plugged in.
        /// </summary>
        public static string[] FindPorts(string interfaceName)
        {
            return StandInSetting.Read(BusVariable, DefaultBus).Where(f => f.Length > 1 && f[0] == interfaceName).Select(f => f[1]).ToArray();
        }

        /// <summary>
        /// Opens the interface of this kind on the port (named without regard to case), or gives
        /// null when there is none.
        /// </summary>
        public static DaliInterfaceDevice Open(string interfaceName, string port)
        {
            var fields = StandInSetting.Read(BusVariable, DefaultBus)
                .FirstOrDefault(f => f.Length > 1 && f[0] == interfaceName && string.Equals(f[1], port, StringComparison.OrdinalIgnoreCase));
            if (fields == null)
            {
                return null;
            }

            var bus = StandInSetting.Device(Buses, BusVariable, string.Join(" ", fields), () => fields.Skip(2).Select(ControlGear.Parse).ToList());
            return new DaliInterfaceDevice(interfaceName, fields[1], bus);
        }

        /// <summary>
        /// Sends a 16-bit forward frame to every gear on the bus and gives the backward frame
        /// (0-255), NoAnswer, or Collision when gear answered differently at once. Equal answers
        /// from several gear overlap into one, as on a real bus.
        /// </summary>
        public int Transmit(ushort frame)
        {
            lock (_bus)
            {
                var answers = _bus.Select(g => g.Receive(frame)).Where(a => a != NoAnswer).Distinct().ToList();
                return answers.Count == 0 ? NoAnswer : answers.Count == 1 ? answers[0] : Collision;
            }
        }
    }
}
