// Stands in for ACTIVEDSOLib.ActiveDSO, the LeCroy ActiveDSO ActiveX control (Windows only) that
// sends remote commands to a LeCroy oscilloscope. This one is an oscilloscope that keeps what the
// commands set: "vbs 'app.X = v'" (also sent as "vbs?") sets app.X and "vbs? 'return = app.X'"
// reads it back, "No.Data" while nothing set it; "HEADER value" sets HEADER and "HEADER?" reads
// it. Files sent with TransferFileToDso are kept by disk and name. Only a connected scope answers.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ACTIVEDSOLib
{
    public class ActiveDSO
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private bool connected;
        private string reply = "";

        /// <summary>Address as "IP: host".</summary>
        public bool MakeConnection(string address)
        {
            connected = Regex.IsMatch(address, @"^IP:\s*\S+$");
            return connected;
        }

        public bool Disconnect()
        {
            connected = false;
            return true;
        }

        public bool WaitForOPC()
        {
            return true;
        }

        public bool WriteString(string command, bool eoi)
        {
            if (!connected)
                return false;
            Match vbs = Regex.Match(command, @"^\s*vbs\??\s*'\s*(return\s*=\s*)?([^=']*?)\s*(=\s*([^']*?))?\s*'");
            Match header = Regex.Match(command, @"^\s*([^\s?]+)(\?|\s+(.*?))?\s*$");
            if (vbs.Success && vbs.Groups[1].Success)
                reply = Value(vbs.Groups[2].Value);
            else if (vbs.Success && vbs.Groups[3].Success)
                values[vbs.Groups[2].Value] = vbs.Groups[4].Value;
            else if (header.Success && header.Groups[2].Value == "?")
                reply = Value(header.Groups[1].Value);
            else if (header.Success)
                values[header.Groups[1].Value] = header.Groups[3].Value;
            return true;
        }

        public string ReadString(int maxLength)
        {
            string read = reply.Length > maxLength ? reply.Substring(0, maxLength) : reply;
            reply = "";
            return read;
        }

        public bool TransferFileToDso(string disk, string source, string destination)
        {
            if (!connected || !File.Exists(source))
                return false;
            files[disk + ":" + destination] = File.ReadAllBytes(source);
            return true;
        }

        private string Value(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "No.Data";
        }
    }
}
