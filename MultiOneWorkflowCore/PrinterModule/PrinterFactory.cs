/*
 * Maps a printer type to the LabelPrinter variant that sets the page orientation and label margins
 * for that hardware.
 */
namespace PrinterModule
{
    public static class PrinterFactory
    {
        public static IPrinter CreatePrinter(string printerName, PrinterType printerType)
        {
            if (printerType == PrinterType.Zebra)
            {
                return new SquareLabelPrinter(printerName);
            }
            else if (printerType == PrinterType.LabelWriter450)
            {
                return new LandscapePrinter(printerName);
            }
            // Any other type, Unknown included, gets the base printer with zero margins.
            return new LabelPrinter(printerName);
        }
    }
}
