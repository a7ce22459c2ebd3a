using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraviRix;
using DraviRix.Dali;
using DraviRix.DaliBuster2Driver;
using DraviRix.UI_Elements.UserControls;

namespace DaliExample
{
    /// <summary>
    /// Opens the DALI bus the resource string on the command line names (say DIGIDIM_DALI::COM5),
    /// switches the gear on it to their minimum level, asks them whether they are there and for
    /// their level, and shows the frames sent and answered in the frame-scope viewer.
    /// </summary>
    internal static class Program
    {
        private const uint Te = 417;
        private static readonly List<DaliFrame> frames = new List<DaliFrame>();
        private static readonly List<DaliBuster2Edge> edges = new List<DaliBuster2Edge>();

        [STAThread]
        private static int Main(string[] args)
        {
            IDali dali = args.Length == 1 ? DaliFactory.Instance.GetIDali(args[0]) : null;
            if (dali == null)
            {
                Console.Error.WriteLine("Usage: DaliExample.exe <resource string>, for example DIGIDIM_DALI::COM5 or DALI_TCP::127.0.0.1");
                return 1;
            }
            dali.Start();
            var func = new DaliFunctional(dali);
            Send(func, new Dali_RECALL_MIN_LEVEL());
            Send(func, new Dali_QUERY_CONTROL_GEAR());
            Send(func, new Dali_QUERY_ACTUAL_LEVEL());
            dali.Stop();

            var viewer = new UCFramescopeViewer { Dock = DockStyle.Fill };
            var form = new Form { Text = "DALI frames: " + args[0], Width = 1000, Height = 600 };
            form.Controls.Add(viewer);
            form.Load += (s, e) => { viewer.Notify(frames.ToArray()); viewer.Notify(edges.ToArray()); };
            Application.Run(form);
            return 0;
        }

        /// <summary>Sends the command, or the query and prints its answer, and keeps the frames.</summary>
        private static void Send(DaliFunctional func, IDaliObject command)
        {
            string name = DaliUtils.ToString(command);
            int answer = -1;
            if (!command.Query)
                Console.WriteLine("{0}: {1}", name, func.Command(command) ? "sent" : "not sent");
            else
            {
                answer = func.Query(command);
                Console.WriteLine("{0}: {1}", name, answer >= 0 ? answer.ToString() : answer == -1 ? "no answer" : answer == -2 ? "collision" : "failed (" + answer + ")");
            }
            AddFrame(command.Address, command.Opcode);
            if (answer >= 0)
                AddFrame((byte)answer);
        }

        /// <summary>
        /// A frame as it goes on the bus: each bit two halves of TE, a 1 low then high and a 0
        /// high then low, after a start bit.
        /// </summary>
        private static void AddFrame(params byte[] data)
        {
            ulong start = edges.Count == 0 ? 1000 : edges.Last().Timestamp + 22 * Te;
            frames.Add(new DaliFrame { Id = frames.Count + 1, Time = DateTime.Now, Timestamp = start, FrameLength = (uint)(data.Length * 8 + 1) * 2 * Te,
                                       NumberOfBytes = (byte)data.Length, NumberOfBitsInLastByte = 8, Data = data });
            var bits = new[] { true }.Concat(data.SelectMany(b => Enumerable.Range(0, 8).Select(i => (b >> (7 - i) & 1) == 1))).ToList();
            bool high = true;
            for (int half = 0; half < bits.Count * 2; half++)
            {
                bool level = half % 2 == 0 ? !bits[half / 2] : bits[half / 2];
                if (level != high)
                    edges.Add(new DaliBuster2Edge(start + (ulong)half * Te, level ? 1 : 0));
                high = level;
            }
            if (!high)
                edges.Add(new DaliBuster2Edge(start + (ulong)bits.Count * 2 * Te, 1));
        }
    }
}
