using System;
using System.Windows;
using System.Windows.Input;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Provides barcode scanning events
    /// </summary>
    public class BarcodeScanningService : IScanningService
    {
        private string _scanResult;
        /// <summary>
        /// Stops the class handler from being registered twice when Start is called again. A second
        /// registration would append every character twice.
        /// </summary>
        private bool _started;

        /// <summary>
        /// An barcode has been scanned and is send to interested parties
        /// </summary>
        public event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        /// <summary>
        /// Start the scanning service
        /// </summary>
        public void Start()
        {
            // Any partly collected scan is dropped on each Start, even when the handler is already
            // registered.
            _scanResult = string.Empty;

            if(!_started)
            {
                _started = true;

                // A class handler on Window receives text typed into every window of the
                // application, not only text from a scanner.
                EventManager.RegisterClassHandler(typeof(Window), UIElement.TextInputEvent, new TextCompositionEventHandler(HandleKeyScan));
            }
        }

        #region Private helper methods

        /// <summary>
        /// Collects the typed text and raises <see cref="BarcodeScanned"/> when the end sign arrives
        /// </summary>
        /// <param name="sender">Source of the text input</param>
        /// <param name="textCompositionEventArgs">The typed text</param>
        private void HandleKeyScan(object sender, TextCompositionEventArgs textCompositionEventArgs)
        {
            string text = textCompositionEventArgs.Text;

            // A single line-feed or carriage-return character ends a scan; any other text is added
            // to the collected text.
            if (text == "\n" || text == "\r")
            {
                if(BarcodeScanned != null)
                {
                    // The sender is always null. An empty result is raised when a line feed
                    // arrives with nothing collected before it.
                    BarcodeScanned(null, new BarcodeScannedEventArgs(_scanResult));
                }

                // The buffer is cleared even when nobody subscribes, so text from before the line
                // feed never spills into the next scan.
                _scanResult = string.Empty;
            }
            else
            {
                _scanResult += text;
            }
        }

        #endregion
    }
}
