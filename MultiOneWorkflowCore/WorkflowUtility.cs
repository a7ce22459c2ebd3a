/*
 * Builds the version text by filling a localized format string with a fixed application name and
 * the entry assembly's version.
 */
using System.Reflection;

namespace MultiOneWorkflowCore
{
    public static class WorkflowUtility
    {
        public static string GetVersion()
        {
            string applicationName = "Zentevik MultiOne Workflow";
            string version = Assembly.GetEntryAssembly().GetName().Version.ToString();

            return string.Format(Strings.ApplicationVersion, applicationName, version);
        }
    }
}
