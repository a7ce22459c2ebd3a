namespace PrinterModule
{
    /// <summary>
    /// The label printer kinds told apart by driver name in PrinterUtility.GetPrinterType.
    /// </summary>
    public enum PrinterType
    {
        Unknown,
        Zebra,
        LabelWriter450
    }
}
