using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Drawing.Printing;
using System.Management;
using System.Security.Principal;

namespace PrinterModule
{
    public static class PrinterUtility
    {
        private const string DYMO_450_DRIVER_NAME = "DYMO LabelWriter 450";
        private const string DYMO_450_TURBO_DRIVER_NAME = "DYMO LabelWriter 450 Turbo";
        private const string ZEBRA_GX430T_DRIVER_NAME = "ZDesigner GX430t";

        public const string NO_DEFAULT_PRINTER = "Default printer is not set.";

        /// <summary>
        /// This function enumerates the installed printers and checks whether one of them
        /// has the given printer name.
        /// </summary>
        /// <param name="printerName"></param>
        /// <returns></returns>
        public static bool PrinterIsConnected(string printerName)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_Printer"))
            {
                // Matching by name is exact and case-sensitive; the first matching printer
                // decides.
                foreach (var printer in searcher.Get())
                {
                    string name = (string)printer.GetPropertyValue("Name");
                    // Whether the printer is the default has no effect, because both branches
                    // return true.
                    bool isDefault = (bool)printer.GetPropertyValue("Default");
                    if (name == printerName)
                    {
                        if (isDefault)
                        {
                            return true;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// List all enumerated printer from printer enumerator
        /// </summary>
        /// <returns></returns>
        public static List<string> AllInstalledPrinters()
        {
            // Returns an empty list when no printers are installed.
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// Return default printer name
        /// </summary>
        /// <returns></returns>
        public static string DefaultPrinterName()
        {
            // A new PrinterSettings starts with the system default printer's name.
            return new PrinterSettings().PrinterName;
        }

        /// <summary>
        /// Looks up the driver of the named printer and returns the matching printer type
        /// </summary>
        /// <returns></returns>
        public static PrinterType GetPrinterType(string printerName)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_Printer"))
            {
                foreach (var printer in searcher.Get())
                {
                    string name = (string)printer.GetPropertyValue("Name");
                    string driverName = (string)printer.GetPropertyValue("DriverName");

                    // Only the first printer whose name matches is checked; a driver that is not
                    // listed gives Unknown.
                    if (name != printerName)
                        continue;

                    if (driverName == ZEBRA_GX430T_DRIVER_NAME)
                    {
                        return PrinterType.Zebra;
                    }
                    else if (driverName == DYMO_450_DRIVER_NAME)
                    {
                        return PrinterType.LabelWriter450;
                    }
                    else if (driverName == DYMO_450_TURBO_DRIVER_NAME)
                    {
                        return PrinterType.LabelWriter450;
                    }
                    else
                    {
                        return PrinterType.Unknown;
                    }
                }

                return PrinterType.Unknown;
            }
        }

        /// <summary>
        /// This function inspects PrintQueue and return status corresponding to the status
        /// </summary>
        /// <param name="printQueue"></param>
        /// <returns></returns>
        internal static PrintExitCode GetExitCode(PrintQueue printQueue)
        {
            // Define print state as Unknown from case.
            PrintExitCode printState = PrintExitCode.Unknown;

            // Get printer state object
            if ((printQueue.QueueStatus & PrintQueueStatus.Error) == PrintQueueStatus.Error)
            {
                // Case: print error occurred
                printState = PrintExitCode.PrintError;
            }
            else if (printQueue.QueueStatus == PrintQueueStatus.Paused)
            {
                // Case: print was paused due to printer busy
                printState = PrintExitCode.Paused;
            }
            else if (printQueue.QueueStatus == PrintQueueStatus.PendingDeletion)
            {
                // Case: print job is pending deletion
                printState = PrintExitCode.PendingDeletion;
            }
            else if (printQueue.QueueStatus == PrintQueueStatus.None)
            {
                // Case: print finished without a hitch
                printState = PrintExitCode.Completed;
            }

            // Any other status, for example Offline or Busy, comes back as Unknown.
            return printState;
        }
    }
}
