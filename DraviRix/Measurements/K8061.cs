using System;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Static P/Invoke bindings for the K8061 USB I/O board; each call takes the card address and
    /// forwards it to the native K8061.dll unchanged.
    /// </summary>
    public class K8061
    {
        #region prototypes
        #region general prototypes
        //Open the DLL library
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern int OpenDevice();

        //Close the DLL library
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void CloseDevices();

        //Read the analog input channel
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern int ReadAnalogChannel(byte CardAddress, byte Channel);

        //Test if a device is powered
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern byte PowerGood(byte CardAddress);

        //Test if a device is connected to the USB
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern byte Connected(byte CardAddress);

        //Read the hardware, firmware and dll version
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ReadVersion(byte CardAddress, ref UInt32 Buffer);

        //Read all analog channels
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ReadAllAnalog(byte CardAddress, ref UInt32 Buffer);

        //Set an analog output channel
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void OutputAnalogChannel(byte CardAddress, byte Channel, byte Data);

        //Set all analog output channels
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void OutputAllAnalog(byte CardAddress, ref UInt32 Buffer);

        //Set output channel to 0V
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ClearAnalogChannel(byte CardAddress, byte Channel);

        /// <summary>
        /// Sets every analog output channel of the card given by CardAddress; the channel
        /// counterpart SetAnalogChannel drives one output to 5V.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void SetAllAnalog(byte CardAddress);

        //Set all output channels to 0V
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ClearAllAnalog(byte CardAddress);

        //Set an output channel to 5V
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void SetAnalogChannel(byte CardAddress, byte Channel);

        //Set all digital outputs to ON (all power bits set to + supply!!)
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void OutputAllDigital(byte CardAddress, byte Data);

        //Set a digital output channel OFF (Channel = 1...8)
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ClearDigitalChannel(byte CardAddress, byte Channel);

        //Set all digital outputs OFF (all power bits set to - supply!!)
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ClearAllDigital(byte CardAddress);

        //Set the specified digital output channel ON (relay 1...8)
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void SetDigitalChannel(byte CardAddress, byte Channel);

        //Sets all digital outputs to ON
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void SetAllDigital(byte CardAddress);

        //Read the digital input channel
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern bool ReadDigitalChannel(byte CardAddress, byte Channel);

        //Read the status of all digital inputs
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern byte ReadAllDigital(byte CardAddress);

        //Set PWM output data
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void OutputPWM(byte CardAddress, UInt32 Data);

        /// <summary>
        /// Takes no card address and returns nothing, so it reports nothing back to managed code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void Version();

        //Read back the digital output status
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern byte ReadBackDigitalOut(byte CardAddress);

        //Read back the analog output values
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern void ReadBackAnalogOut(byte CardAddress, ref UInt32 Buffer);

        //Read back the PWM data
        [System.Runtime.InteropServices.DllImport("K8061.dll")]
        public static extern UInt32 ReadBackPWMOut(byte CardAddress);
        #endregion general prototypes
        #endregion prototypes

    }
}
