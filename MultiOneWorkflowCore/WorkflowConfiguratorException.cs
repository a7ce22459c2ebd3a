/*
 * Signals a workflow setting or file that failed validation, carrying its message and optionally
 * the underlying cause.
 */
using System;

namespace MultiOneWorkflowCore
{
    public class WorkflowConfiguratorException : Exception
    {
        public WorkflowConfiguratorException(string message) : base(message)
        {
        }

        public WorkflowConfiguratorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
