using System;

namespace PrinterModule
{
    public class PrinterEventArgs : EventArgs
    {
        /// <summary>
        /// Win32ErrorCode is null whenever no native error code exists.
        /// </summary>
        public PrinterEventArgs(PrintExitCode exitCode, int? win32ErrorCode, string exceptionMessage)
        {
            ExitCode = exitCode;
            Win32ErrorCode = win32ErrorCode;
            ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        /// Exit code of the print command.
        /// </summary>
        public PrintExitCode ExitCode { get; set; }

        /// <summary>
        /// (Optional) win32 error code that is being returned with PrintExitCode
        /// </summary>
        public int? Win32ErrorCode { get; set; }

        /// <summary>
        /// (Optional) exception message that is being returned with PrintExitCode
        /// </summary>
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// Returns the exception message and win32 error code as a string
        /// </summary>
        /// <returns></returns>
        public string ToStringCustom()
        {
            // A null Win32ErrorCode is formatted as an empty string.
            return string.Format("ExceptionMessage: {0}, Win32ErrorCode: {1}", ExceptionMessage, Win32ErrorCode);
        }
    }
}
