namespace MultiOneWorkflowGUI.Services.Views
{
    /// <summary>
    /// The feedback a step's page gives: Positive and Alert also sound.
    /// </summary>
    public enum ViewFeedbackType
    {
        None,
        Positive,
        Alert,
        Error,
        Warning,
        Info,
        Information,
        Success,
        WaitingForUser
    }
}
