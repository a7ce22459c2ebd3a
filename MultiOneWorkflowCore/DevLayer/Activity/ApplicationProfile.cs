namespace DevLayer.Activity
{
    /// <summary>
    /// The program and step a device is identified for.
    /// </summary>
    public enum ApplicationProfile
    {
        OperatorStep,
        DevLayerStandAlone,
        CLI_DALI,
        Program
    }
}
