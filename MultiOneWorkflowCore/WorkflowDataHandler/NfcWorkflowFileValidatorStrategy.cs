namespace WorkflowDataHandler
{
    using System.IO;

    /// <summary>
    /// NFC Protocol Specific Workflow Validator
    /// </summary>
    public class NfcWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        /// <summary>
        /// Validate Processor Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            workflowConfiguration.IsValid      = true;
            workflowConfiguration.ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Validate Workflow File For Protocol Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            this.ValidateWorkflowFile(workflowConfiguration);

            // A link output folder that does not exist fails the check and puts the path into the
            // message.
            if (workflowConfiguration.EcoFactoryLinkEnabled && Directory.Exists(workflowConfiguration.EcoFactoryLinkOutputLocation) == false)
            {
                workflowConfiguration.IsValid = false;
                workflowConfiguration.ErrorMessage = string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_EcoFactoryLinkPathDoesNotExist), workflowConfiguration.EcoFactoryLinkOutputLocation);
            }

            // These values are forced after validation, whatever the file says, so NFC always
            // writes and verifies and identifies each time, one device at a time, and uses no
            // commission-all, factory-new or presence check. Because of this the settings are
            // never rejected for conflicting options.
            workflowConfiguration.WriteAndVerify = true;
            workflowConfiguration.IdentifyAlways = true;
            workflowConfiguration.MultipleDeviceConfiguring = false;
            workflowConfiguration.CommissionAll = false;
            workflowConfiguration.DaliFactoryNew = false;
            workflowConfiguration.CheckDevicePresent = false;
        }
    }
}
