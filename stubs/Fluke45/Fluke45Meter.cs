// Stands in for a Fluke 45 digital multimeter on a COM port, as DMMeterFluke45 speaks to it
// (stubs/SerialLine). It measures the DC voltage or current at its inputs (Volts, Amperes) in the
// function (VDC, ADC), rate (RATE S/M/F) and range (RANGE n; autorange after *RST) it is set to.
// Commands come as lines, several joined by ';', and are carried out up to the first that fails;
// the meter answers a line with the reading if VAL1? asked for it and CR LF, then its prompt and
// CR LF: "=>" done, "?>" a command it does not know, "!>" one it cannot carry out. The ranges are
// the slow rate's (VDC 100 mV, 1, 10, 100, 1000 V; ADC 10 mA, 100 mA, 10 A) or the medium and fast
// rates' (VDC 300 mV, 3, 30, 300, 1000 V; ADC 30 mA, 100 mA, 10 A); a reading past the range's full
// scale is the overload, "+1E+9" or "-1E+9". *TRG takes a reading; under the internal trigger
// (TRIGGER 1) VAL1? takes one too, under an external one (TRIGGER 2-5) it gives *TRG's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Stubs.Fluke45
{
    public sealed class Fluke45Meter : IDisposable
    {
        private static readonly Dictionary<string, double[]> SlowRanges = new Dictionary<string, double[]>
        {
            { "VDC", new[] { 0.1, 1, 10, 100, 1000 } }, { "ADC", new[] { 0.01, 0.1, 10 } }
        };
        private static readonly Dictionary<string, double[]> Ranges = new Dictionary<string, double[]>
        {
            { "VDC", new[] { 0.3, 3, 30, 300, 1000 } }, { "ADC", new[] { 0.03, 0.1, 10 } }
        };

        private readonly SerialLine.SerialLine line;
        private string function, rate;
        private int range, trigger;
        private double? reading;

        /// <summary>The DC voltage at the inputs, in volts.</summary>
        public double Volts { get; set; }

        /// <summary>The DC current through the inputs, in amperes.</summary>
        public double Amperes { get; set; }

        /// <summary>Starts the meter on a line linked as the port (COM5, say).</summary>
        public Fluke45Meter(string port)
        {
            Reset();
            line = new SerialLine.SerialLine(port, Run);
        }

        public void Dispose()
        {
            line.Dispose();
        }

        private void Reset()
        {
            function = "VDC";
            rate = "M";
            range = 0;
            trigger = 1;
            reading = null;
        }

        private void Run(SerialLine.SerialLine line)
        {
            var command = new StringBuilder();
            while (true)
            {
                char c = (char)line.ReadByte();
                if (c != '\r' && c != '\n')
                    command.Append(c);
                else if (command.Length > 0)
                {
                    var replies = new List<string>();
                    string prompt = "=>";
                    foreach (string part in command.ToString().Split(';').Select(p => p.Trim().ToUpperInvariant()))
                    {
                        prompt = Execute(part, replies);
                        if (prompt != "=>")
                            break;
                    }
                    line.Write(string.Concat(replies.Select(r => r + "\r\n")) + prompt + "\r\n");
                    command.Clear();
                }
            }
        }

        /// <summary>Carries out one command, adding its reply; gives the prompt.</summary>
        private string Execute(string command, List<string> replies)
        {
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1] : null;
            int number;
            switch (words.Length == 0 ? "" : words[0])
            {
                case "*RST":
                    Reset();
                    return "=>";
                case "VDC":
                case "ADC":
                    function = words[0];
                    reading = null;
                    return "=>";
                case "RATE":
                    if (argument != "S" && argument != "M" && argument != "F")
                        return "!>";
                    rate = argument;
                    range = Math.Min(range, FullScales().Length);
                    return "=>";
                case "RANGE":
                    if (!int.TryParse(argument, out number) || number < 1 || number > FullScales().Length)
                        return "!>";
                    range = number;
                    return "=>";
                case "TRIGGER":
                    if (!int.TryParse(argument, out number) || number < 1 || number > 5)
                        return "!>";
                    trigger = number;
                    return "=>";
                case "*TRG":
                    reading = Measure();
                    return "=>";
                case "VAL1?":
                    double? value = trigger == 1 ? Measure() : reading;
                    if (value == null)
                        return "!>";
                    replies.Add(Math.Abs(value.Value) >= 1E+9 ? (value > 0 ? "+1E+9" : "-1E+9") : value.Value.ToString("+0.0000E+0;-0.0000E+0", CultureInfo.InvariantCulture));
                    return "=>";
            }
            return "?>";
        }

        private double[] FullScales()
        {
            return (rate == "S" ? SlowRanges : Ranges)[function];
        }

        private double Input()
        {
            return function == "VDC" ? Volts : Amperes;
        }

        /// <summary>The smallest range that holds the input.</summary>
        private int AutoRange()
        {
            double[] scales = FullScales();
            int index = Array.FindIndex(scales, s => Math.Abs(Input()) <= s);
            return index < 0 ? scales.Length : index + 1;
        }

        /// <summary>The input in the range, or the overload (±1E+9) past its full scale.</summary>
        private double Measure()
        {
            double fullScale = FullScales()[(range == 0 ? AutoRange() : range) - 1];
            return Math.Abs(Input()) > fullScale ? Math.Sign(Input()) * 1E+9 : Input();
        }
    }
}
