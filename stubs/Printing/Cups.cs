// Part of the stand-ins for System.Printing and System.Management: reads the printers of this
// machine's CUPS scheduler (libcups), whose queues stand in for the Windows print queues.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Stubs.Printing
{
    internal class CupsPrinter
    {
        internal string Name;
        internal bool IsDefault;
        internal Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }

    internal static class Cups
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Dest
        {
            public IntPtr Name;
            public IntPtr Instance;
            public int IsDefault;
            public int NumOptions;
            public IntPtr Options;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Option
        {
            public IntPtr Name;
            public IntPtr Value;
        }

        [DllImport("libcups.so.2")]
        private static extern int cupsGetDests(out IntPtr dests);

        [DllImport("libcups.so.2")]
        private static extern void cupsFreeDests(int numDests, IntPtr dests);

        /// <summary>
        /// The scheduler's queues with their attributes (printer-make-and-model, printer-state,
        /// printer-state-reasons...); instances saved by lpoptions are not printers and are skipped.
        /// </summary>
        internal static List<CupsPrinter> Printers()
        {
            var printers = new List<CupsPrinter>();
            IntPtr dests;
            int count = cupsGetDests(out dests);
            try
            {
                for (int i = 0; i < count; i++)
                {
                    var dest = Marshal.PtrToStructure<Dest>(dests + i * Marshal.SizeOf<Dest>());
                    if (dest.Instance != IntPtr.Zero)
                        continue;

                    var printer = new CupsPrinter { Name = Marshal.PtrToStringAnsi(dest.Name), IsDefault = dest.IsDefault != 0 };
                    for (int j = 0; j < dest.NumOptions; j++)
                    {
                        var option = Marshal.PtrToStructure<Option>(dest.Options + j * Marshal.SizeOf<Option>());
                        printer.Attributes[Marshal.PtrToStringAnsi(option.Name)] = Marshal.PtrToStringAnsi(option.Value);
                    }
                    printers.Add(printer);
                }
            }
            finally
            {
                cupsFreeDests(count, dests);
            }
            return printers;
        }
    }
}
