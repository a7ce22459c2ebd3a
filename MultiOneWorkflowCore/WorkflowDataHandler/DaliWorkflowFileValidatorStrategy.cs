namespace WorkflowDataHandler
{
    /// <summary>
    /// Dali Protocol Specific Workflow Validtor
    /// </summary>
    public class DaliWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        /// <summary>
        /// Validate Processor Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            // Start from a valid state with no message, so a configuration checked before carries
            // no stale result into this check.
            workflowConfiguration.IsValid      = true;
            workflowConfiguration.ErrorMessage = string.Empty;

            // Verifying several devices needs commission-all; without it this pairing is rejected.
            if (!workflowConfiguration.CommissionAll && workflowConfiguration.MultipleDeviceConfiguring)
            {
                if (workflowConfiguration.WriteAndVerify)
                {
                    workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithVerifyWithoutCommissionAll);
                    workflowConfiguration.IsValid      = false;
                }
            }

            // Each check overwrites ErrorMessage, so when several rules fail only the last one's
            // message is kept, while IsValid stays false.
            if ((workflowConfiguration.MultipleDeviceConfiguring) && (!workflowConfiguration.IdentifyAlways))
            {
                workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithSingleIdentify);
                workflowConfiguration.IsValid      = false;
            }

            // Commission-all cannot be combined with the factory-new option.
            if (workflowConfiguration.CommissionAll)
            {
                if (workflowConfiguration.DaliFactoryNew)
                {
                    workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileValidator_CommissionAllConflictsWithDaliFactoryNew);
                    workflowConfiguration.IsValid      = false;
                }
            }
        }

        /// <summary>
        /// Validate Workflow File For Protocol Strategy Function
        /// </summary>
        /// <param name="workflowConfiguration">Defines the <see cref="WorkflowConfiguration"/> containing all the parameters required in WorrkflowConfiguration.</param>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            // The protocol-level check adds nothing beyond the general rules.
            this.ValidateWorkflowFile(workflowConfiguration);
        }
    }
}
