using System.Diagnostics;
using System.IO;

namespace Utility
{
    public static class Process
    {
        /// <summary>
        /// Opens the file with the program the system associates with it. A missing file throws
        /// FileNotFoundException; a file no program can open throws Win32Exception.
        /// </summary>
        public static void StartProcess(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(null, path);
            }

            System.Diagnostics.Process.Start(new ProcessStartInfo(path) { UseShellExecute = true })?.Dispose();
        }
    }
}
