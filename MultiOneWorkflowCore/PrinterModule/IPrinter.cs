using System;
using System.Drawing;

namespace PrinterModule
{
    /// <summary>
    /// A label printer as PrinterFactory hands it out: it prints a label bitmap and reports the
    /// result through PrintCommandIssued.
    /// </summary>
    public interface IPrinter
    {
        event EventHandler<PrinterEventArgs> PrintCommandIssued;

        void Print(Bitmap labelData);
    }
}
