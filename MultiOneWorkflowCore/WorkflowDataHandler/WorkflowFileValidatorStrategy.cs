/*
 * Picks the validator for a workflow file from the comm type: Dali and Nfc each get their own
 * validator, while OTC and every other value get the null validator, and each call builds a new
 * instance.
 */
using CommLayerInterface;

namespace WorkflowDataHandler
{
    public static class WorkflowFileValidatorStrategy
    {
        /// <summary>
        /// OTC and any unlisted comm type get a validator that rejects every configuration.
        /// </summary>
        public static IWorkflowFileValidator GetWorkflowFileValidator(CommType commType)
        {
            switch (commType)
            {
                case CommType.Dali:
                    return new DaliWorkflowFileValidatorStrategy();
                case CommType.Nfc:
                    return new NfcWorkflowFileValidatorStrategy();
                // OTC is listed by name but gets the same validator as the default branch.
                case CommType.OTC:
                    return new NullWorkflowFileValidatorStrategy();
                default:
                    return new NullWorkflowFileValidatorStrategy();
            }
        }
    }
}
