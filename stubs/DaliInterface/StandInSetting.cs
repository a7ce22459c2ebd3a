// Not a stand-in itself: reads the setting of the device stand-ins (DALI interface, NFC reader),
// a text file named by an environment variable, one device per line, fields split at blanks,
// lines starting with '#' ignored. Without the variable a default line is used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DaliInterface
{
    internal static class StandInSetting
    {
        internal static List<string[]> Read(string variable, string defaultLine)
        {
            string file = Environment.GetEnvironmentVariable(variable);
            var lines = string.IsNullOrEmpty(file) ? new[] { defaultLine } : File.ReadAllLines(file);
            return lines.Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 0 && !f[0].StartsWith("#", StringComparison.Ordinal))
                .ToList();
        }

        /// <summary>
        /// Finds the device of the given line among those made before from the same file, or makes
        /// it: a device keeps its state for the life of the process.
        /// </summary>
        internal static T Device<T>(Dictionary<string, T> devices, string variable, string line, Func<T> make)
        {
            string key = Environment.GetEnvironmentVariable(variable) + "|" + line;
            lock (devices)
            {
                if (!devices.TryGetValue(key, out T device))
                {
                    device = make();
                    devices.Add(key, device);
                }

                return device;
            }
        }
    }
}
