// Stands in for the DALI bus adapters that DaliFactory opens and for the LichtVision DALI
// sniffer that DaliSnifferFactory opens, with one DALI bus behind them and the control gear on it
// (the gear of stubs/DaliBuster2). Each is opened by its resource string:
//   DALI_TCP::127.0.0.1        the TCP gateway: a server on this machine's port 56789
//   DIGIDIM_DALI::COM5, DYNA_VISION_DALI::COM5, USB_DYNA_VISION_DALI::COM5, LICHTVISION_GATEWAY::COM5,
//   DALI_BM::COM5, DALI_SERIAL_TEST::COM5
//                              a serial adapter on a line linked as COM5 in the working directory
//                              (stubs/SerialLine), speaking that adapter's bytes
//   LICHTVISION_SNIFFER::COM6  the sniffer: a line on which each frame on the bus is written as
//                              the sniffer writes it
// Gear are written "new" (no short address) or by short address, with ":8" for colour gear
// (device type 8). Frames reach the gear as they come; a frame sent twice within 100 ms counts
// as sent twice. Differing answers from several gear at once collide.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Stubs.DaliBuster2;

namespace Stubs.DaliAdapters
{
    public sealed class DaliAdapterBus : IDisposable
    {
        public const int NoAnswer = -1, Collision = -2;
        readonly List<ControlGear> gear;
        readonly List<IDisposable> ends = new List<IDisposable>();
        readonly List<Serial> sniffers = new List<Serial>();
        readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// Starts the adapters and sniffers the resource strings name on one bus with the gear.
        /// </summary>
        public DaliAdapterBus(IEnumerable<string> resources, IEnumerable<string> gear)
        {
            this.gear = gear.Select(g => g.Split(':')).Select(g => new ControlGear(g[0] == "new" ? (byte)255 : byte.Parse(g[0]), g.Length > 1 ? byte.Parse(g[1]) : (byte)6)).ToList();
            foreach (string resource in resources)
            {
                string kind = resource.Substring(0, resource.IndexOf("::")), port = resource.Substring(kind.Length + 2);
                if (kind == "DALI_TCP")
                    ends.Add(new TcpGateway(this, IPAddress.Parse(port)));
                else if (kind == "LICHTVISION_SNIFFER")
                {
                    var sniffer = new Serial(port, line => line.Read(1));
                    ends.Add(sniffer);
                    sniffers.Add(sniffer);
                }
                else
                    ends.Add(SerialAdapters.Start(kind, port, this));
            }
        }

        /// <summary>
        /// Puts a 16-bit forward frame on the bus; gives the gear's answer, NoAnswer or Collision.
        /// </summary>
        public int Transmit(int frame)
        {
            lock (gear)
            {
                ulong time = (ulong)(clock.ElapsedTicks * 1000000 / Stopwatch.Frequency);
                var answers = gear.Select(g => g.Receive(frame, time)).Where(a => a >= 0).Distinct().ToList();
                int answer = answers.Count == 0 ? NoAnswer : answers.Count == 1 ? answers[0] : Collision;
                string now = DateTime.Now.ToString("HH:mm:ss,fff");
                string text = now + string.Format("  -->  ${0:x2} ${1:x2}  -  {2}\r\n", frame >> 8, frame & 0xFF, Describe(frame >> 8))
                              + (answer == Collision ? now + "  Framing Error\r\n" : answer >= 0 ? now + string.Format("  <--  ${0:x2}\r\n", answer) : "");
                foreach (Serial sniffer in sniffers)
                    sniffer.Line.Write(text);
                return answer;
            }
        }

        static string Describe(int address)
        {
            if (address >= 0xA1 && address <= 0xCB && (address & 1) == 1)
                return "special command";
            string target = address >= 0xFE ? "broadcast" : address >= 0xFC ? "broadcast unaddressed"
                          : (address & 0x80) == 0 ? "short address " + (address >> 1) : "group " + (address >> 1 & 0x0F);
            return target + ((address & 1) == 0 ? ", arc power" : ", command");
        }

        public void Dispose()
        {
            foreach (IDisposable end in ends)
                end.Dispose();
        }

        /// <summary>
        /// Starts the bus from a command line: resource strings and gear, as above; runs until
        /// its input ends.
        /// </summary>
        public static void Run(string[] args)
        {
            using (new DaliAdapterBus(args.Where(a => a.Contains("::")), args.Where(a => !a.Contains("::"))))
            {
                Console.WriteLine("DALI bus stand-in: " + string.Join(" ", args) + " (stop with Ctrl-D)");
                while (Console.In.ReadLine() != null) { }
            }
        }

        /// <summary>A serial line and the adapter or sniffer on its end.</summary>
        internal sealed class Serial : IDisposable
        {
            public readonly SerialLine.SerialLine Line;

            public Serial(string port, Action<SerialLine.SerialLine> device)
            {
                Line = new SerialLine.SerialLine(port, line => { while (true) device(line); });
            }

            public void Dispose()
            {
                Line.Dispose();
            }
        }

        /// <summary>
        /// The TCP gateway: takes each two-byte frame a client sends and sends back the answer
        /// byte when the gear answer.
        /// </summary>
        sealed class TcpGateway : IDisposable
        {
            readonly TcpListener listener;

            public TcpGateway(DaliAdapterBus bus, IPAddress address)
            {
                listener = new TcpListener(address, 56789);
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            Socket client = listener.AcceptSocket();
                            new Thread(() => Serve(bus, client)) { IsBackground = true }.Start();
                        }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true }.Start();
            }

            static void Serve(DaliAdapterBus bus, Socket client)
            {
                var frame = new byte[2];
                try
                {
                    while (client.Receive(frame, 0, 1, SocketFlags.None) == 1 && client.Receive(frame, 1, 1, SocketFlags.None) == 1)
                    {
                        int answer = bus.Transmit(frame[0] << 8 | frame[1]);
                        if (answer >= 0)
                            client.Send(new[] { (byte)answer });
                    }
                }
                catch (SocketException) { }
                client.Close();
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
