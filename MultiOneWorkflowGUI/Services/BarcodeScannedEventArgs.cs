using System;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Carries the result of a barcode scan
    /// </summary>
    public class BarcodeScannedEventArgs : EventArgs
    {
        /// <summary>
        /// Create new event arguments for a scanned barcode
        /// </summary>
        /// <param name="result">The scanned text</param>
        public BarcodeScannedEventArgs(string result)
        {
            // Stores the text exactly as given; null and empty text are not rejected.
            Result = result;
        }

        /// <summary>
        /// The scanned text
        /// </summary>
        public string Result { get; }
    }
}
