using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;
using System.ComponentModel;
using PrinterModule;

/// <summary>
/// This class is responsible for sending a label bitmap to the printer
/// and reporting the print result
/// </summary>
internal class LabelPrinter : IPrinter
{
    /// <summary>
    /// Resolution stamped on the padded bitmap, which decides its physical size when drawn.
    /// </summary>
    private const int DPI = 900;

    #region Private Properties
    /// <summary>
    /// Contains the bitmap to print.
    /// </summary>
    private Bitmap _labelBitmap;

    private readonly int _horizontalOffset;

    private readonly int _verticalOffset;
    #endregion

    #region Contructor
    /// <summary>
    /// Constructor to pass in the printer name
    /// </summary>
    /// <param name="printerName"></param>
    internal LabelPrinter(string printerName)
    {
        // Subclasses return fixed margins by overriding HorizontalOffset and VerticalOffset; these
        // fields only back the zero default.
        _horizontalOffset = 0;
        _verticalOffset = 0;

        // Sets printer name defined by user
        PrinterConfig = new PrinterSettings
        {
            PrinterName = printerName,
        };
    }
    #endregion

    /// <summary>
    /// Event Handler Delegate that triggers when all print commands are completed.
    /// Triggers when print process status is queried by PrintDocument.EndPrint(delegate)
    /// </summary>
    public event EventHandler<PrinterEventArgs> PrintCommandIssued;

    internal virtual int HorizontalOffset
    {
        get { return _horizontalOffset; }
    }

    internal virtual int VerticalOffset
    {
        get { return _verticalOffset; }
    }

    /// <summary>
    /// Subclass constructors change page settings on this instance after the base constructor
    /// creates it.
    /// </summary>
    protected PrinterSettings PrinterConfig { get; set; }

    #region Print
    /// <summary>
    /// This function prepares all print settings and then invokes the print
    /// </summary>
    /// <param name="labelData"></param>
    public void Print(Bitmap labelData)
    {
        // The padded copy is stored in a field because PrintPageListener and PrintCompleteListener
        // read it later; the caller keeps ownership of labelData.
        _labelBitmap = AddMargin(labelData);

        try
        {
            // Creating print document
            using (PrintDocument printDocument = new PrintDocument
            {
                PrinterSettings = PrinterConfig,
                PrintController = new StandardPrintController()
            })
            {

                // Register PrintPage event listener to send print image data
                printDocument.PrintPage += PrintPageListener;

                // Register EndPrint event listener to check the print status when printing has ended
                printDocument.EndPrint += PrintCompleteListener;

                // Perform print
                printDocument.Print();
            }
        }
        catch (InvalidPrinterException e)
        {
            // Raise event when invalid printer exception occurs
            if (PrintCommandIssued == null)
            {
                // If nothing is registered to the event,
                // break immediately
                return;
            }

            // Win32ErrorCode stays null because InvalidPrinterException carries no native code.
            PrintCommandIssued(this, new PrinterEventArgs(PrintExitCode.InvalidPrinter, null, e.Message));

        }
        catch (Win32Exception e)
        {
            // Raise event when a win32 exception occurs
            if (PrintCommandIssued == null)
            {
                // If nothing is registered to the event,
                // break immediately
                return;
            }

            // Any Win32Exception during printing is reported as FailedToGetDefaultPrinter, with
            // its native code attached.
            PrintCommandIssued(this, new PrinterEventArgs(
                    PrintExitCode.FailedToGetDefaultPrinter,
                    e.NativeErrorCode,
                    e.Message));
        }
    }

    /// <summary>
    /// This function is triggered at PrintDocument.PrintPage event triggered when calling PrintDocument.Print
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void PrintPageListener(object sender, PrintPageEventArgs e)
    {
        Graphics graphics = e.Graphics;
        // Draws the padded bitmap at the page origin; the margin comes from the padding in
        // AddMargin, not from page margins.
        graphics.DrawImage(_labelBitmap, new PointF(0, 0));
    }

    /// <summary>
    /// This function is triggered at PrintDocument.EndPrint event triggered when print has completed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void PrintCompleteListener(object sender, EventArgs e)
    {
        // Dispose allocated object memory
        _labelBitmap.Dispose();

        // Call upward function
        // to check printing status and raise PrintCommandIssued
        CheckPrinterStatus();
    }

    /// <summary>
    /// This function checks the print queue status and raises PrintCommandIssued with the result
    /// </summary>
    void CheckPrinterStatus()
    {
        // Using Printing API to check printer status
        LocalPrintServer server = new LocalPrintServer();

        PrintQueue printQueue = GetPrintQueue(server, PrinterConfig.PrinterName);

        // A null queue means GetPrintQueue already raised PrintCommandIssued, so raising again
        // would report twice.
        if (printQueue == null)
        {
            // The failure to get the Print Queue has already been reported by GetPrintQueue.
            // Hence not to raise the event again when PrintQueue is not found.
            return;
        }

        // Map the print queue status to a print exit code
        PrintExitCode printStatus = PrinterUtility.GetExitCode(printQueue);

        // Raise event with the print status
        if (PrintCommandIssued == null)
        {
            // If nothing is registered to the event,
            // break immediately
            return;
        }

        // Raise event when printing is completed and print process is returned from printer
        PrintCommandIssued(this, new PrinterEventArgs(printStatus, null, string.Empty));
    }

    /// <summary>
    /// Get reference to PrintQueue object for monitoring print status
    /// </summary>
    /// <param name="server"></param>
    /// <param name="printerName"></param>
    /// <returns></returns>
    PrintQueue GetPrintQueue(LocalPrintServer server, string printerName)
    {
        try
        {
            // The PrintQueue is created for a status check only and is not disposed here.
            return new PrintQueue(server,
            printerName,
            PrintSystemDesiredAccess.UsePrinter);
        }
        catch (PrintQueueException e)
        {
            // Telling a missing printer apart from other queue failures depends on the exception
            // message text, so it can vary with the system language.
            if (e.Message.Contains("parameter is incorrect"))
            {
                // Case: PrinterName not found in installed print queues
                if (PrintCommandIssued != null)
                {
                    PrintCommandIssued(this, new PrinterEventArgs(PrintExitCode.Exception, null, string.Empty));
                }
                return null;
            }
            else
            {
                // Case: Other print queue exception
                if (PrintCommandIssued != null)
                {
                    PrintCommandIssued(this, new PrinterEventArgs(
                        PrintExitCode.FailedToGetDefaultPrinter, null, string.Empty));
                }
                return null;
            }
        }
    }

    /// <summary>
    /// This function adds a margin around the label image.
    /// </summary>
    /// <param name="bitmap"></param>
    /// <returns></returns>
    Bitmap AddMargin(Bitmap bitmap)
    {
        // Offsets pad both sides, so 384 on a 1000x600 label gives 1768x1368 pixels.
        int paddedHeight = bitmap.Height + 2*VerticalOffset;
        int paddedWidth = bitmap.Width + 2*HorizontalOffset;

        Bitmap newBitmap = new Bitmap(paddedWidth, paddedHeight);

        // At 900 DPI each offset pixel is 1/900 inch, so 384 pixels is about 0.43 inch of margin.
        newBitmap.SetResolution(DPI,DPI);

        using (Graphics graphics = Graphics.FromImage(newBitmap))
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphics.DrawImage(bitmap, HorizontalOffset, VerticalOffset);
            graphics.Flush();
        }

        return newBitmap;
    }
    #endregion
}
