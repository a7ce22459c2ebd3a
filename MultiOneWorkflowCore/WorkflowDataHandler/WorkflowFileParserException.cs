/*
 * Reports a failure to read a workflow file, keeping the underlying exception as its inner cause.
 */
using System;

namespace WorkflowDataHandler
{
    public class WorkflowFileParserException : Exception
    {
        public WorkflowFileParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
