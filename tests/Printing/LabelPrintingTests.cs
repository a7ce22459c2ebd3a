/*
 * Prints a blank 1000×600 bitmap to the queue named after the Zebra printer, with an event handler
 * attached before printing so the single completion report is caught. It then reads back the
 * recorded job to check the padded page size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using PrinterModule;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// A label printed on the label printer's stand-in: the CUPS queue set up by
    /// stubs/Printing/setup, which records each job in a file.
    /// </summary>
    public class LabelPrintingTests
    {
        private const string PrinterName = "ZDesigner-GX430t";
        private const string RecordedJob = "/tmp/label-printer/ZDesigner-GX430t.out";

        [Fact]
        public void ALabelPrintedOnTheZebraIsPaddedForSquareLabelsAndReportedCompleted()
        {
            // Emptying the record first means WaitForJob only sees output from this print.
            File.WriteAllText(RecordedJob, string.Empty);
            var results = new List<PrinterEventArgs>();

            PrinterType type = PrinterUtility.GetPrinterType(PrinterName);
            IPrinter printer = PrinterFactory.CreatePrinter(PrinterName, type);
            printer.PrintCommandIssued += (sender, e) => results.Add(e);
            using (var label = new Bitmap(1000, 600))
            {
                printer.Print(label);
            }

            Assert.Equal(PrinterType.Zebra, type);
            Assert.Equal(PrintExitCode.Completed, Assert.Single(results).ExitCode);
            // The job is written out separately from the Completed event, so the test waits for
            // it.
            string job = WaitForJob();
            // Square labels get 40 pixels left and right, 120 above and below.
            Assert.Contains("/Width 1080", job);
            // 1000 + 2 × 40 = 1080 wide and 600 + 2 × 120 = 840 high.
            Assert.Contains("/Height 840", job);
        }

        private static string WaitForJob()
        {
            // Polls every 100 ms for up to 30 seconds until "%%EOF" appears. On timeout it returns
            // whatever was read, so the Contains checks fail instead of the wait.
            var watch = Stopwatch.StartNew();
            string job = string.Empty;
            while (!job.Contains("%%EOF") && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Thread.Sleep(100);
                job = File.ReadAllText(RecordedJob);
            }
            return job;
        }
    }
}
