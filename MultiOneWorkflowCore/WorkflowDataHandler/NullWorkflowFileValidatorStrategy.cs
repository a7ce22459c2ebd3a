namespace WorkflowDataHandler
{
    /// <summary>
    /// Null Protocol Validator -- Generates Error as none specified
    /// </summary>
    public class NullWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        /// <summary>
        /// Validate Processor Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            // With no protocol chosen the configuration is always invalid.
            workflowConfiguration.IsValid = false;
            workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided);
        }

        /// <summary>
        /// Validate Workflow File For Protocol Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            this.ValidateWorkflowFile(workflowConfiguration);
            // Set again after the call, so this method's result stays invalid even if
            // ValidateWorkflowFile is changed.
            workflowConfiguration.IsValid      = false;
            workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided);
        }
    }
}
