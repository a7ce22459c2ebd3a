namespace ActivitiesInterface
{
    /// <summary>
    /// Result of a workflow run; the command-line program ends with it as its process exit code.
    /// </summary>
    public enum ExitCode
    {
        Ok,
        Error,
        Complete,
        DuplicateArgument,
        ConflictingArguments,
        ConflictingArgumentLabelDataAndWorkflowFile,
        ConflictingArgumentsProtocolAndPort,
        WorkflowFileNotFound,
        WorkflowFileIsNotValidForProtocol,
        SupportedDevicesFileNotFound,
        SupportedDevicesParsingError,
        ScheduleParsingError,
        DataLoggingSettingsError,
        AllFeaturesUnlicensed,
        MissingProtocol,
        MissingPort,
        UnmanagedProblem
    }
}
