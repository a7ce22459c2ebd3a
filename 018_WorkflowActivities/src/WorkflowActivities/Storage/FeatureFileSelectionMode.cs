namespace WorkflowActivities.Storage
{
    /// <summary>
    /// How the feature file for a device is chosen.
    /// </summary>
    public enum FeatureFileSelectionMode
    {
        None,
        SingleFileOrFeatureIndex,
        Barcode,
        BarcodeReading,
        DeviceName,
        Filename,
        Manual,
        Optional
    }
}
