namespace WorkflowActivities.Storage
{
    /// <summary>
    /// The sub-steps of opening a feature file, named to the desktop program by SetCurrentStep.
    /// </summary>
    public enum OpenFileActivityStep
    {
        LoadFeatureListFromFile,
        DisplayNoValidFileLocationSelected,
        DisplayNoFileLocationSelected,
        DisplayFeaturesAlreadyWritten
    }
}
