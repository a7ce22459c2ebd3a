/// <summary>
/// Prints in portrait orientation, padding each label by 40 pixels left and right and 120 pixels
/// top and bottom.
/// </summary>
internal class SquareLabelPrinter : LabelPrinter
{
    internal SquareLabelPrinter(string printerName): base(printerName)
    {
        PrinterConfig.DefaultPageSettings.Landscape = false;
    }

    internal override int HorizontalOffset
    {
        get { return 40; }
    }

    internal override int VerticalOffset
    {
        get { return 120; }
    }
}
