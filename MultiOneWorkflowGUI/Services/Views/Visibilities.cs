namespace MultiOneWorkflowGUI.Services.Views
{
    /// <summary>
    /// Whether a control of the shell around a page is shown.
    /// </summary>
    public enum Visibilities
    {
        Collapsed,
        Visible
    }
}
