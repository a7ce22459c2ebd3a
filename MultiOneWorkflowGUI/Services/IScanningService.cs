using System;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Reports the barcodes a scanner reads.
    /// </summary>
    public interface IScanningService
    {
        event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        void Start();
    }
}
