namespace WorkflowDataHandler
{
    /// <summary>
    /// File formats the feature data can be exported in.
    /// </summary>
    public enum FileFormat
    {
        Xml,
        Csv
    }
}
