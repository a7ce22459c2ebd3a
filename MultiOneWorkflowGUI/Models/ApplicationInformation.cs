/*
 * Reports the running assembly's version string and a fixed application identifier.
 */
using System;
using System.Reflection;

namespace MultiOneWorkflowGUI.Models
{
    public class ApplicationInformation
    {
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();
        internal string ApplicationIdentifier => "0123";
    }
}
