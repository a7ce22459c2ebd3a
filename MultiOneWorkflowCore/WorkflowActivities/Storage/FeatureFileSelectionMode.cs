namespace WorkflowActivities.Storage
{
    /// <summary>
    /// How the feature file for a device is chosen. Manual comes first: preferences that name no
    /// mode let the user open the file on the start page.
    /// </summary>
    public enum FeatureFileSelectionMode
    {
        Manual,
        None,
        SingleFileOrFeatureIndex,
        Barcode,
        BarcodeReading,
        DeviceName,
        Filename,
        Optional
    }
}
