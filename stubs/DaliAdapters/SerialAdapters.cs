// Part of the stand-in for the DALI bus adapters (see DaliAdapterBus.cs): the six serial adapters,
// each taking its requests off its line and answering with the bus's outcome in its own bytes, as
// the adapter classes of DraviRix.Dali read them.
using System;
using System.Linq;

namespace Stubs.DaliAdapters
{
    internal static class SerialAdapters
    {
        const int NoAnswer = DaliAdapterBus.NoAnswer, Collision = DaliAdapterBus.Collision;

        public static DaliAdapterBus.Serial Start(string kind, string port, DaliAdapterBus bus)
        {
            switch (kind)
            {
                case "DIGIDIM_DALI": return new DaliAdapterBus.Serial(port, line => Digidim(line, bus));
                case "DYNA_VISION_DALI": return new DaliAdapterBus.Serial(port, line => DynaVision(line, bus));
                case "USB_DYNA_VISION_DALI": return new DaliAdapterBus.Serial(port, line => UsbDynaVision(line, bus));
                case "LICHTVISION_GATEWAY": return new DaliAdapterBus.Serial(port, line => LichtVisionGateway(line, bus));
                case "DALI_BM": return new DaliAdapterBus.Serial(port, line => DaliBm(line, bus));
                case "DALI_SERIAL_TEST": return new DaliAdapterBus.Serial(port, line => SerialTest(line, bus));
            }
            throw new ArgumentException("No DALI adapter stand-in for " + kind);
        }

        /// <summary>
        /// 03, 51 (once) or D1 (twice), plus 4 for a query, address, data; answers length and
        /// status: 01 64 done, 02 6D and the answer, 02 6C 00 a collision.
        /// </summary>
        static void Digidim(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(4);
            if (request[0] != 0x03)
                return;
            int answer = Send(bus, request[2], request[3], (request[1] & 0x80) != 0);
            line.Write(answer >= 0 ? new byte[] { 0x02, 0x6D, (byte)answer } : answer == Collision ? new byte[] { 0x02, 0x6C, 0x00 } : new byte[] { 0x01, 0x64 });
        }

        /// <summary>Address, data; answers the answer and AA, or 00 00 for none.</summary>
        static void DynaVision(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(2);
            int answer = Send(bus, request[0], request[1], false);
            line.Write(answer >= 0 ? new byte[] { (byte)answer, 0xAA } : new byte[] { 0x00, 0x00 });
        }

        /// <summary>C0, address, data; answers the data and C0, 00 A0 for none, 00 FF a collision.</summary>
        static void UsbDynaVision(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(3);
            if (request[0] != 0xC0)
                return;
            int answer = Send(bus, request[1], request[2], false);
            line.Write(answer >= 0 ? (byte)answer : (byte)0x00, answer >= 0 ? (byte)0xC0 : answer == NoAnswer ? (byte)0xA0 : (byte)0xFF);
        }

        /// <summary>
        /// Send mode (00 auto and F6 once, 21 twice), address, data; answers the receive code and
        /// the data: 00 an answer, 01 timeout, 04 a frame error.
        /// </summary>
        static void LichtVisionGateway(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(3);
            int answer = Send(bus, request[1], request[2], request[0] == 0x21);
            line.Write(answer >= 0 ? (byte)0x00 : answer == NoAnswer ? (byte)0x01 : (byte)0x04, answer >= 0 ? (byte)answer : (byte)0x00);
        }

        /// <summary>
        /// Command, flags, busy, extra, address, data and their XOR; answers status, answer and
        /// their XOR: status 1 an answer, 2 none, 3 with answer 3 a collision. A request whose
        /// check byte is wrong goes unanswered.
        /// </summary>
        static void DaliBm(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(7);
            if (request.Take(6).Aggregate(0, (x, b) => x ^ b) != request[6])
                return;
            int answer = Send(bus, request[4], request[5], false);
            byte status = answer >= 0 ? (byte)1 : answer == NoAnswer ? (byte)2 : (byte)3, data = answer >= 0 ? (byte)answer : answer == NoAnswer ? (byte)0 : (byte)3;
            line.Write(status, data, (byte)(status ^ data));
        }

        /// <summary>Address, data; answers the bare answer byte, nothing otherwise.</summary>
        static void SerialTest(SerialLine.SerialLine line, DaliAdapterBus bus)
        {
            byte[] request = line.Read(2);
            int answer = Send(bus, request[0], request[1], false);
            if (answer >= 0)
                line.Write((byte)answer);
        }

        static int Send(DaliAdapterBus bus, byte address, byte data, bool twice)
        {
            int answer = bus.Transmit(address << 8 | data);
            return twice ? bus.Transmit(address << 8 | data) : answer;
        }
    }
}
