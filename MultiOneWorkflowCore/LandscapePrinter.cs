/// <summary>
/// Prints in landscape orientation and pads each label bitmap by 384 pixels on every side.
/// </summary>
internal class LandscapePrinter : LabelPrinter
{
    internal LandscapePrinter(string printerName): base(printerName)
    {
        PrinterConfig.DefaultPageSettings.Landscape = true;
    }

    internal override int HorizontalOffset
    {
        get { return 384; }
    }

    internal override int VerticalOffset
    {
        get { return 384; }
    }
}
