// Stands in for ACTIVEDSOLib.ActiveDSO, the LeCroy ActiveDSO ActiveX control (Windows only) that
// sends remote commands to a LeCroy oscilloscope. This one connects to the scope stand-in
// (Stubs.LeCroy.LeCroyScope) at the address it is given, which keeps what the commands set:
// "vbs 'app.X = v'" (also sent as "vbs?", in either case) sets app.X and "vbs? 'return = app.X'" reads it back,
// "No.Data" while nothing set it; "HEADER value" sets HEADER and "HEADER?" reads it. Files sent with
// TransferFileToDso are kept by disk and name. Only a connected scope answers.
using System.IO;
using System.Text.RegularExpressions;
using Stubs.LeCroy;

namespace ACTIVEDSOLib
{
    public class ActiveDSO
    {
        private LeCroyScope scope;
        private string reply = "";

        /// <summary>Address as "IP: host".</summary>
        public bool MakeConnection(string address)
        {
            Match ip = Regex.Match(address, @"^IP:\s*(\S+)$");
            scope = ip.Success ? LeCroyScope.At(ip.Groups[1].Value) : null;
            return scope != null;
        }

        public bool Disconnect()
        {
            scope = null;
            return true;
        }

        public bool WaitForOPC()
        {
            return true;
        }

        public bool WriteString(string command, bool eoi)
        {
            if (scope == null)
                return false;
            Match vbs = Regex.Match(command, @"^\s*vbs\??\s*'\s*(return\s*=\s*)?([^=']*?)\s*(=\s*([^']*?))?\s*'", RegexOptions.IgnoreCase);
            Match header = Regex.Match(command, @"^\s*([^\s?]+)(\?|\s+(.*?))?\s*$");
            lock (scope.Values)
            {
                if (vbs.Success && vbs.Groups[1].Success)
                    reply = Value(vbs.Groups[2].Value);
                else if (vbs.Success && vbs.Groups[3].Success)
                    scope.Values[vbs.Groups[2].Value] = vbs.Groups[4].Value;
                else if (header.Success && header.Groups[2].Value == "?")
                    reply = Value(header.Groups[1].Value);
                else if (header.Success)
                    scope.Values[header.Groups[1].Value] = header.Groups[3].Value;
            }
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
            if (scope == null || !File.Exists(source))
                return false;
            scope.Files[disk + ":" + destination] = File.ReadAllBytes(source);
            return true;
        }

        private string Value(string name)
        {
            string value;
            return scope.Values.TryGetValue(name, out value) ? value : "No.Data";
        }
    }
}
