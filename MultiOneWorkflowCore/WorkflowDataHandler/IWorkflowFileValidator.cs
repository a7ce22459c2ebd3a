namespace WorkflowDataHandler
{
    /// <summary>
    /// Checks a parsed workflow configuration, setting its IsValid and ErrorMessage.
    /// </summary>
    public interface IWorkflowFileValidator
    {
        void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration);

        /// <summary>
        /// The check made when the protocol in use is known, with its own rules added.
        /// </summary>
        void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration);
    }
}
