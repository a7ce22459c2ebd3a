// Stands in for System.Printing (ReachFramework/System.Printing, which Mono lacks): the print queue
// status that LabelPrinter checks after a print, read from the CUPS queue of the same name.
using System.Linq;
using Stubs.Printing;

namespace System.Printing
{
    [Flags]
    public enum PrintQueueStatus
    {
        None = 0,
        Paused = 0x1,
        Error = 0x2,
        PendingDeletion = 0x4,
        Printing = 0x400
    }

    public enum PrintSystemDesiredAccess
    {
        UsePrinter = 0x8
    }

    public class PrintServer
    {
    }

    public class LocalPrintServer : PrintServer
    {
    }

    public class PrintQueueException : Exception
    {
        public PrintQueueException(string message) : base(message)
        {
        }
    }

    public class PrintQueue
    {
        /// <summary>
        /// Opens the named queue and takes its status, as Windows does, at creation.
        /// </summary>
        public PrintQueue(PrintServer hostingServer, string printQueueName, PrintSystemDesiredAccess desiredAccess)
        {
            var printer = Cups.Printers().FirstOrDefault(p => string.Equals(p.Name, printQueueName, StringComparison.OrdinalIgnoreCase));
            if (printer == null)
            {
                // Windows answers an unknown queue name with ERROR_INVALID_PARAMETER.
                throw new PrintQueueException("An exception occurred while creating the PrintQueue object. Win32 error: The parameter is incorrect.");
            }

            string state, reasons;
            printer.Attributes.TryGetValue("printer-state", out state);
            printer.Attributes.TryGetValue("printer-state-reasons", out reasons);

            // CUPS printer-state: 3 idle, 4 processing, 5 stopped.
            if (state == "4")
                QueueStatus |= PrintQueueStatus.Printing;
            else if (state == "5")
                QueueStatus |= PrintQueueStatus.Paused;
            if ((reasons ?? "").Split(',').Any(r => r.EndsWith("-error")))
                QueueStatus |= PrintQueueStatus.Error;
        }

        public PrintQueueStatus QueueStatus { get; private set; }
    }
}
