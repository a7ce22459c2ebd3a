namespace MultiOneWorkflowGUI.Services.Views
{
    /// <summary>
    /// The names of the pages' view states.
    /// </summary>
    public static class ViewStateNames
    {
        public const string SpecificLabelDataView = "SpecificLabelDataView";
    }
}
