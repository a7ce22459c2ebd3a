/*
 * Drives a measuring device through MTCSApi calls and turns its raw three-channel ADC readings
 * into CIE colour values. CalibrationSettingsC2 carries offsets, a 3x3 correction matrix, a shift
 * and a lamp threshold, and SetCalibrationSettings copies them into the arrays the meter computes
 * with. Start falls back to the default settings if none were set, then initialises the device
 * once. Each ILightMeter query calls MeasureAndCalculate, which reads the ADC under a lock,
 * applies the offsets and the matrix, and refreshes shared fields for chromaticity, u'v', L*a*b*
 * and correlated colour temperature; the query then copies out the values it needs. Stop closes
 * the device and clears the started and initialised flags.
 */
using System;
using System.Text;
using System.Windows.Forms;

using DraviRix.Utilities;
using DraviRix.Generic;

using System.Configuration;

namespace DraviRix.Measurements
{
    /// <summary>
    /// The constructor fills in default calibration values, which Start uses when
    /// SetCalibrationSettings was never called; SetCalibrationSettings copies these doubles into
    /// new arrays, so editing this object afterwards does not change a meter that already received
    /// it.
    /// </summary>
    public class CalibrationSettingsC2
    {
        public CalibrationSettingsC2()
        {
            // ADC offsets are subtracted first from the three raw channel readings, in X, Y, Z
            // order.
            Xadcoffset = 20;
            Yadcoffset = 20;
            Zadcoffset = 19;

            // Subtracted after the ADC offsets, with Roffset applied to channel 0, Goffset to
            // channel 1 and Boffset to channel 2; a negative offset raises the reading.
            Goffset = -5.568;
            Boffset = -2.686;
            Roffset = -4.96;

            // The nine coefficients form the rows of the correction matrix, row by row: output 0
            // is RR*c0 + RG*c1 + RB*c2 over the corrected channels c0..c2, and likewise for the G
            // and B rows.
            RR = 1.301;
            RG = -0.461;
            RB = 0.143;

            GR = 0.703;
            GG = 0.140;
            GB = 0.0067;

            BR = 0.044;
            BG = -0.087;
            BB = 2.523;

            // Cast to uint when it is sent to the device in Initialize, so any fractional part is
            // dropped.
            Shift = 2;

            // Compared against L in GetLampState; at 200 the lamp counts as on only when fy >=
            // 216/116 = 1.862, which needs Y/Y0 >= about 6.46, so Y >= about 646 with Y0 = 100.
            LampOnThreshold = 200;
        }
        public double Xadcoffset { get; set; }
        public double Yadcoffset { get; set; }
        public double Zadcoffset { get; set; }

        public double Roffset { get; set; }
        public double Goffset { get; set; }
        public double Boffset { get; set; }

        public double RR { get; set; }
        public double RG { get; set; }
        public double RB { get; set; }

        public double GR { get; set; }
        public double GG { get; set; }
        public double GB { get; set; }

        public double BR { get; set; }
        public double BG { get; set; }
        public double BB { get; set; }

        public double Shift { get; set; }
        public double LampOnThreshold { get; set; }

        /// <summary>
        /// Reads every setting from the appSettings section of the configuration opened for
        /// filename; a missing key makes Settings[key] return null, so reading .Value throws and
        /// the remaining settings keep their previous values.
        /// </summary>
        private void FromConfigfile(string filename)
        {
            // A fresh NumberFormatInfo keeps "." as the decimal separator whatever the current
            // culture is, and Double.Parse with a provider allows thousands separators, so
            // "1,301.5" parses as 1301.5 and "-5.568" as -5.568.
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberGroupSeparator = ",";

            System.Configuration.Configuration configurationFile = ConfigurationManager.OpenExeConfiguration(filename);

            Xadcoffset = Double.Parse(configurationFile.AppSettings.Settings["Xadcoffset"].Value, numberFormatInfo);
            Yadcoffset = Double.Parse(configurationFile.AppSettings.Settings["Yadcoffset"].Value, numberFormatInfo);
            Zadcoffset = Double.Parse(configurationFile.AppSettings.Settings["Zadcoffset"].Value, numberFormatInfo);

            Roffset = Double.Parse(configurationFile.AppSettings.Settings["Roffset"].Value, numberFormatInfo);
            Goffset = Double.Parse(configurationFile.AppSettings.Settings["Goffset"].Value, numberFormatInfo);
            Boffset = Double.Parse(configurationFile.AppSettings.Settings["Boffset"].Value, numberFormatInfo);

            RR = Double.Parse(configurationFile.AppSettings.Settings["RR"].Value, numberFormatInfo);
            RG = Double.Parse(configurationFile.AppSettings.Settings["RG"].Value, numberFormatInfo);
            RB = Double.Parse(configurationFile.AppSettings.Settings["RB"].Value, numberFormatInfo);

            GR = Double.Parse(configurationFile.AppSettings.Settings["GR"].Value, numberFormatInfo);
            GG = Double.Parse(configurationFile.AppSettings.Settings["GG"].Value, numberFormatInfo);
            GB = Double.Parse(configurationFile.AppSettings.Settings["GB"].Value, numberFormatInfo);

            BR = Double.Parse(configurationFile.AppSettings.Settings["BR"].Value, numberFormatInfo);
            BG = Double.Parse(configurationFile.AppSettings.Settings["BG"].Value, numberFormatInfo);
            BB = Double.Parse(configurationFile.AppSettings.Settings["BB"].Value, numberFormatInfo);

            Shift = Double.Parse(configurationFile.AppSettings.Settings["Shift"].Value, numberFormatInfo);

            LampOnThreshold = Double.Parse(configurationFile.AppSettings.Settings["LampOnThreshold"].Value, numberFormatInfo);
        }
    }

    /// <summary>
    /// The ILightMeter members are implemented explicitly, so callers reach them only through an
    /// ILightMeter reference; SoftwareVersion and SetCalibrationSettings are public members of the
    /// class itself.
    /// </summary>
    class LightMeterColorimeter : ILightMeter, IColorimeter
    {
        #region Private constants
        /// <summary>
        /// Return codes of the MTCSApi calls; only MTCS_ERROR_NO_DEVICE gets its own log message,
        /// and every other nonzero code is logged as a number.
        /// </summary>
        private const int MTCS_NO_ERROR = 0;
        private const int MTCS_ERROR_NO_DEVICE = -5;
        /// <summary>
        /// Passed to MTCSInitSystem to select the device.
        /// </summary>
        private const int MTCS_USB_VENDOR_ID = 5418;
        private const int MTCS_USB_PRODUCT_ID = 33312;
        private const int MTCS_CALGEN = 90;
        #endregion Private constants

        #region Private variables
        /// <summary>
        /// Defaults that SetCalibrationSettings overwrites; Shift reaches the device only when
        /// Initialize runs.
        /// </summary>
        private double Shift = 2;
        private double LampOnThreshold = 200;
        /// <summary>
        /// Serialises MeasureAndCalculate, which overwrites all the shared result fields below; the
        /// getters read those fields after the lock has been released.
        /// </summary>
        private object CriticalSection = new object();

        /// <summary>
        /// These arrays stay null until SetCalibrationSettings runs, which Start guarantees before
        /// any measurement; XYZpp holds the offset-corrected channels and XYZ the matrix output.
        /// </summary>
        private double[] XYZpp;
        private double[] XYZ_adc_offset;
        private double[] RGB_offset;
        private double[,] matrix;
        private double[] XYZ;
        /// <summary>
        /// Results of the latest successful measurement, reset to zero at the start of each
        /// successful ADC read and kept unchanged when a read fails.
        /// </summary>
        private double x, y, z, up, vp, L, a, b, cct;
        private int nrMeasurements;
        private Boolean Started = false;
        private Boolean Initialised = false;
        private Boolean CalibrationSettingsLoaded = false;

        #endregion Private variables
        #region Private methods

        // =============================================================
        private Boolean Start()
        {
            // Calling Start again while started does nothing and returns true, and it also returns
            // true when Initialize fails. Because Started is already set, a failed initialisation
            // is not retried until Stop and Start are called again; in the meantime every
            // measurement returns false.
            if (!Started)
            {
                nrMeasurements = 0;
                if (!CalibrationSettingsLoaded)
                {
                    // Calibration settings given before Start are kept; defaults are used only
                    // when none were set.
                    SetCalibrationSettings(new CalibrationSettingsC2());
                    Logger.Instance.Log(Severity.INFORMATION, this.ToString(), "No calibration settings specified, using default values.");
                }
                Started = true;
                // Must run after Started is set, because Initialize does nothing unless Started is
                // true.
                Initialize();
            }
            return Started;
        }

        // =============================================================
        private Boolean Stop()
        {
            if (Started)
            {
                // A failed close is only logged; both flags are still cleared, so the next Start
                // runs MTCSInitSystem again.
                if (MTCSApi.MTCSCloseDevice() != MTCS_NO_ERROR)
                {
                    Logger.Instance.Log(Severity.ERROR, this.ToString(), "Could not close the C2 LightMeter device!");
                }
                Started = false;
                Initialised = false;
            }
            return Started;
        }

        // =============================================================
        private Boolean Initialize()
        {
            // Runs the three device setup calls in order, and the first failing call returns false
            // with Initialised still false.
            if (Started && !Initialised)
            {
                int retVal = MTCSApi.MTCSInitSystem(0, MTCS_USB_VENDOR_ID, MTCS_USB_PRODUCT_ID);
                if (retVal != MTCS_NO_ERROR)
                {
                    if (retVal == MTCS_ERROR_NO_DEVICE)
                    {
                        Logger.Instance.Log(Severity.ERROR, this.ToString(), String.Format("MTCSInitSystem failed: Device not found!"));
                    }
                    else
                    {
                        Logger.Instance.Log(Severity.ERROR, this.ToString(), String.Format("MTCSInitSystem failed: Error {0}", retVal));
                    }
                    return false;
                }
                // A shift of 2.7 would be sent as 2.
                retVal = MTCSApi.MTCSSetShift(0, (uint)Shift);
                if (retVal != MTCS_NO_ERROR)
                {
                    Logger.Instance.Log(Severity.ERROR, this.ToString(), String.Format("MTCSSetShift:{0}", retVal));
                    return false;
                }
                retVal = MTCSApi.MTCSSetParameter(0, 0, MTCS_CALGEN);
                if (retVal != MTCS_NO_ERROR)
                {
                    Logger.Instance.Log(Severity.ERROR, this.ToString(), String.Format("MTCSSetParameter:{0}", retVal));
                    return false;
                }
                // Set only after all three calls succeed; MeasureAndCalculate refuses to read
                // until then.
                Initialised = true;
            }
            return Initialised;
        }

        // =============================================================
        private Boolean MeasureAndCalculate()
        {
            // The whole read-and-compute sequence runs under the lock, so two concurrent queries
            // cannot interleave their updates to the shared fields.
            lock (CriticalSection)
            {
                Boolean success = true;

                if (Initialised)
                {
                    // The buffer is passed by reference to its first element so the native call
                    // can fill the array; on this path only sum[1..3] are read afterwards.
                    ushort[] sum = new ushort[15];
                    ulong[] absum = new ulong[5];
                    // compat2 is fixed to true, so readings come from MTCSGetADCAVR2, and
                    // sum[1..3] are used directly as the three channel values.
                    Boolean compat2 = true;
                    int status = 0;

                    if (compat2)
                    {
                        status = MTCSApi.MTCSGetADCAVR2(0, ref sum[0], 7000);
                    }
                    else
                    {
                        status = MTCSApi.MTCSGetADCSummen(0, ref sum[0], 400);
                    }
                    // On a nonzero status the method returns false and leaves all result fields as
                    // they were after the previous measurement.
                    if (status == MTCS_NO_ERROR)
                    {
                        double uvDenominator = 0;
                        double yr = 0;
                        double fy = 0, fz = 0, fx = 0;
                        // Reference white used to normalise X, Y and Z before L*a*b*; the Y0 of
                        // 100 fixes the scale of L.
                        double X0 = 95.03, Y0 = 100, Z0 = 108.88;
                        double eps = 0;
                        double kx = 903;
                        double X_X0, Y_Y0, Z_Z0;
                        double oneThird = 1.0 / 3.0;

                        ulong overflowCount, channelTotal;

                        x = 0.0;
                        y = 0.0;
                        z = 0.0;
                        up = 0;
                        vp = 0;
                        L = 0;
                        this.a = 0;
                        this.b = 0;
                        cct = 0;

                        nrMeasurements++;
                        if (!compat2)
                        {
                            overflowCount = sum[8] + (ulong)(sum[9] << 8);
                            channelTotal = sum[2] + (ulong)(sum[3] << 16);
                            sum[1] = (ushort)(channelTotal / overflowCount);
                            channelTotal = sum[4] + (ulong)(sum[5] << 16);
                            sum[2] = (ushort)(channelTotal / overflowCount);
                            channelTotal = sum[6] + (ulong)(sum[7] << 16);
                            sum[3] = (ushort)(channelTotal / overflowCount);
                        }
                        // With the defaults, raw readings of 1000 on all channels become
                        // 1000-20+4.96 = 984.96, 1000-20+5.568 = 985.568 and 1000-19+2.686 =
                        // 983.686.
                        XYZpp[0] = sum[1];
                        XYZpp[1] = sum[2];
                        XYZpp[2] = sum[3];
                        //Offsets (substract)
                        XYZpp[0] -= XYZ_adc_offset[0];
                        XYZpp[1] -= XYZ_adc_offset[1];
                        XYZpp[2] -= XYZ_adc_offset[2];
                        XYZpp[0] -= RGB_offset[0];
                        XYZpp[1] -= RGB_offset[1];
                        XYZpp[2] -= RGB_offset[2];

                        // Row i of the matrix gives XYZ[i]; from the values above, X =
                        // 1.301*984.96 - 0.461*985.568 + 0.143*983.686, which is about 967.75.
                        for (int i = 0; i < 3; i++)
                        {
                            XYZ[i] = (XYZpp[0] * matrix[i, 0] + XYZpp[1] * matrix[i, 1] + XYZpp[2] * matrix[i, 2]);
                        }

                        // If X+Y+Z is 0, double division yields NaN or infinity instead of
                        // throwing, and those values carry on into u', v' and the CCT estimates.
                        x = XYZ[0] / (XYZ[0] + XYZ[1] + XYZ[2]);//X/(X+Y+Z
                        y = XYZ[1] / (XYZ[0] + XYZ[1] + XYZ[2]);//Y/(X+Y+Z
                        z = XYZ[2] / (XYZ[0] + XYZ[1] + XYZ[2]);//Z/(X+Y+Z

                        //Calculate L u v
                        uvDenominator = (-2.0 * x) + (12.0 * y) + 3.0;
                        // u' and v' from x and y; e.g. x=0.3127, y=0.329 gives uvDenominator
                        // 6.3226, u'=0.1978, v'=0.4683.
                        if (uvDenominator != 0)
                        {
                            up = (4.0 * x) / uvDenominator;//up = 4x/(-2x+12y+3)
                            vp = (9.0 * y) / uvDenominator;//vp = 9y/(-2x+12y+3)
                        }
                        else
                        {
                            // Reached only when 12y - 2x equals -3 exactly.
                            up = vp = 0;
                        }

                        X_X0 = (XYZ[0] / X0);
                        Y_Y0 = (XYZ[1] / Y0);
                        Z_Z0 = (XYZ[2] / Z0);

                        // Math.Pow returns NaN for a negative base with a fractional exponent, so
                        // ratios at or below zero take the linear branch instead; for example X/X0
                        // = 0 gives fx = 16/116, which is about 0.138.
                        if (X_X0 > eps)
                        {
                            fx = Math.Pow(X_X0, oneThird);
                        }
                        else
                        {
                            fx = ((kx * X_X0 + 16.0) / 116.0);
                        }

                        if (Y_Y0 > eps)
                        {
                            fy = Math.Pow(Y_Y0, oneThird);
                        }
                        else
                        {
                            fy = ((kx * Y_Y0 + 16.0) / 116.0);
                        }

                        if (Z_Z0 > eps)
                        {
                            fz = Math.Pow(Z_Z0, oneThird);
                        }
                        else
                        {
                            fz = ((kx * Z_Z0 + 16.0) / 116.0);
                        }

                        // CIE L*: Y/Y0 = 1 gives L = 100, and LampOnThreshold is compared against
                        // this scale.
                        L = 116.0 * fy - 16.0;
                        // Equal fx and fy give a = 0, and equal fy and fz give b = 0.
                        this.a = 500.0 * (fx - fy);
                        b = 200.0 * (fy - fz);

                        // McCamy's estimate is kept only when it succeeds and is below 2999 K;
                        // otherwise the exponential formula is tried, and cct ends as 0 if that
                        // fails too. For x = 0.3127, y = 0.329, McCamy gives about 6505 K, which
                        // is not below 2999, so the exponential formula decides and gives about
                        // 6501 K.
                        if ((!CCTMcCamy(x, y, ref cct)) || !(cct < 2999))
                        {
                            if (!CCTHernandez_Andres__Lee__Romero(x, y, ref cct))
                            {
                                cct = 0;
                            }
                        }
                    }
                    else
                    {
                        success = false;
                    }
                }
                else
                {
                    success = false;
                }
                return success;
            }
        }

        // =============================================================
        private Boolean CCTMcCamy(double x, double y, ref double cct)
        {
            Boolean res = true;

            double n = 0;

            // For x = 0.3127, y = 0.329, n = -0.0193 / 0.1432, which is about -0.1348, and the
            // cubic gives about 6505.
            n = (x - 0.332) / (y - 0.1858);

            cct = -449 * Math.Pow(n, 3) + 3525 * Math.Pow(n, 2) - 6823.3 * n + 5520.33;
            // Results outside 2222..12500 set cct to 0 and return false.
            if ((cct < 2222) || (cct > 12500))
            {
                cct = 0;
                res = false;
            }
            return res;
        }

        // =============================================================
        private Boolean CCTHernandez_Andres__Lee__Romero(double x, double y, ref double cct)
        {
            Boolean res = true;
            double[] cctEstimates = new double[2];
            double n;
            int i;

            // Evaluates the exponential formula once with each of the two parameter sets,
            // xe/ye/A0/A1/t1/A2/t2 at index 0 and then at index 1; only set 0 adds the A3/t3 term.
            // For x = 0.3127, y = 0.329, set 0 gives n of about -0.1537 and an estimate of about
            // 6501.
            for (i = 0; i < 2; i++)
            {
                n = (x - xe[i]) / (y - ye[i]);
                cctEstimates[i] = A0[i] + A1[i] * Math.Exp(-1.0 * n / t1[i]) + A2[i] * Math.Exp(-1.0 * n / t2[i]);
                if (i == 0)
                {
                    cctEstimates[i] += A3 * Math.Exp(-1.0 * n / t3);
                }
            }
            // Fails when estimate 0 is under 3000 or estimate 1 is over 800000; otherwise estimate
            // 0 is used below 50000 and estimate 1 from there up.
            if (cctEstimates[0] < 3000 || cctEstimates[1] > 800000)
            {
                res = false;
                cct = 0;
            }
            else if (cctEstimates[0] < 50000)
            {
                cct = cctEstimates[0];
            }
            else
            {
                cct = cctEstimates[1];
            }
            return res;
        }
        #endregion Private methods

        #region ILightMeter implementation
        Boolean ILightMeter.Start()
        {
            return this.Start();
        }

        Boolean ILightMeter.Stop()
        {
            return this.Stop();
        }

        /// <summary>
        /// Each call takes a fresh measurement; boLampOn is set only when that measurement succeeds
        /// and is left unchanged otherwise.
        /// </summary>
        Boolean ILightMeter.GetLampState(ref Boolean boLampOn)
        {
            Boolean success = false;

            if (Started)
            {
                success = this.MeasureAndCalculate();
                if (success)
                {
                    if (L >= LampOnThreshold)
                    {
                        boLampOn = true;
                    }
                    else
                    {
                        boLampOn = false;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Like every getter here, this one triggers its own measurement, so calling two getters in
        /// a row returns values from two different readings; when not started, or on a failed read,
        /// it returns false and leaves the ref arguments unchanged.
        /// </summary>
        Boolean ILightMeter.GetRelativeLightOutput(ref double req_L)
        {
            Boolean success = false;

            if (Started)
            {
                success = this.MeasureAndCalculate();
                if (success == true)
                {
                    req_L = L;
                }
            }
            return success;
        }

        Boolean ILightMeter.GetXyYValues(ref double req_x, ref double req_y, ref double req_Y)
        {
            Boolean success = false;

            if (Started)
            {
                success = this.MeasureAndCalculate();
                if (success == true)
                {
                    req_x = x;
                    req_y = y;
                    // Y is the matrix-corrected value, not divided by Y0.
                    req_Y = XYZ[1];
                }
            }
            return success;
        }

        Boolean ILightMeter.GetLabValues(ref double req_L, ref double req_a, ref double req_b)
        {
            Boolean success = false;

            if (Started)
            {
                success = MeasureAndCalculate();
                if (success == true)
                {
                    req_L = L;
                    req_a = a;
                    req_b = b;
                }
            }
            return success;
        }

        Boolean ILightMeter.GetLuvValues(ref double req_L, ref double req_u, ref double req_v)
        {
            Boolean success = false;

            if (Started)
            {
                success = MeasureAndCalculate();
                if (success == true)
                {
                    req_L = L;
                    req_u = up;
                    req_v = vp;
                }
            }
            return success;
        }

        Boolean ILightMeter.GetTcValue(ref double req_Tc)
        {
            Boolean success = false;

            if (Started)
            {
                success = MeasureAndCalculate();
                if (success == true)
                {
                    req_Tc = cct;
                }
            }
            return success;
        }

        /// <summary>
        /// Only shows a message; the device is not touched.
        /// </summary>
        void ILightMeter.PrepareFadeTimeMeasurement()
        {
            MessageBox.Show("Prepare oscilloscope for fade time measurements");
        }

        /// <summary>
        /// int.Parse throws FormatException for any text that is not an integer, including the
        /// empty string left in res when nothing is entered.
        /// </summary>
        int ILightMeter.MeasureFadeTime()
        {
            string res = "";
            UserInput.InputBox("Fade time", "Entered. Range <0.0, 1.0]?", ref res);
            return int.Parse(res);
        }

        /// <summary>
        /// Shows the message and waits for the user to dismiss it.
        /// </summary>
        void ILightMeter.PrepareLightOutputMonitoring(string message, int measurementAccuracy)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// Both dimming-curve checks log the message at Severity.NONE and return the user's yes/no
        /// answer to the same message.
        /// </summary>
        Boolean ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonIncreasing(string message, string fileName)
        {
            Logger.Instance.Log(DraviRix.Generic.Severity.NONE, typeof(LightMeterColorimeter).ToString(), message);
            return UserInput.YesNoBox("Dimming Curve", message);
        }

        Boolean ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonDecreasing(string message, string fileName)
        {
            Logger.Instance.Log(DraviRix.Generic.Severity.NONE, typeof(LightMeterColorimeter).ToString(), message);
            return UserInput.YesNoBox("Dimming Curve", message);
        }

        Boolean ILightMeter.AnyLightFlickering(string message, string fileName)
        {
            Logger.Instance.Log(DraviRix.Generic.Severity.NONE, typeof(LightMeterColorimeter).ToString(), message);
            // The question asked is fixed, whatever message was passed in.
            return UserInput.YesNoBox("Lamp output", "Was there any flickering?");
        }
        #endregion ILightMeter implementation

        #region IColorimeter implementation
        public string SoftwareVersion
        {
            get
            {
                if (Started)
                {
                    // The same five-byte buffer is filled first by the driver call and then by the
                    // firmware call; only its first four bytes are decoded as ASCII, and each
                    // sbyte is converted to a byte before decoding.
                    sbyte[] version = new sbyte[5];
                    string driverVersion;
                    string firmwareVersion = "";

                    MTCSApi.MTCSDllGetVersion(ref version[0]);
                    driverVersion = "Driver DLL version: " + System.Text.Encoding.ASCII.GetString(Array.ConvertAll(version, (sbyte a) => (Byte)a), 0, 4);

                    int retVal = MTCSApi.MTCSReadVersion(ref version[0]);
                    // When the firmware read fails, only the driver version is returned.
                    if (retVal == MTCS_NO_ERROR)
                    {
                        firmwareVersion = String.Format("\r\nFirmware version: {0}", System.Text.Encoding.ASCII.GetString(Array.ConvertAll(version, (sbyte a) => (Byte)a), 0, 4));
                    }
                    return driverVersion + firmwareVersion;
                }
                else
                {
                    return "Interface not started";
                }
            }
        }

        /// <summary>
        /// Copies the values into new arrays and replaces the XYZ working buffers; the matrix and
        /// offsets apply from the next measurement, but Shift reaches the device only at the next
        /// Initialize, that is after Stop and Start.
        /// </summary>
        public void SetCalibrationSettings(CalibrationSettingsC2 calibSettings)
        {
            matrix = new double[3, 3] {
                             { calibSettings.RR, calibSettings.RG, calibSettings.RB },
                             { calibSettings.GR, calibSettings.GG, calibSettings.GB },
                             { calibSettings.BR, calibSettings.BG, calibSettings.BB }
		                }
            ;
            XYZ_adc_offset = new double[3] { calibSettings.Xadcoffset, calibSettings.Yadcoffset, calibSettings.Zadcoffset };
            RGB_offset = new double[3] { calibSettings.Roffset, calibSettings.Goffset, calibSettings.Boffset };
            XYZ = new double[3];
            XYZpp = new double[3];
            Shift = calibSettings.Shift;
            LampOnThreshold = calibSettings.LampOnThreshold;
            CalibrationSettingsLoaded = true;
        }
        #endregion IColorimeter implementation

        #region Private static fields
        /// <summary>
        /// Two parameter sets for the exponential CCT formula, indexed 0 and 1 in
        /// CCTHernandez_Andres__Lee__Romero; A3 and t3 belong to set 0 only.
        /// </summary>
        private static readonly double[] xe = { 0.3366, 0.3356 };
        private static readonly double[] ye = { 0.1735, 0.1691 };
        private static readonly double[] A0 = { -949.86315, 36284.48953 };
        private static readonly double[] A1 = { 6253.80338, 0.00228 };
        private static readonly double[] t1 = { 0.92159, 0.07861 };
        private static readonly double[] A2 = { 28.70599, 5.4535e-36 };
        private static readonly double[] t2 = { 0.20039, 0.01543 };
        private static readonly double A3 = 0.00004;
        private static readonly double t3 = 0.07125;
        #endregion Private static fields
    }
}
