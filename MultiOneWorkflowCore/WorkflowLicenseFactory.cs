/*
 * Creates the workflow license by forwarding a single static call to the privileges wrapper.
 */
using PrivilegesWrapper;

namespace MultiOneWorkflowCore
{
    public class WorkflowLicenseFactory
    {
        public static void CreateLicense()
        {
            PrivilegesInterfaceWrapper.CreateWorkflowLicense();
        }

    }
}
