/*
 * Hands out one measurement driver per resource descriptor string through a single shared factory,
 * caching each created driver in a hashtable so a repeated descriptor yields the same object.
 * Descriptors containing "USER_INPUT" get a manual driver in which the operator reads the
 * oscilloscope and types each value into a dialog. Descriptors starting with "LeCroyWaveRunner::"
 * get a LeCroy driver built from the full descriptor. The manual driver routes its pulse-width and
 * edge-time methods through three private prompt helpers. Its answers are parsed with en-US number
 * formatting, and its setup, start, stop and trigger calls just report true.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Implements singleton design pattern; singleton class used to load and create electrical measuring equipment - scopes
    /// based on resource string
    /// </summary>
    public sealed class ElectricalMeterFactory
    {
        // private scopes hashtable for scope storage
        private Hashtable scopes = new Hashtable();

        /// <summary>
        /// Constructor
        /// </summary>
        private ElectricalMeterFactory()
        {
        }

        /// <summary>
        /// Instance factory
        /// </summary>
        public static ElectricalMeterFactory Instance
        {
            // Returns the static readonly field, which the runtime initializes once before first
            // use, so every caller shares one cache without any locking here.
            get { return instance; }
        }

        /// <summary>
        /// Loads and return instance of a scope driver
        /// </summary>
        /// <param name="resourceDesc">Scope resource descriptor</param>
        public IElectricalMeter getIElectricalMeter(string resourceDesc)
        {
            // check if scope driver is already loaded
            IElectricalMeter em = null;
            // Lookup is by exact string key, so "USER_INPUT" and "user_input" are separate
            // entries; a null descriptor makes Hashtable.ContainsKey throw ArgumentNullException.
            if (!scopes.ContainsKey(resourceDesc))
            {
                // Load scope driver depending on scope brand, e.g.:
                if (resourceDesc.Contains("USER_INPUT"))
                {
                    em = new ElectricalMeterUser();
                }
                // Both checks run in turn, so a descriptor matching both, e.g.
                // "LeCroyWaveRunner::USER_INPUT", ends up with the LeCroy driver because the
                // second assignment replaces the first.
                if (resourceDesc.StartsWith("LeCroyWaveRunner::"))
                {
                    em = new ElectricalMeterLeCroyWaveRunner(resourceDesc);
                }

                //Store scope in dictionary
                if (em != null)
                {
                    // Only created drivers are stored; an unrecognized descriptor stays uncached
                    // and is re-examined, returning null again, on every call.
                    scopes.Add(resourceDesc, em);
                }
            }
            else
            {
                // return existing instance
                em = (IElectricalMeter)scopes[resourceDesc];
            }

            // Null here means the descriptor matched no known driver; callers must check before
            // use.
            return em;
       }

        /// <summary>
        /// Static field initializer runs before Instance can be read, so the private constructor is
        /// called exactly once.
        /// </summary>
        private static readonly ElectricalMeterFactory instance = new ElectricalMeterFactory();
    }


    /// <summary>
    /// Implements User manual measurements
    /// </summary>
    internal class ElectricalMeterUser : IElectricalMeter
    {

        /// <summary>
        /// Fixed en-US culture makes "2.5" parse as 2.5 whatever the machine locale, so operators
        /// must type a point as the decimal separator.
        /// </summary>
        private CultureInfo EnUsCultureInfo = new CultureInfo("en-US");

        /// <summary>
        /// Ask user to prepare Scope
        /// </summary>
        /// <param name="message">Message that will be shown in the user prompt</param>
        bool IElectricalMeter.PrepareForMeasurement(string message)
        {
            // The message doubles as a test-step key: "3.7", "3.2" and "3.3" swap in fixed
            // oscilloscope setup prompts, and any other text is shown as written.
            switch (message)
            {
                case "3.7":
                    MessageBox.Show("Prepare Oscilloscope to measure the Power interruptions on the DALI signal ", "Action required", MessageBoxButtons.OK);
                    break;

                case "3.2":
                    MessageBox.Show("Prepare Oscilloscope to measure the PowerOn rise time of DALI signal ", "Action required", MessageBoxButtons.OK);
                    break;

                case "3.3":
                    MessageBox.Show("Prepare Oscilloscope to measure the current on DALI signal, This test will take more than 2s for measurments ", "Action required", MessageBoxButtons.OK);
                    break;

                default:
                    MessageBox.Show(message, "Action required", MessageBoxButtons.OK);
                    break;
            }
            
            // The dialog offers only OK, so preparation is reported as successful once the
            // operator dismisses it.
            return true;
        }
        /// <summary>
        /// This manual driver cannot perform this preparation, so it logs a FAILURE entry and
        /// returns false so the step is marked failed.
        /// </summary>
        bool IElectricalMeter.PrepareForMeasurement1(string message)
        {
            DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.FAILURE, "", "Oscilloscope to be connected for execution and since is not connected, failure flag is raised.");
            
            
            return false;
        }
        /// <summary>
        /// Operator-driven measurement needs no wave-scan setup; the voltage level has no effect
        /// and the call reports success.
        /// </summary>
        bool IElectricalMeter.scopeWaveScanPreparations(double voltagelevel)
        {
            return true;
        }
        bool IElectricalMeter.Start()
        {

            return true;
        }
        bool IElectricalMeter.Stop()
        {
            return true;
        }

        /// <summary>
        /// Fixed-level variants pass 8 V to the shared helper, so the prompt reads "... at 8V [in
        /// us]:".
        /// </summary>
        bool IElectricalMeter.GetHighPulseWidthAt8V(int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(true, 8, pulseNumber, ref measuredValue);
        }


        /// <summary>
        /// Reports failure and leaves the ref arrays exactly as the caller passed them.
        /// </summary>
        bool IElectricalMeter.GetLowHighPulseWidthAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal)
        {
            return false;
        }

        bool IElectricalMeter.GetLowHighPulseWidthSamplesAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal, ref double[] halfBitValAry, ref double[] doubleHalfBitValAry, ref int halfBitCnt, ref int doubleHalfBitCnt)

        {
            return false;
        }
        bool IElectricalMeter.GetLowPulseWidthAt8V(int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(false, 8, pulseNumber, ref measuredValue);
        }


        bool IElectricalMeter.GetHighPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(true, voltageLevel, pulseNumber, ref measuredValue);
        }

        bool IElectricalMeter.GetLowPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(false, voltageLevel, pulseNumber, ref measuredValue); 
        }


        bool IElectricalMeter.GetFallTimeRelative(int edgeNumber, ref double timeValue)
        {
            return GetFallRiseTimeRelative(false, edgeNumber, ref timeValue);
        }

        bool IElectricalMeter.GetRiseTimeRelative(int edgeNumber, ref double timeValue)
        {
            return GetFallRiseTimeRelative(true, edgeNumber, ref timeValue);
        }

        bool IElectricalMeter.GetFallTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue)
        {
            return GetFallRiseTimeAbsolute(false, Vlow, Vhigh, edgeNumber, ref timeValue);
        }

        bool IElectricalMeter.GetRiseTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue)
        {
            return GetFallRiseTimeAbsolute(true, Vlow, Vhigh, edgeNumber, ref timeValue);
        }
       
        /// <summary>
        /// Builds the prompt from the arguments, e.g. high pulse, level 8, pulse 3 gives "Measure
        /// the high time of the pulse 3 at 8V [in us]:"; the level is formatted in the current
        /// culture, unlike the parsing below.
        /// </summary>
        private bool GetPulseWidthAtLevel(bool highPulse, double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            bool result = false;
            string pulseKind; string val=""; 
            if (highPulse)
                pulseKind = "high";
            else
                pulseKind = "low";
            
            // Cancel or an empty entry leaves measuredValue untouched and returns false.
            if (DraviRix.Utilities.UserInput.InputBox("Pulse width measurement ", "Measure the " + pulseKind + " time of the pulse " + pulseNumber.ToString() + " at " + voltageLevel.ToString() + "V [in us]:", ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    // NumberStyles.Float allows sign, decimal point, exponent and surrounding
                    // spaces but not thousands separators, so "1e-3" parses while "1,5" or "abc"
                    // throws FormatException out of the interface call instead of returning false.
                    measuredValue = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }
            return result;
        }
 

        private bool GetFallRiseTimeRelative(bool riseTime, int edgeNumber, ref double timeValue)
        {
            bool result = false;
            string msg; string val = "";
            // Relative edges use fixed 10% and 90% thresholds, listed in rising or falling order
            // to match the edge direction.
            if (riseTime)
                msg = "Measure the rise time of the edge " + edgeNumber.ToString() + " from 10% to 90% [in us]:";
            else
                msg = "Measure the fall time of the edge " + edgeNumber.ToString() + " from 90% to 10% [in us]:";
            if (DraviRix.Utilities.UserInput.InputBox("Relative measurement", msg, ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    timeValue = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }
        
        private bool GetFallRiseTimeAbsolute(bool riseTime, double Vlow, double Vhigh, int edgeNumber, ref double timeValue)
        {
            bool result = false;
            string msg; string val = "";
            // A high threshold of 16 V or more is replaced by 11.5 V before prompting, e.g. Vhigh
            // 16 yields a prompt ending at 11.5V; the lower bound in the text is always 4.5V.
            if (Vhigh >= 16)
                Vhigh = 11.5;

            if (riseTime)
                msg = "Measure the rise time of the edge " + edgeNumber.ToString() + " from 4.5V to" + Vhigh.ToString() + "V [in us]:";
            else
                msg = "Measure the fall time of the edge " + edgeNumber.ToString() + " from " + Vhigh.ToString() + "V to 4.5V [in us]:";
            // Same outcome rules as the other prompts: OK plus non-empty text gives true, anything
            // else false with timeValue unchanged.
            if (DraviRix.Utilities.UserInput.InputBox("Absolute measurement", msg, ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    timeValue = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }

        bool IElectricalMeter.GetVhigh(ref double value)
        {
            bool result = false;
            string val = "";
            // Voltage entries are in volts, unlike the time prompts, which ask for microseconds.
            if (DraviRix.Utilities.UserInput.InputBox("High level voltage measurement", " Measure the high level voltage [in V]:", ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    value = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }


        bool IElectricalMeter.GetVlow(ref double value)
        {
            bool result = false;
            string val = "";
            // Same prompt-and-parse pattern as GetVhigh, for the low level.
            if (DraviRix.Utilities.UserInput.InputBox("Low level voltage measurement", " Measure the low level voltage [in V]:", ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    value = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }

        bool IElectricalMeter.GetVRise(ref double value)
        {
            bool result = false;
            string val = "";
            // Asks for the 0 V to 12 V rise time in microseconds; parse and failure handling match
            // the other prompts.
            if (DraviRix.Utilities.UserInput.InputBox("Rise time measurement", "Please measure the voltage rise time [us] between 0V and 12V", ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    value = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }


        bool IElectricalMeter.GetPoint(ref double value)
        {
            bool result = false;
            string val = "";
            // Restart time is entered in milliseconds, not microseconds, and 0 means no
            // interruption was seen, which still counts as a successful reading.
            if (DraviRix.Utilities.UserInput.InputBox("Restart time measurement", "Please measure restart time of the bus power supply in ms: (Time from the moment the bus voltage is below 12 V until the bus voltage is above 12 V.Enter 0ms if there is no power interruptions)", ref val) == DialogResult.OK)
            {
                if (val.Length > 0)
                {
                    value = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// imageName is not used. The operator is shown the phase current prompt and the answer is
        /// parsed like the others.
        /// </summary>
        bool IElectricalMeter.GetPhasecurrent(ref double value, string imageName)
        {
            // The prompt names no unit, so whatever figure the operator types is returned as is.
            bool result = false;
            string val = "";
            if (DraviRix.Utilities.UserInput.InputBox("Phase current measurement", "Please measure the phase current:", ref val) == DialogResult.OK)
            {
     
                if (val.Length > 0)
                {
                    value = Double.Parse(val, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Image capture is left to the operator; the call returns true once the notice is
        /// dismissed.
        /// </summary>
        bool IElectricalMeter.CaptureImage(string imageName)
        {
            MessageBox.Show("Please capture the image at this step.");

            return true;
        }

        /// <summary>
        /// Shows a failure notice asking for an image capture rather than positioning cursors, and
        /// still returns true.
        /// </summary>
        bool IElectricalMeter.SetCursors(double Y1, double Y2)
        {
            MessageBox.Show("This test step is failing. Please capture the image.");
            return true;
        }

        /// <summary>
        /// Reports the scope as stopped so callers waiting on acquisition continue at once.
        /// </summary>
        bool IElectricalMeter.getScopeStopStatus()
        {

            return true;
        }
        /// <summary>
        /// Trigger setup is left to the operator; the call reports success.
        /// </summary>
        bool IElectricalMeter.Normaltrigger()
        {

            return true;
        }

        /// <summary>
        /// Bit-violation setup is likewise manual, and the call simply reports success.
        /// </summary>
        bool IElectricalMeter.BitViolationMeasureSetup()
        {
            return true;
        }
    }
}
