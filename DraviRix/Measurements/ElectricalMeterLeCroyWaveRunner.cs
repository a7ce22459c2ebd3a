/*
 * Controls a networked oscilloscope through one ActiveDSO object to implement IElectricalMeter: it
 * loads setup files, sends legacy and VBS remote commands, and reads WaveScan table cells and
 * measurement means. The constructor extracts the host, and most operations then follow one
 * pattern: Connect with up to three tries, write commands with fixed sleeps, read replies through
 * ReadFromScope (which splits them at spaces into number and unit), convert to µs or ms, log, and
 * Disconnect. BitViolationMeasureSetup, the two bit-violation width readers and getScopeStopStatus
 * never connect, so they need a connection left open by an earlier call such as
 * PrepareForMeasurement1, Normaltrigger, scopeWaveScanPreparations or CaptureImage.
 */
using System;
using DraviRix.Generic;
using ACTIVEDSOLib;
using System.Threading;
using System.Net;
using System.Configuration;
using System.Reflection;
using System.IO;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Each IElectricalMeter member is implemented explicitly, so callers reach these methods only
    /// through an IElectricalMeter reference; the private static helpers below take the ActiveDSO
    /// object as a parameter rather than reading the field.
    /// </summary>
    class ElectricalMeterLeCroyWaveRunner : IElectricalMeter
    {
        /// <summary>
        /// Host passed to Connect with an "IP: " prefix and used to build the scope's web addresses
        /// for screen captures. It is assigned only when the constructor's parsing succeeds;
        /// otherwise it keeps the field default.
        /// </summary>
        string IPorHostName;
        /// <summary>
        /// Evaluates the resource description assuming the IP address is used to identify the instrument, The format for this instrument must
        /// be e.g IP::169.254.5.72.
        /// The LECROYxxxxA is exported by the license server on the PC and therefore the function checks if the right type of activeDSO instrument is returned.
        /// If not an error is generated. The LeCroy oscilloscope should not use a printer.
        /// </summary>
        /// <param name="resourceDescription"></param>
        /// <param name="IPHostName"></param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public bool EvaluateLeCroyScopeResourceDesc(String resourceDescription, ref string IPHostName, ref string logDirectory)
        {
            // The first group is greedy, so the split happens at the last "::": for "IP::name"
            // group 2 is "name", and any earlier "::" stays in group 1.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(.*)::(.*)");
            System.Text.RegularExpressions.Match match = r.Match(resourceDescription);
            // On success the host text is written through the ref parameter straight into the
            // caller's variable; logDirectory is never assigned here, so the caller's value is
            // left as passed.
            if (match.Groups.Count == 3)
            {
                IPHostName = match.Groups[2].Value;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Numbers sent to the scope and read from its replies use a decimal point, whatever the
        /// PC's regional setting.
        /// </summary>
        readonly System.Globalization.CultureInfo EnUsCultureInfo = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Shared by every method; Connect and Disconnect open and close this same object, so calls
        /// on one instance must not overlap.
        /// </summary>
        ActiveDSO dso = new ActiveDSO();

        /// <summary>
        /// A description that cannot be parsed is only logged, not thrown, so construction always
        /// succeeds and the problem surfaces later when Connect is tried with the unset host.
        /// </summary>
        public ElectricalMeterLeCroyWaveRunner(String resourceDescription)
        {
            string logDir = "";
            if (!EvaluateLeCroyScopeResourceDesc(resourceDescription, ref IPorHostName, ref logDir))
            {
                DraviRix.Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Could not evaluate " + resourceDescription);
            }
        }

        /// <summary>
        /// Rejects an empty host before trying to connect; on success the connection stays open
        /// until Stop.
        /// </summary>
        bool IElectricalMeter.Start()
        {
            if (this.IPorHostName == "")
            {
                DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "Connect", "IP or the Host name of the oscilloscope is null!, Check config settings file");
                return false;
            }
            return Connect(dso, this.IPorHostName);
        }

        /// <summary>
        /// Closes the connection through Disconnect, which retries up to three times and logs a
        /// critical error if all tries fail.
        /// </summary>
        bool IElectricalMeter.Stop()
        {
            return Disconnect(dso);
        }

        /// <summary>
        /// Chooses a setup by the message text ("3.2", "3.3", "3.7", "10.0", anything else),
        /// connects, configures the scope and disconnects at the end. Every early false return
        /// leaves the method before that final Disconnect; failures from ReadFromScope have already
        /// disconnected inside that helper.
        /// </summary>
        bool IElectricalMeter.PrepareForMeasurement(String message)
        {
            // Sent before any case connects, so it reaches the scope only through a connection dso
            // already holds, for example one opened by Start.
            dso.WriteString("DIR DISK, HDD, ACTION, CREATE, 'C:\\ScopeConfigFiles' ", true);
            string sourceFileName;
            string dsoFileName;
            string scopeVoltage;

            // Each case except "10.0" copies a .lss setup file from the PC folder to the scope's
            // HDD and recalls it with RCPN before changing individual settings, so later commands
            // adjust the loaded setup rather than being replaced by it.
            switch (message)
            {
                // Loads the setup file, then sets the channel 1 trigger level to 8.0 before
                // waiting on the scope.
                case "3.2":
                    {
                        if (!Connect(dso, this.IPorHostName))
                        {
                            return false;
                        }

                        sourceFileName = @"C:\ScopeConfigFiles\PS_3.2_Oscilloscopeconfiguration.lss";
                        dsoFileName = "PS_3.2_Oscilloscopeconfiguration.lss";
                        // A failed transfer logs a critical error and returns false without
                        // sending RCPN, so the scope keeps whatever setup it had before.
                        if (!dso.TransferFileToDso("HDD", sourceFileName, dsoFileName))
                        {
                            DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "PrepareForMeasurement", "LeCroy oscilloscope could not be prepared for measurement");
                            return false;
                        }
                        dso.WriteString("RCPN DISK, HDD, FILE, " + sourceFileName, true);
                        dso.WriteString("C1:TRIG_LEVEL 8.0", true);
                        dso.WaitForOPC();
                        break;
                    }
                // Loads the same setup file as "3.2", then switches the trigger source, sets 2
                // s/div, degausses the probe on channel 3 and applies model-specific sample and
                // trigger settings before arming a single acquisition.
                case "3.3":
                    {
                        if (!Connect(dso, this.IPorHostName))
                        {
                            return false;
                        }

                        sourceFileName = @"C:\ScopeConfigFiles\PS_3.2_Oscilloscopeconfiguration.lss";
                        dsoFileName = "PS_3.2_Oscilloscopeconfiguration.lss";
                        if (!dso.TransferFileToDso("HDD", sourceFileName, dsoFileName))
                        {
                            DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "PrepareForMeasurement", "LeCroy oscilloscope could not be prepared for measurement");
                            return false;
                        }
                        dso.WriteString("RCPN DISK, HDD, FILE, " + sourceFileName, true);
                        dso.WaitForOPC();

                        // One-element arrays so ReadFromScope can replace them with the reply
                        // split at spaces; element 0 is the reply's first word.
                        String[] probeName = { "" };
                        String[] modelName = { "" };
                        dso.WriteString("vbs? 'app.Acquisition.C1.view=False'", true);
                        dso.WriteString("vbs? 'app.Acquisition.Trigger.Source = 2'", true);
                        Thread.Sleep(500);
                        dso.WriteString("TDIV 2.0S", true);
                        dso.WriteString("vbs? 'app.Acquisition.Horizontal.SampleMode= 3'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs? 'return = app.Acquisition.C3.InputB.ProbeName'", true);
                        // The probe name read here is inserted into the Degauss command below, so
                        // the read must succeed first; on failure ReadFromScope has already
                        // disconnected.
                        if (!ReadFromScope(dso, "vbs? 'return = app.Acquisition.C3.InputB.ProbeName'", ref probeName))
                        {
                            return false;
                        }
                        // The 10 s sleep that follows gives the degauss time to finish before
                        // further channel 3 settings are sent.
                        dso.WriteString("vbs? 'app.Acquisition.C3.InputB." + probeName[0] + ".Degauss'", true);
                        Thread.Sleep(10000);
                        dso.WriteString("TRMD SINGLE", true);
                        dso.WriteString("vbs? 'app.Acquisition.C3.view=True'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs? 'app.WaveScan.Enable = False'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs  'app.Zoom.Z1.View = False'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs? 'app.Acquisition.C3.VerOffset = 0.00'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs? 'app.Acquisition.C3.InputB.VerScale= 0.02'", true);
                        Thread.Sleep(500);
                        dso.WriteString("vbs? 'app.Acquisition.Trigger.Type = 3'", true);
                        Thread.Sleep(500);
                        // The model decides between two command sets: the model in the comparison
                        // gets sample mode 4, and any other model gets window-trigger source, mode
                        // and levels 15.00 and 1.00.
                        if (!ReadFromScope(dso, "vbs? 'return = app.InstrumentModel'", ref modelName))
                        {
                            return false;
                        }
                        // Compared with the reply's first word only, so a model text containing a
                        // space would never match.
                        if (modelName[0] == "WR64MXi-A")
                        {
                            dso.WriteString("vbs? 'app.Acquisition.Horizontal.SampleMode= 4'", true);
                            Thread.Sleep(500);
                        }
                        else
                        {
                            dso.WriteString("vbs? 'app.Acquisition.Trigger.Window.Source = 0'", true);
                            Thread.Sleep(500);
                            dso.WriteString("vbs? 'app.Acquisition.Trigger.Window.Mode = 0'", true);
                            Thread.Sleep(500);
                            dso.WriteString("vbs? 'app.Acquisition.Trigger.Window.UpperLevel = 15.00'", true);
                            Thread.Sleep(500);
                            dso.WriteString("vbs? 'app.Acquisition.Trigger.Window.LowerLevel = 1.00'", true);
                            Thread.Sleep(500);
                        }
                        dso.WriteString("vbs? 'app.Measure.P1.Source1= 2'", true);
                        dso.WriteString("vbs? 'app.Measure.P2.Source1= 2'", true);
                        dso.WriteString("vbs? 'app.Measure.P6.view= false'", true);
                        dso.WriteString("vbs? 'app.Acquisition.C1.view=True'", true);
                        dso.WriteString("vbs? 'app.Cursors.View=False'", true);
                        // The model is read again after the measurement settings, and the sample
                        // mode is chosen the same way: 4 for the listed model, 3 otherwise.
                        if (!ReadFromScope(dso, "vbs? 'return = app.InstrumentModel'", ref modelName))
                        {
                            return false;
                        }
                        if (modelName[0] == "WR64MXi-A")
                        {
                            dso.WriteString("vbs? 'app.Acquisition.Horizontal.SampleMode= 4'", true);
                            Thread.Sleep(500);
                        }
                        else
                        {
                            dso.WriteString("vbs? 'app.Acquisition.Horizontal.SampleMode= 3'", true);
                            Thread.Sleep(500);
                        }
                        // The acquisition is armed twice with a WaitForOPC and a 100 ms pause in
                        // between; the scope ends this case in single trigger mode.
                        dso.WriteString("TRMD  SINGLE", true);
                        dso.WaitForOPC();
                        Thread.Sleep(100);
                        dso.WriteString("TRMD  SINGLE", true);
                        break;
                    }
                // Sets up a WaveScan width-at-level scan in normal trigger mode on the loaded
                // setup, with the timebase ending at 0.5 s/div and the scan slope set to 1.
                case "3.7":
                    {
                        if (!Connect(dso, this.IPorHostName))
                        {
                            return false;
                        }

                        sourceFileName = @"C:\ScopeConfigFiles\PS_3.2_Oscilloscopeconfiguration.lss";
                        dsoFileName = "PS_3.2_Oscilloscopeconfiguration.lss";
                        if (!dso.TransferFileToDso("HDD", sourceFileName, dsoFileName))
                        {
                            DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "PrepareForMeasurement", "LeCroy oscilloscope could not be prepared for measurement");
                            return false;
                        }
                        dso.WriteString("RCPN DISK, HDD, FILE, " + sourceFileName, true);
                        dso.WaitForOPC();
                        dso.WriteString("TRMD NORMAL", true);
                        dso.WriteString("vbs? 'app.Measure.P6.view=False'", true);
                        // Two timebase commands in a row; the second one, 0.5 s/div, is the
                        // setting the scope keeps.
                        dso.WriteString("TDIV 1S", true);
                        dso.WriteString("TDIV 0.5S", true);
                        dso.WriteString("vbs? 'app.WaveScan.Enable = True'", true);
                        //width_at_level mode.
                        dso.WriteString("VBS? 'app.WaveScan.Measurement = \"WidthAtlevel\"'", true);
                        Thread.Sleep(100);
                        dso.WriteString("vbs  'app.WaveScan.ShowTimes = True'", true);
                        dso.WriteString("vbs  'app.Zoom.Z1.View = False'", true);
                        Thread.Sleep(300);
                        dso.WriteString("vbs? 'app.WaveScan.Mode = 3'", true);
                        Thread.Sleep(100);
                        // Written into the VBS string with int.ToString, which has no decimal
                        // separator, so the current culture does not change the command.
                        int slope = 1;
                        dso.WriteString("vbs? 'app.WaveScan.MeasureProc.slope = " + slope.ToString() + "'", true);
                        Thread.Sleep(100);
                        break;
                    }
                // Only re-arms the scope without loading a setup: reads the trigger mode, and if
                // it is "Stopped" arms once and waits 10 s, then always arms again and waits
                // another 10 s.
                case "10.0":
                    {
                        String[] scopeVerify = { "" };

                        if (!Connect(dso, this.IPorHostName))
                        {
                            return false;
                        }
                        if (!ReadFromScope(dso, "vbs? 'return = app.Acquisition.TriggerMode'", ref scopeVerify))
                        {
                            return false;
                        }
                        // The stopped-state test uses the first space-separated word of the reply,
                        // so a reply of "Stopped" matches and any other text skips the extra arm.
                        if (scopeVerify[0] == "Stopped")
                        {
                            dso.WriteString("TRMD  SINGLE", true);
                            Thread.Sleep(10000);
                        }
                        dso.WriteString("TRMD  SINGLE", true);
                        Thread.Sleep(10000);
                        dso.WaitForOPC();
                        break;

                    }

                // Any other message is logged at Error level and loads the general configuration
                // file, then sets an edge trigger with negative slope at 8 V and holdoff of 16
                // events.
                default:
                    {
                        DraviRix.Generic.Logger.Instance.Log(Severity.Error, this.ToString(), message);
                        if (!Connect(dso, this.IPorHostName))
                        {
                            return false;
                        }

                        sourceFileName = @"C:\ScopeConfigFiles\oscilloscopeconfiguration.lss";
                        dsoFileName = "oscilloscopeconfiguration.lss";
                        if (!dso.TransferFileToDso("HDD", sourceFileName, dsoFileName))
                        {
                            DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "PrepareForMeasurement", "LeCroy oscilloscope could not be prepared for measurement");
                            return false;
                        }
                        dso.WriteString("RCPN DISK, HDD, FILE, " + sourceFileName, true);
                        dso.WaitForOPC();
                        dso.WriteString("TRMD SINGLE", true);
                        string trigSelect = "C1:TRig_SElect EDGE";
                        // When WriteString returns false for the legacy edge-select command, the
                        // same setting is sent again in VBS form.
                        if (!dso.WriteString(trigSelect, true))
                        {
                            trigSelect = "VBS? 'app.Acquisition.Trigger.Type  = \"Edge\"'";
                            dso.WriteString(trigSelect, true);
                        }

                        string trigSlope = "C1:TRIG_SLOPE NEG";
                        bool legacyCommandAccepted;
                        // The result of the slope command is kept and also decides, below, whether
                        // the trigger level is re-sent in VBS form, so both fallbacks follow this
                        // one test.
                        legacyCommandAccepted = dso.WriteString(trigSlope, true);
                        if (!legacyCommandAccepted)
                        {
                            trigSlope = "VBS? 'app.Acquisition.Trigger.Edge.Slope  = \"Negative\"'";
                            dso.WriteString(trigSlope, true);
                        }
                        // Integer formatting gives "8", so the VBS level command reads Level = "8"
                        // in every culture.
                        scopeVoltage = 8.ToString();
                        string voltageLevel = "C1:TRIG_LEVEL 8.0";

                        dso.WriteString(voltageLevel, true);
                        // The legacy level command is always sent; the VBS level is added only
                        // when the legacy slope command was refused.
                        if (!legacyCommandAccepted)
                        {
                            voltageLevel = "VBS? 'app.Acquisition.Trigger.Edge.Level  = \"" + scopeVoltage + "\"'";
                            dso.WriteString(voltageLevel, true);
                        }
                        dso.WriteString("vbs? 'app.Acquisition.Trigger.HoldoffEvents = 16'", true);
                        dso.WriteString("", true);
                        dso.WaitForOPC();

                        Thread.Sleep(1000);
                        break;
                    }
            }
            // Reached by every case that did not return early, so the connection is closed after a
            // successful setup.
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Connects, runs AutoSetup and waits 10 s, loads the general setup file, then sets a width
        /// trigger on C1 at 8 V with in-range limits and a 1 ms/div, −3.5 ms timebase. It returns
        /// true without disconnecting, so later calls continue on the open connection.
        /// </summary>
        bool IElectricalMeter.PrepareForMeasurement1(String message)
        {
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            // AutoSetup runs before the setup file is recalled, so the recalled file and the
            // commands below override what AutoSetup chose.
            dso.WriteString("vbs? 'app.AutoSetup'", true);
            Thread.Sleep(10000);
            dso.WaitForOPC();

            DraviRix.Generic.Logger.Instance.Log(Severity.Error, this.ToString(), message);
            dso.WriteString("DIR DISK, HDD, ACTION, CREATE, 'C:\\ScopeConfigFiles' ", true);
            string trigSelect;
            string sourceFileName = @"C:\ScopeConfigFiles\oscilloscopeconfiguration.lss";
            string dsoFileName = "oscilloscopeconfiguration.lss";
            // On transfer failure the method returns false while still connected, because no
            // Disconnect is called here.
            if (!dso.TransferFileToDso("HDD", sourceFileName, dsoFileName))
            {
                DraviRix.Generic.Logger.Instance.Log(Severity.CriticalError, "PrepareForMeasurement", "LeCroy oscilloscope could not be prepared for measurement");
                return false;
            }
            dso.WriteString("RCPN DISK, HDD, FILE, " + sourceFileName, true);
            Thread.Sleep(500);
            dso.WaitForOPC();

            dso.WriteString("vbs?  'app.Zoom.Z1.View = False'", true);
            Thread.Sleep(100);
            
            dso.WriteString("TRMD NORMAL", true);
            
            // legacyCommandAccepted is taken from this select command and later also decides
            // whether the width level is re-sent in VBS form.
            trigSelect = "C1:TRig_SElect WIDTH";
            bool legacyCommandAccepted;
            legacyCommandAccepted = dso.WriteString(trigSelect, true);
            if (!legacyCommandAccepted)
            {
                trigSelect = "VBS? 'app.Acquisition.Trigger.Type  = \"Width\"'";
                dso.WriteString(trigSelect, true);
            }
            
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.Source =\"C1\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            //WIDTHCoupling
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.Coupling =\"DC\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.Slope  = \"Positive\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            
            // As in the default case, the legacy C1 level is always written and the VBS width
            // level, "8", is added only when the legacy select was refused.
            string scopeVoltage = 8.ToString();
            string voltageLevel = "C1:TRIG_LEVEL 8.0";

            dso.WriteString(voltageLevel, true);
            if (!legacyCommandAccepted)
            {
                voltageLevel = "VBS? 'app.Acquisition.Trigger.Width.Level  = \"" + scopeVoltage + "\"'";
                dso.WriteString(voltageLevel, true);
            }

            // The in-range condition and the limits range mode are written before TimeHigh and
            // TimeLow, with sleeps between each command.
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.Condition =\"InRange\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);

            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.RangeMode =\"Limits\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(1000);
            
            //Time High(Width Max)
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.TimeHigh =\"11 ms\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);            
            
            //Time low(Width Min)
            trigSelect = "VBS? 'app.Acquisition.Trigger.Width.TimeLow =\"4 ms\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            
            //Horizontal  Scale
            trigSelect = "VBS? 'app.Acquisition.Horizontal.HorScale =\"1.00 ms\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            //Horizontal PositionT
            trigSelect = "VBS? 'app.Acquisition.Horizontal.HorOffset =\"-3.50 ms\"'";
            dso.WriteString(trigSelect, true);
            Thread.Sleep(500);
            
            // Ends with a WaitForOPC and a 1 s sleep and leaves the connection open.
            dso.WaitForOPC();
            Thread.Sleep(1000);
            return true;
        }

        /// <summary>
        /// Connects and switches the trigger from AUTO to NORMAL, with sleeps and WaitForOPC after
        /// each command; the connection stays open on return.
        /// </summary>
        bool IElectricalMeter.Normaltrigger()
        {

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("TRMD AUTO", true);
            Thread.Sleep(500);
            dso.WaitForOPC();
            dso.WriteString("TRMD NORMAL", true);
            Thread.Sleep(500);
            dso.WaitForOPC();
            Thread.Sleep(500);
            return true;
        }

        /// <summary>
        /// Connects and turns on WaveScan in width-at-level mode with an absolute level, slope 2
        /// and FirstWhenBoth 1, then returns while still connected. GetPulseWidthAtLevel later
        /// overwrites only the slope, so the level set here stays in force for those reads.
        /// </summary>
        bool IElectricalMeter.scopeWaveScanPreparations(double voltageLevel)
        {
            // The existing comments label 2 as both slopes and 1 as a position; the values are
            // written into the VBS strings unchanged.
            int slope = 2;
            int firstWhenBoth = 1;// position

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            Thread.Sleep(500);

            // Start WaveScan functionality.
            dso.WriteString("", true);
            dso.WriteString("vbs? 'app.WaveScan.Enable = True'", true);
            Thread.Sleep(100);
            
            // ShowTimes is set to False and later to True, with the zoom trace hidden in between;
            // True is the value the scope keeps.
            dso.WriteString("vbs?  'app.WaveScan.ShowTimes = False'", true);
            Thread.Sleep(300);
            
            dso.WriteString("vbs?  'app.Zoom.Z1.View = False'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs?  'app.WaveScan.ShowTimes = True'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs?  'app.WaveScan.ScanDecode.View = True'", true);
            Thread.Sleep(300);
            
            dso.WriteString("vbs? 'app.WaveScan.Mode = 3'", true);
            Thread.Sleep(100);
            //width_at_level mode.
            dso.WriteString("VBS? 'app.WaveScan.Measurement = \"WidthAtlevel\"'", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.LevelType = 0'", true);
            Thread.Sleep(100);

            // Formatted with en-US so a level of 8.5 is sent as "8.5" even on a PC whose culture
            // uses a comma.
            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.AbsLevel = " + voltageLevel.ToString(EnUsCultureInfo) + "'", true);
            Thread.Sleep(100);
            //slope 'Both' = 2
            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.slope = " + slope.ToString() + "'", true);
            Thread.Sleep(100);
            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.FirstWhenBoth = " + firstWhenBoth.ToString() + "'", true);
            Thread.Sleep(100);

            // No Disconnect follows: the scan settings stay active for the pulse-width readers
            // that run on this connection.
            dso.WaitForOPC();
            return true;

        }
        /// <summary>
        /// Sends its commands without connecting, so it needs an open connection. It sets parameter
        /// P1 to a width measurement on source 0 at an absolute 8.0 V level, then sets up pass/fail
        /// qualifiers Q1 to Q3 on P1 with fixed limits, enables testing and actions, and always
        /// returns true.
        /// </summary>
        bool IElectricalMeter.BitViolationMeasureSetup()
        {

            //measure the pulse width of the 3 signals

            //---------------------------------Start App Measure-------------------------------------
            //Measure(We always measure over C1)

            {
                // Values written as numbers into the VBS strings; their meanings come only from
                // the inline comments.
                int measureMode = 0;// Measure Statistics
                int paraMeasType = 0;// width t

                int source1 = 0;// if paraMeasType = 0/1/2/3/4/5/19/20/21 then SourceIndex defines the area of the waveform 
                //to which the measurement formula is to be applied. SourceIndex = 0/1/2/3 for Channel 1/2/3/ 4, 
                //4/5 for Math 1/2,12/13/14 for Zoom 1/2/3, 24 for F(?);

                int paraEngine = 17;// 17/18/19  Engine for Q1/2/3

                //define  threshold
                int levelType = 0;// absolute values

                double absLevel = 8.0;
                int Slope = 2;// Both
                int firstWhenBoth = 1;//position


                dso.WriteString("vbs? 'app.Measure.ShowMeasure = true' ", true);
                Thread.Sleep(100);
                 
                dso.WriteString("vbs? 'app.Measure.MeasureSet =  " + measureMode.ToString() + "'", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.View = true' ", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.MeasurementType =  " + paraMeasType.ToString() + "'", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.Source1 =  " + source1.ToString() + "'", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.ParamEngine =  " + paraEngine.ToString() + "'", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.Operator.LevelType = " + levelType.ToString() + "' ", true);
                Thread.Sleep(100);

                // Formatted with en-US so the level reaches the scope as "8" whatever the PC
                // culture.
                dso.WriteString("vbs? 'app.Measure.P1.Operator.AbsLevel = " + absLevel.ToString(EnUsCultureInfo) + "' ", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.Operator.Slope = " + Slope.ToString() + "' ", true);
                Thread.Sleep(100);

                dso.WriteString("vbs? 'app.Measure.P1.Operator.FirstWhenBoth = " + firstWhenBoth.ToString() + "' ", true);
                Thread.Sleep(100);

                dso.WaitForOPC();
            }

            //------------------------------End  App Measure-------------------------


            //testing
            string testeq = "(Q1+Q2+Q3)";
            
            // Q1
            int passfail_Q1_ps1 = 0;// PassFail Source1 index
            // Q1 uses condition 0 with a limit of 0.0003667, which is 366.7 µs when read as
            // seconds, the same figure as the half-bit minimum in the width checks below.
            int passfail_Q1_condEngine = 0;// Criteria
            int passfail_Q1_CompareValue = 1;//Compare Values
            int passfail_Q1_Condition = 0;//PassFail Condition
            double passfail_Q1_Limit = 0.0003667;//366.7
            
            //Q2
            int passfail_Q2_ps1 = 0;// PassFail Source1 index
            int passfail_Q2_condEngine = 0;
            int passfail_Q2_Compare_Value = 1;
            int passfail_Q2_Condition = 1;
          
            // Q2's 0.0009334 is 933.4 µs when read as seconds, the same figure as the double
            // half-bit maximum used below.
            double passfail_Q2_Limit = 0.0009334;

            
            //Q3
            int passfail_Q3_ps1 = 0;// PassFail Source1 index
            int passfail_Q3_condEngine = 0;
            int passfail_Q3_CompareValue = 1;
            int passfail_Q3_Condition = 6; //InAbsoluteRange
           
            // With Limit 0.0006 and Delta 0.0001333, Limit minus Delta is 0.0004667 and Limit plus
            // Delta is 0.0007333.
            double passfail_Q3_Limit = 0.0006;
            double passfail_Q3_Delta = 0.0001333;


            dso.WriteString("vbs? 'app.PassFail.Testing = true' ", true);
            Thread.Sleep(100);

            // Testing is written first as true and then as the text (Q1+Q2+Q3); after the three
            // qualifiers are configured it is written as true again below.
            dso.WriteString("vbs? 'app.PassFail.Testing = " + testeq + " '", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.PassFail.Q1.View = true' ", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.PassFail.Q1.PSource1 = " + passfail_Q1_ps1.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q1.ConditionEngine = " + passfail_Q1_condEngine.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q1.Operator.CompareValues = " + passfail_Q1_CompareValue.ToString() + "'", true);
            Thread.Sleep(100);
           
            dso.WriteString("vbs? 'app.PassFail.Q1.Operator.Condition = " + passfail_Q1_Condition.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q1.Operator.Limit = " + passfail_Q1_Limit.ToString(EnUsCultureInfo) + "'", true);
            Thread.Sleep(100);
            dso.WaitForOPC();


            dso.WriteString("vbs? 'app.PassFail.Q2.View = true' ", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.PassFail.Q2.PSource1 = " + passfail_Q2_ps1.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q2.ConditionEngine = " + passfail_Q2_condEngine.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q2.Operator.CompareValues = " + passfail_Q2_Compare_Value.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q2.Operator.Condition = " + passfail_Q2_Condition.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q2.Operator.Limit = " + passfail_Q2_Limit.ToString(EnUsCultureInfo) + "'", true);
            Thread.Sleep(100);
            
            dso.WaitForOPC();



            dso.WriteString("vbs? 'app.PassFail.Q3.View = true' ", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.PassFail.Q3.PSource1 = " + passfail_Q3_ps1.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q3.ConditionEngine = " + passfail_Q3_condEngine.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q3.Operator.CompareValues = " + passfail_Q3_CompareValue.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q3.Operator.Condition = " + passfail_Q3_Condition.ToString() + "'", true);
            Thread.Sleep(100);
            
            dso.WriteString("vbs? 'app.PassFail.Q3.Operator.Limit = " + passfail_Q3_Limit.ToString(EnUsCultureInfo) + "'", true);
            Thread.Sleep(100);

            dso.WriteString("vbs? 'app.PassFail.Q3.Operator.Delta = " + passfail_Q3_Delta.ToString(EnUsCultureInfo) + "'", true);
            Thread.Sleep(100);

            dso.WaitForOPC();

            dso.WriteString("vbs? 'app.PassFail.Testing = true' ", true);
            Thread.Sleep(100);
           

            // Predefined condition 2 and ActionOn 0 are written as plain numbers, followed by
            // enabling Stop, before the final WaitForOPC.
            int passfail_predefCondition = 2;// odd and even pulses
            int passfail_actionsOn = 0;// stop on failure

            dso.WriteString("vbs? 'app.PassFail.EnableActions = true' ", true);
            Thread.Sleep(100);
            dso.WriteString("vbs? 'app.PassFail.PredefinedConditions = " + passfail_predefCondition.ToString() + "'", true);// odd and even pulses
            Thread.Sleep(100);
            dso.WriteString("vbs? 'app.PassFail.ActionOn = " + passfail_actionsOn.ToString() + "'", true);
            Thread.Sleep(100);
            dso.WriteString("vbs? 'app.PassFail.Stop = true' ", true);
            Thread.Sleep(100);
            dso.WaitForOPC();
            return true;
        }

        /// <summary>
        /// Fixes the level at 8.0 and requests a high pulse, so the helper sets WaveScan slope 0
        /// before reading the table row.
        /// </summary>
        bool IElectricalMeter.GetHighPulseWidthAt8V(int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(true, 8.0, pulseNumber, ref measuredValue);
        }

        /// <summary>
        /// Forwards unchanged to the array overload of GetPulseWidthAtLevel, which connects to
        /// nothing and needs an open connection with WaveScan already configured.
        /// </summary>
        bool IElectricalMeter.GetLowHighPulseWidthAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal)
        {
            return GetPulseWidthAtLevel(LowHighPulseArray, value1, ref ErrorNumPul, ref ErrPulWidthVal);
        }

        /// <summary>
        /// Forwards to GetPulseWidthSamplesAtLevel; halfBitCnt must hold the number of 1 entries in
        /// the array on entry because it sizes the sample arrays.
        /// </summary>
        bool IElectricalMeter.GetLowHighPulseWidthSamplesAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal, ref double[] halfBitValAry, ref double[] doubleHalfBitValAry, ref int halfBitCnt, ref int doubleHalfBitCnt)
        {
            return GetPulseWidthSamplesAtLevel(LowHighPulseArray, value1, ref ErrorNumPul, ref ErrPulWidthVal, ref halfBitValAry, ref doubleHalfBitValAry, ref halfBitCnt, ref doubleHalfBitCnt);
        }
        

        /// <summary>
        /// Same as the high variant with slope 1, at a fixed 8.0 level.
        /// </summary>
        bool IElectricalMeter.GetLowPulseWidthAt8V(int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(false, 8.0, pulseNumber, ref measuredValue);
        }

        /// <summary>
        /// The level is passed through to the helper, which reads the row of the WaveScan table
        /// already on screen.
        /// </summary>
        bool IElectricalMeter.GetHighPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(true, voltageLevel, pulseNumber, ref measuredValue);
        }

        bool IElectricalMeter.GetLowPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            return GetPulseWidthAtLevel(false, voltageLevel, pulseNumber, ref measuredValue);
        }

        /// <summary>
        /// false selects the "Fall time" WaveScan measurement in the helper; the rise variant below
        /// passes true.
        /// </summary>
        bool IElectricalMeter.GetFallTimeRelative(int edgeNumber, ref double timeValue)
        {
            return GetFallRiseTimeRelative(false, edgeNumber, ref timeValue);
        }

        bool IElectricalMeter.GetRiseTimeRelative(int edgeNumber, ref double timeValue)
        {
            return GetFallRiseTimeRelative(true, edgeNumber, ref timeValue);
        }

        /// <summary>
        /// Vlow and Vhigh become the absolute low and high scan levels sent in en-US format by the
        /// helper.
        /// </summary>
        bool IElectricalMeter.GetFallTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue)
        {
            return GetFallRiseTimeAbsolute(false, edgeNumber, Vlow, Vhigh, ref timeValue);
        }

        bool IElectricalMeter.GetRiseTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue)
        {
            return GetFallRiseTimeAbsolute(true, edgeNumber, Vlow, Vhigh, ref timeValue);
        }
        /// <summary>
        /// Points the value High
        /// </summary>
        /// <param name="High"></param>
        /// <returns></returns>
        bool IElectricalMeter.GetVhigh(ref double Vhigh)
        {
            // Connects, sets the timebase to 1000 µs/div, reads the mean of parameter P1 as the
            // high voltage, rounds it up when its fraction is 0.9 or more, logs it and
            // disconnects.
            String[] PointsValue = { "" };
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("", true);
            // Two timebase commands with sleeps; 1000 µs/div is the setting that remains before
            // the read.
            dso.WriteString("TDIV 2000US", true);
            Thread.Sleep(300);
            dso.WriteString("TDIV 1000US", true);
            Thread.Sleep(300);
            dso.WriteString("vbs? 'return = app.Measure.P1.mean.Result.Value'", true);
            Thread.Sleep(200);

            // ReadFromScope writes the query again itself; a failure there has already
            // disconnected.
            if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P1.mean.Result.Value'", ref PointsValue))
            {
                return false;
            }

            Vhigh = Convert.ToDouble(PointsValue[0], EnUsCultureInfo);
            // Appending ".0" guarantees an element 1: 11.93 becomes "11.93.0" and splits to "11",
            // "93", "0"; an integer such as 12 becomes "12.0" with element 1 "0". A value printed
            // in exponent form, such as 1E-05, has no point and also yields "0".
            String[] integerAndFraction = (Vhigh.ToString(EnUsCultureInfo) + ".0").Split('.');
            decimal fraction;
            int fractionDigits = integerAndFraction[1].Length;
            string fractionText = integerAndFraction[1].PadLeft(fractionDigits + 1, '.');
            Decimal.TryParse(fractionText, System.Globalization.NumberStyles.Number, EnUsCultureInfo, out fraction);
            // The fraction is parsed from its digits alone: "93" padded to ".93" gives 0.93, so
            // 11.93 becomes 12. Values with a smaller fraction are kept unrounded. For a negative
            // value such as −3.95, Math.Ceiling gives −3.
            if (fraction >= 0.9m)
            {
                Vhigh = Math.Ceiling(Vhigh);
            }

            // Logged through the Error severity with two decimals; the stored value itself is not
            // rounded by this formatting.
            Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Measured high voltage is: " + Vhigh.ToString("0.00") + "V");
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Points the value Low
        /// </summary>
        /// <param name="Low"></param>
        /// <returns></returns>
        bool IElectricalMeter.GetVlow(ref double Vlow)
        {

            // Same sequence as GetVhigh but reads the mean of parameter P2 and applies no rounding
            // to the result.
            String[] PointsValue = { "" };
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("", true);
            dso.WriteString("TDIV 2000US", true);
            Thread.Sleep(300);
            dso.WriteString("TDIV 1000US", true);
            Thread.Sleep(300);
            dso.WriteString("vbs? 'return = app.Measure.P2.mean.Result.Value'", true);
            Thread.Sleep(200);
            if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P2.mean.Result.Value'", ref PointsValue))
            {
                return false;
            }
            // Parsed with en-US so a reply using a decimal point converts the same on every PC.
            Vlow = Convert.ToDouble(PointsValue[0], EnUsCultureInfo);
            Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Measured low voltage is: " + Vlow.ToString("0.00") + "V");
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// measures the phase current from the difference of the two measured mean values
        /// </summary>
        /// <param name="ivalue"></param>
        /// <returns>false if the scope could not be read or the screen image was not captured</returns>
        bool IElectricalMeter.GetPhasecurrent(ref double ivalue, string imageName)
        {
            // Connects, reads the model, saves a timestamped screen capture to the configured log
            // folder, reads the means of P1 and P2, and returns 1000 times the absolute difference
            // of their absolute values. Any failed read or a missing image file returns false.
            string[] modelname = { "" };
            string[] P1Value = { "" };
            string[] P2Value = { "" };
            double p1Mean = 0.0;
            double p2Mean = 0.0;
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }

            if (!ReadFromScope(dso, "vbs? 'return = app.InstrumentModel'", ref modelname))
            {
                return false;
            }

            //to get folderpath from config file
            string assemblyPath = Assembly.GetAssembly(typeof(DraviRix.Test.TestRunner)).Location;
            string logDirectory;
            // Reads the configuration belonging to the assembly that holds TestRunner; if LOG_DIR
            // is absent there, the system temp folder is used.
            Configuration myAssemblyConfig = ConfigurationManager.OpenExeConfiguration(assemblyPath);

            if (myAssemblyConfig.AppSettings.Settings["LOG_DIR"] != null)
            {
                logDirectory = myAssemblyConfig.AppSettings.Settings["LOG_DIR"].Value;
            }
            else
            {
                logDirectory = Path.GetTempPath();
            }

            // The listed model first waits 6 s and stops the trigger before changing the timebase;
            // other models wait 10 s and keep acquiring. Both branches then capture the screen and
            // read the two means.
            if (modelname[0] == "WR64MXi-A")
            {
                Thread.Sleep(6000);
                dso.WriteString("TRMD STOP", true);
                dso.WriteString("TDIV 200MS", true);
                Thread.Sleep(100);
                dso.WriteString("TDIV 1000MS", true);
                Thread.Sleep(100);

                dso.WaitForOPC();

                // Connect is called again on the already-open dso before the capture; its retries
                // and logging apply as usual.
                if (!Connect(dso, this.IPorHostName))
                {
                    return false;
                }
                // The imageName argument is replaced by a fixed base name in the log folder, so
                // the caller's value is never used for the file name.
                imageName = logDirectory + "\\DaliEd2_101_12_4_03_Impl";
                dso.WriteString("vbs 'app.Utility.Remote.HTTPScreenCapture = true'", true);
                string stampstring = GetTimestamp(DateTime.Now);
                string imgscopePathphase = imageName + stampstring + "_Phasecurrent.png";
                // The PNG is fetched over HTTP from the scope; if the download fails, WebClient
                // throws and the File.Exists check is not reached.
                CopyScopePictureToFileOnPC(imgscopePathphase);
                if (!File.Exists(imgscopePathphase))
                {
                    return false;
                }


                // The means are read after the capture, so they come from the same stopped
                // acquisition on the listed model.
                if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P1.mean.Result.Value'", ref P1Value))
                {
                    return false;
                }
                Thread.Sleep(100);
                if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P2.mean.Result.Value'", ref P2Value))
                {
                    return false;
                }
            }
            else
            {
                // On other models the timebase is set to 500 ms/div, and it is written again
                // before the reads.
                Thread.Sleep(10000);

                dso.WriteString("TDIV 200MS", true);
                Thread.Sleep(100);
                dso.WriteString("TDIV 500MS", true);
                Thread.Sleep(100);
                dso.WaitForOPC();
                if (!Connect(dso, this.IPorHostName))
                {
                    return false;
                }
                imageName = logDirectory + "\\DaliEd2_101_12_4_03_Impl";
                dso.WriteString("vbs 'app.Utility.Remote.HTTPScreenCapture = true'", true);
                string stampstring = GetTimestamp(DateTime.Now);
                string imgscopePathphase = imageName + stampstring + "_Phasecurrent.png";
                CopyScopePictureToFileOnPC(imgscopePathphase);
                if (!File.Exists(imgscopePathphase))
                {
                    return false;
                }
                dso.WriteString("TDIV 500MS", true);
                Thread.Sleep(100);
                if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P1.mean.Result.Value'", ref P1Value))
                {
                    return false;
                }
                Thread.Sleep(100);
                if (!ReadFromScope(dso, "vbs? 'return = app.Measure.P2.mean.Result.Value'", ref P2Value))
                {
                    return false;
                }
            }

            // Both means are made positive first: P1 = −0.012 and P2 = 0.035 become 0.012 and
            // 0.035, and the difference 0.023 times 1000 gives 23.
            p1Mean = Convert.ToDouble(P1Value[0], EnUsCultureInfo);
            p2Mean = Convert.ToDouble(P2Value[0], EnUsCultureInfo);
            p1Mean = Math.Abs(p1Mean);
            p2Mean = Math.Abs(p2Mean);
            // Either branch yields the absolute difference, so the order of P1 and P2 does not
            // change the result.
            if (p2Mean > p1Mean)
            {
                p1Mean = p2Mean - p1Mean;
                p1Mean = Math.Abs(p1Mean);
                ivalue = p1Mean * 1000;
            }
            else
            {
                p2Mean = p2Mean - p1Mean;
                p2Mean = Math.Abs(p2Mean);
                ivalue = p2Mean * 1000;
            }
            // The scope is re-armed for a single acquisition before the connection is closed.
            dso.WriteString("TRMD SINGLE", true);
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GET POINT Value
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        bool IElectricalMeter.GetPoint(ref double value)
        {
            // Connects, stops the trigger, and reads the start and end times of WaveScan row 1; it
            // returns their difference in ms, rounded to 0.1 and pushed up to the next whole
            // number when the unrounded fraction is 0.9 or more.
            string[] startCell = { "" };
            string[] endCell = { "" };

            //for double differance holding purpose
            double startMs, endMs;
            startMs = 0;
            endMs = 0;

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            System.Threading.Thread.Sleep(1000);
            // Stopping the trigger freezes the WaveScan table so that both cells come from the
            // same acquisition.
            dso.WriteString("TRMD STOP", true);
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + 1 + ",2)'", ref startCell))
            {
                return false;
            }
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + 1 + ",3)'", ref endCell))
            {
                return false;
            }

            // Compares the raw reply text; equal texts give 0 and return true before Disconnect,
            // so the connection stays open on that path.
            if (startCell[0] == endCell[0])//edge pres
            {
                value = 0;
                return true;
            }
            else
            {
                // Converts each cell to ms by its unit word: 2500 µs gives 2.5; ns divides by
                // 1,000,000. Any other unit leaves the value at 0, and a reply with no space has
                // no element 1, so the index throws IndexOutOfRangeException.
                switch (startCell[1])
                {
                    case "ns":
                        startMs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000000;
                        break;
                    case "µs":
                        startMs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "ms":
                        startMs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                        break;
                }

                switch (endCell[1])
                {
                    case "ns":
                        endMs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000000;
                        break;
                    case "µs":
                        endMs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "ms":
                        endMs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                        break;
                }
                // End minus start: end 12.96 ms and start 0 ms give 12.96.
                value = endMs - startMs;
                // ".0" gives a result with no decimal point an element 1 after the split.
                String[] integerAndFraction = (value.ToString(EnUsCultureInfo) + ".0").Split('.');
                // The fraction digits are taken from the unrounded value, before Math.Round below.
                int fractionDigits;
                fractionDigits = integerAndFraction[1].Length;
                string fractionText = integerAndFraction[1].PadLeft(fractionDigits + 1, '.');
                decimal fraction;
                Decimal.TryParse(fractionText, System.Globalization.NumberStyles.Number, EnUsCultureInfo, out fraction);
                // Math.Round with one digit rounds halves to even by default. Combined with the
                // test below, 5.93 rounds to 5.9 but its fraction 0.93 lifts it to 6, while 5.87
                // stays at 5.9.
                value = Math.Round(value, 1);

                //Done because the restart time needs to be rounded off to 0.1 msec(100 usec) point as required by the test rule for restart
                if (fraction >= 0.9m)
                {
                    value = Math.Ceiling(value);
                }

                // Logged with two decimals and the msec unit; the returned value keeps the
                // rounding applied above.
                Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Measured restart time is: " + value.ToString("0.00") + "msec");
                if (!Disconnect(dso))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Connects, sets 5 µs/div, turns WaveScan on in mode 3, stops the trigger and reads row
        /// 1's start and end cells; the difference in µs is returned as the rise time, logged, and
        /// the connection is closed.
        /// </summary>
        bool IElectricalMeter.GetVRise(ref double Vrise)
        {
            string[] startCell = { "" };
            string[] endCell = { "" };

            //for double differance holding purpose
            double startUs, endUs;
            startUs = 0;
            endUs = 0;

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("", true);
            // Two timebase commands are sent without a pause between them; 5 µs/div is the setting
            // that remains.
            dso.WriteString("TDIV 2US", true);
            dso.WriteString("TDIV 5US", true);
            Thread.Sleep(500);
            dso.WriteString("vbs? 'return = app.Measure.P1.mean.Result.Value'", true);
            Thread.Sleep(200);

            dso.WriteString("vbs? 'app.WaveScan.Enable = True'", true);
            Thread.Sleep(100);
            dso.WriteString("vbs  'app.WaveScan.ShowTimes = True'", true);
            Thread.Sleep(300);
            dso.WriteString("vbs? 'app.WaveScan.Mode = 3'", true);
            Thread.Sleep(100);
            dso.WriteString("TRMD STOP", true);

            // Reads the cells after TRMD STOP, so both come from the same frozen acquisition; a
            // failed read has already disconnected.
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + 1 + ",2)'", ref startCell))
            {
                return false;
            }
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + 1 + ",3)'", ref endCell))
            {
                return false;
            }
            // Converts to µs by unit word: start "500 ns" gives 0.5 and end "3.5 µs" gives 3.5, so
            // Vrise is 3.0. An unknown unit leaves the value at 0.
            switch (startCell[1])
            {
                case "ns":
                    startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                    break;
                case "µs":
                    startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                    break;
                case "ms":
                    startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                    break;
            }

            switch (endCell[1])
            {
                case "ns":
                    endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                    break;
                case "µs":
                    endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                    break;
                case "ms":
                    endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                    break;
            }
            Vrise = endUs - startUs;
            Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Measured rise time of voltage is: " + Vrise.ToString("0.00") + "usec");
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        

        /// <summary>
        /// Connects, enables HTTP screen capture and saves the screen as imageName plus a timestamp
        /// plus ".png". It returns whether that file exists afterwards and leaves the connection
        /// open.
        /// </summary>
        bool IElectricalMeter.CaptureImage(string imageName)
        {
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }

            dso.WriteString("vbs 'app.Utility.Remote.HTTPScreenCapture = true'", true);
            string stampstring = GetTimestamp(DateTime.Now);
            // The timestamp begins with an underscore, so imageName can end in a plain name
            // without a separator.
            string imgscopePath = imageName + stampstring + ".png";
            CopyScopePictureToFileOnPC(imgscopePath);
            if (File.Exists(imgscopePath))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Connects, shows the cursors, writes cursor type 3 and then 4, sets the two Y positions
        /// to the inputs divided by 10, waits 6 s and disconnects.
        /// </summary>
        bool IElectricalMeter.SetCursors(double Y1, double Y2)
        {
            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("vbs? 'app.Cursors.View = true'", true);
            // The two type commands are sent in this order, so type 4 is the one the scope ends
            // with.
            dso.WriteString("vbs? 'app.Cursors.Type = 3'", true);
            dso.WriteString("vbs? 'app.Cursors.Type = 4'", true);
            // Y1 = 8 gives YPos1 0.8, sent in en-US format as "0.8".
            double cursor1Position = Y1 / 10;
            double cursor2Position = Y2 / 10;
            string cursor1Command = "VBS? 'app.Cursors.YPos1 =" + cursor1Position.ToString(EnUsCultureInfo) + "'";
            string cursor2Command = "VBS? 'app.Cursors.YPos2 =" + cursor2Position.ToString(EnUsCultureInfo) + "'";
            dso.WriteString(cursor1Command, true);
            dso.WriteString(cursor2Command, true);

            System.Threading.Thread.Sleep(6000);
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }
        #region static stuff
        /// <summary>
        /// Tries MakeConnection up to three times, calling WaitForOPC before and after each try,
        /// and stops at the first success. When all three fail it logs a critical error and returns
        /// false; it never throws on its own.
        /// </summary>
        private static bool Connect(ActiveDSO activeDSO, string connectionName)
        {
            // The initial true is always overwritten by the first MakeConnection result, so the
            // returned value comes from the last try.
            bool connected = true;
            int retryCount = 0;

            do
            {
                activeDSO.WaitForOPC();
                // The host is prefixed with "IP: ", so a host name rather than a numeric address
                // must still resolve through that form.
                connected = activeDSO.MakeConnection("IP: " + connectionName);
                activeDSO.WaitForOPC();
                if (connected == true)
                {
                    break;
                }
                retryCount++;
            }
            while (retryCount < 3);

            if (!connected)
            {
                Generic.Logger.Instance.Log(Severity.CriticalError, "Connect", "Could not connect to LeCroy oscilloscope!, Connection problems");
                return connected;
            }
            return connected;
        }

        /// <summary>
        /// Same retry pattern as Connect: up to three Disconnect tries bracketed by WaitForOPC, a
        /// critical log and false after the third failure.
        /// </summary>
        private static bool Disconnect(ActiveDSO activeDSO)
        {
            bool disconnected;
            int retryCount = 0;

            do
            {
                activeDSO.WaitForOPC();
                disconnected = activeDSO.Disconnect();
                activeDSO.WaitForOPC();
                if (disconnected == true)
                {
                    break;
                }
                retryCount++;
            }
            while (retryCount < 3);

            if (!disconnected)
            {
                Generic.Logger.Instance.Log(Severity.CriticalError, "Disconnect", "Could not disconnect from LeCroy oscilloscope!, Connection problems");
                return disconnected;
            }
            return disconnected;
        }

        /// <summary>
        /// Connects, sets the WaveScan slope (0 for a high pulse, 1 for a low pulse), reads the end
        /// (column 3) and start (column 2) of the requested row, and returns end minus start in µs.
        /// It logs the result and disconnects.
        /// </summary>
        private bool GetPulseWidthAtLevel(bool highPulse, double voltageLevel, int pulseNumber, ref double measuredValue)
        {
            int slope;
            string sHighLow;
            String[] startCell = { "" };
            String[] endCell = { "" };

            //for double differance holding purpose
            double startUs, endUs;
            startUs = 0;
            endUs = 0;
            //Negative and postive for low and high pulse detections
            if (highPulse)
            {
                // The slope written below replaces only the slope of the scan set up earlier, for
                // example by scopeWaveScanPreparations.
                slope = 0;
                sHighLow = "High Pulse";
            }
            else
            {
                slope = 1;
                sHighLow = "Low Pulse";
            }

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            dso.WriteString("", true);
            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.slope = " + slope.ToString() + "'", true);
            Thread.Sleep(200);
            // The end cell is read before the start cell; a failure in either read has already
            // disconnected in ReadFromScope.
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + pulseNumber.ToString() + ",3)'", ref endCell))
            {
                return false;
            }
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + pulseNumber.ToString() + ",2)'", ref startCell))
            {
                return false;
            }

            // For rows 1 to 4 each cell is converted by its unit: start "850 µs" and end "1.25 ms"
            // give 850 and 1250, so the width is 400 µs.
            if (pulseNumber == 1 || pulseNumber == 2 || pulseNumber == 3 || pulseNumber == 4)
            {
                switch (startCell[1])
                {
                    case "ns":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                        break;
                }
                switch (endCell[1])
                {
                    case "ns":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                        break;

                }
                measuredValue = endUs - startUs;
            }
            else
            {
                // For rows after 4 the numbers are subtracted without looking at the unit and
                // multiplied by 1000, so both cells are treated as ms: 2.5 and 2.1 give 400 µs.
                measuredValue = Convert.ToDouble(endCell[0], EnUsCultureInfo) - Convert.ToDouble(startCell[0], EnUsCultureInfo);
                measuredValue = measuredValue * 1000;
            }
            // Logged with two decimals and labelled as a high or low pulse by the flag.
            Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Width of pulse number " + pulseNumber.ToString() + " which is a " + sHighLow + " is: " + measuredValue.ToString("0.00") + "usecs");
            if (!Disconnect(dso))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Without connecting, reads the WaveScan start and end of rows 1 to N, where N is the
        /// length of LowHighPulseArray. Each width in µs is checked against the window for its
        /// code, 1 for a half bit and 2 for a double half bit. Row numbers and widths of
        /// violations, plus every width grouped by code, are returned through the ref arrays.
        /// </summary>
        private bool GetPulseWidthSamplesAtLevel(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal, ref double[] halfBitValAry, ref double[] doubleHalfBitValAry, ref int halfBitCnt, ref int doubleHalfBitCnt)
        {
            double widthUs;
            // The error arrays get one slot per pulse, enough even when every row violates; the
            // caller's arrays are replaced, not filled.
            ErrorNumPul = new int[LowHighPulseArray.Length];
            ErrPulWidthVal = new double[LowHighPulseArray.Length];
            String[] startCell = { "" };
            String[] endCell = { "" };

            //for double differance holding purpose
            double startUs, endUs;
            startUs = 0;
            endUs = 0;
            int pulseCount = 0;
            int errorCount = 0;
            int i = 0;
            // A width passes when it lies inside the window, bounds included: 366.7 and 466.7 µs
            // are accepted half bits, 466.8 is a violation.
            double halfBitWidthMin = 366.7;
            double halfBitWidthMax = 466.7;
            double doubleHalfBitWidthMin = 733.4;
            double doubleHalfBitWidthMax = 933.4;
            // The incoming halfBitCnt sizes the half-bit array and the remainder sizes the double
            // array. It must therefore equal the number of 1 entries, or a write past the end
            // throws IndexOutOfRangeException.
            double[] halfBitArray = new double[halfBitCnt];
            int halfBitCount = 0;
            double[] doubleHalfBitArray = new double[LowHighPulseArray.Length - halfBitCnt];
            int doubleHalfBitCount = 0;



            int row = 0;
            pulseCount = LowHighPulseArray.Length;
            // Row is i + 1 because WaveScan rows start at 1 while the array starts at 0.
            for (i = 0; i < pulseCount; i++)
            {
                row = (i + 1);

                // Uses the 100 ms read variant to keep per-row reads short; after three empty
                // replies it disconnects and returns false, discarding the partial results.
                if (!ReadFromScope_BitViolation(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + row.ToString() + ",3)'", ref endCell))
                {
                    return false;
                }
                if (!ReadFromScope_BitViolation(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + row.ToString() + ",2)'", ref startCell))
                {
                    return false;
                }

                // Rows 1 to 4 use unit-aware conversion to µs; later rows treat both cells as ms,
                // as in GetPulseWidthAtLevel.
                if (row == 1 || row == 2 || row == 3 || row == 4)
                {
                    switch (startCell[1])
                    {
                        case "ns":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                            break;
                        case "µs":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                            break;
                        case "ms":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                            break;
                    }
                    switch (endCell[1])
                    {
                        case "ns":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                            break;
                        case "µs":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                            break;
                        case "ms":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                            break;

                    }
                    widthUs = endUs - startUs;
                }
                else
                {
                    widthUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) - Convert.ToDouble(startCell[0], EnUsCultureInfo);
                    widthUs = widthUs * 1000;
                }
                // Example with codes {1, 2, 1} and widths 400, 950 and 300 µs: rows 2 and 3 fail,
                // giving ErrorNumPul {2, 3, 0}, ErrPulWidthVal {950, 300, 0}, half bits {400, 300}
                // and double half bits {950}. A code other than 1 or 2 is read but neither checked
                // nor stored.
                if (LowHighPulseArray[i] == 1)
                {
                    if (widthUs < halfBitWidthMin || widthUs > halfBitWidthMax)
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + "-----  :--ERROR -- Half Bit VIOLATION-----: " + widthUs.ToString("0.000") + " usecs");
                        // errorCount counts errors across both kinds, so the error arrays fill from
                        // index 0 in row order. Unused slots stay 0.
                        ErrorNumPul[errorCount] = row;
                        ErrPulWidthVal[errorCount] = widthUs;
                        errorCount = errorCount + 1;
                        halfBitArray[halfBitCount] = widthUs;
                        halfBitCount = halfBitCount + 1;
                    }
                    else
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + " -----  : " + widthUs.ToString("0.000") + " usecs");
                        halfBitArray[halfBitCount] = widthUs;
                        halfBitCount = halfBitCount + 1;
                    }
                }
                // A separate if rather than else-if, but the two codes are exclusive, so each row
                // lands in one group at most.
                if (LowHighPulseArray[i] == 2)
                {
                    if (widthUs < doubleHalfBitWidthMin || widthUs > doubleHalfBitWidthMax)
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + "-----  :--ERROR -- Double Half Bit VIOLATION-----: " + widthUs.ToString("0.000") + " usecs");
                        ErrorNumPul[errorCount] = row;
                        ErrPulWidthVal[errorCount] = widthUs;
                        errorCount = errorCount + 1;
                        doubleHalfBitArray[doubleHalfBitCount] = widthUs;
                        doubleHalfBitCount = doubleHalfBitCount + 1;
                    }
                    else
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + " -----  : " + widthUs.ToString("0.000") + " usecs");
                        doubleHalfBitArray[doubleHalfBitCount] = widthUs;
                        doubleHalfBitCount = doubleHalfBitCount + 1;
                    }
                }
            }
            // halfBitCnt and doubleHalfBitCnt are overwritten with the counts actually found,
            // replacing the sizing value the caller passed in.
            halfBitValAry = halfBitArray;
            halfBitCnt = halfBitCount;
            doubleHalfBitValAry = doubleHalfBitArray;
            doubleHalfBitCnt = doubleHalfBitCount;
            Console.WriteLine(" HBcnt =  ---  " + halfBitCnt.ToString());
            Console.WriteLine(" DHBcnt =  ---  " + doubleHalfBitCnt.ToString());

            // Returns true even when violations were found; the caller must inspect the error
            // arrays, whose unused slots stay 0.
            return true;
        }



        /// <summary>
        /// Same row reading and window checks as GetPulseWidthSamplesAtLevel, but only the
        /// violations are returned; no samples are collected, so no count is needed on entry.
        /// </summary>
        private bool GetPulseWidthAtLevel(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal)
        {
            double widthUs;
            ErrorNumPul = new int[LowHighPulseArray.Length];
            ErrPulWidthVal = new double[LowHighPulseArray.Length];
            String[] startCell = { "" };
            String[] endCell = { "" };

            //for double differance holding purpose
            double startUs, endUs;
            startUs = 0;
            endUs = 0;
            int pulseCount = 0;
            int errorCount = 0;
            int i = 0;
            double halfBitWidthMin = 366.7;
            double halfBitWidthMax = 466.7;
            double doubleHalfBitWidthMin = 733.4;
            double doubleHalfBitWidthMax = 933.4;

            int row = 0;
            pulseCount = LowHighPulseArray.Length;
            // Runs on the current connection without opening or closing it; a failed read inside
            // the loop disconnects and returns false.
            for (i = 0; i < pulseCount; i++)
            {
                row = (i + 1);

                if (!ReadFromScope_BitViolation(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + row.ToString() + ",3)'", ref endCell))
                {
                    return false;
                }
                if (!ReadFromScope_BitViolation(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + row.ToString() + ",2)'", ref startCell))
                {
                    return false;
                }

                if (row == 1 || row == 2 || row == 3 || row == 4)
                {
                    switch (startCell[1])
                    {
                        case "ns":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                            break;
                        case "µs":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                            break;
                        case "ms":
                            startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                            break;
                    }
                    switch (endCell[1])
                    {
                        case "ns":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                            break;
                        case "µs":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                            break;
                        case "ms":
                            endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                            break;

                    }
                    widthUs = endUs - startUs;
                }
                else
                {
                    widthUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) - Convert.ToDouble(startCell[0], EnUsCultureInfo);
                    widthUs = widthUs * 1000;
                }
                // Violations fill the error arrays from index 0 in row order, shared between both
                // codes; a width at exactly a window bound passes.
                if (LowHighPulseArray[i] == 1)
                {
                    if (widthUs < halfBitWidthMin || widthUs > halfBitWidthMax)
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + "-----  :--ERROR -- Half Bit VIOLATION-----: " + widthUs.ToString("0.000") + " usecs");
                        ErrorNumPul[errorCount] = row;
                        ErrPulWidthVal[errorCount] = widthUs;
                        errorCount = errorCount + 1;
                    }
                    else
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + " -----  : " + widthUs.ToString("0.000") + " usecs");
                    }
                }
                if (LowHighPulseArray[i] == 2)
                {
                    if (widthUs < doubleHalfBitWidthMin || widthUs > doubleHalfBitWidthMax)
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + "-----  :--ERROR -- Double Half Bit VIOLATION-----: " + widthUs.ToString("0.000") + " usecs");
                        ErrorNumPul[errorCount] = row;
                        ErrPulWidthVal[errorCount] = widthUs;
                        errorCount = errorCount + 1;
                    }
                    else
                    {
                        Console.WriteLine(" Width :  " + row.ToString() + " -----  : " + widthUs.ToString("0.000") + " usecs");
                    }
                }

            }

            // Returns true whatever the number of violations; an empty pulse array skips the loop
            // and leaves both error arrays empty.
            return true;

        }


        /// <summary>
        /// Connects, sets the WaveScan measurement to "Rise time" or "Fall time", reads the start
        /// and end cells of the given edge row, returns end minus start in µs, logs it and
        /// disconnects.
        /// </summary>
        private bool GetFallRiseTimeRelative(bool riseTime, int edgeNumber, ref double timeValue)
        {
            string sRiseFall;
            string measurementType;
            String[] startCell = { "" };
            String[] endCell = { "" };

            //for double differance holding purpose
            double startUs, endUs;
            startUs = 0;
            endUs = 0;

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }
            if (riseTime)
            {
                sRiseFall = "Rise time";
                measurementType = "VBS? 'app.WaveScan.Measurement = \"Rise time\"'";
            }
            else
            {
                sRiseFall = "Fall time";
                measurementType = "VBS? 'app.WaveScan.Measurement = \"Fall time\"'";
            }

            // The measurement type is changed before the 500 ms pause so that the table read below
            // reflects the new type.
            dso.WriteString(measurementType, true);//fall time or rise time
            Thread.Sleep(500);

            dso.WriteString("", true);

            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + edgeNumber.ToString() + ",3)'", ref endCell))
            {
                return false;
            }
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + edgeNumber.ToString() + ",2)'", ref startCell))
            {
                return false;
            }

            // Only edges 1 and 2 use unit-aware conversion: "800 ns" and "1.3 µs" give 0.8 and
            // 1.3, so 0.5 µs.
            if (edgeNumber == 1 || edgeNumber == 2)
            {
                switch (startCell[1])
                {
                    case "ns":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                        break;
                }
                switch (endCell[1])
                {
                    case "ns":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                        break;

                }
                timeValue = endUs - startUs;
            }
            else
            {
                // From edge 3 onward the raw numbers are subtracted and scaled by 1000 as if both
                // cells were in ms: 1.2 and 1.0 give 200 µs.
                timeValue = Convert.ToDouble(endCell[0], EnUsCultureInfo) - Convert.ToDouble(startCell[0], EnUsCultureInfo);
                timeValue = timeValue * 1000;
            }

            if (riseTime)
            {
                Generic.Logger.Instance.Log(Severity.Error, this.ToString(), sRiseFall + " of edge number " + edgeNumber.ToString() + " measured between 10% to 90% is: " + timeValue.ToString("0.00") + "usecs");
            }
            else
            {
                Generic.Logger.Instance.Log(Severity.Error, this.ToString(), sRiseFall + " of edge number " + edgeNumber.ToString() + " measured between 90% to 10% is: " + timeValue.ToString("0.00") + "usecs");
            }
            if (!Disconnect(dso))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like GetFallRiseTimeRelative, but selects the RiseAtlevel or FallAtlevel measurement and
        /// sets absolute high and low levels from Vhigh and Vlow before reading the edge row.
        /// </summary>
        private bool GetFallRiseTimeAbsolute(bool riseTime, int edgeNumber, double Vlow, double Vhigh, ref double timeValue)
        {
            string sRiseFall;
            String[] startCell = { "" };
            String[] endCell = { "" };

            //for double differance holding purpose
            double endUs, startUs;
            endUs = 0;
            startUs = 0;

            if (!Connect(dso, this.IPorHostName))
            {
                return false;
            }

            string measurementType;
            if (riseTime)
            {
                sRiseFall = "Rise time";
                measurementType = "VBS? 'app.WaveScan.Measurement = \"RiseAtlevel\"'";
            }
            else
            {
                sRiseFall = "Fall time";
                measurementType = "VBS? 'app.WaveScan.Measurement = \"FallAtlevel\"'";
            }
            dso.WriteString(measurementType, true);//fall time or rise time
            Thread.Sleep(500);
            //time between Vlow and Vhigh is measured
            dso.WriteString("vbs? 'app.WaveScan.MeasureProc.LevelsAre = 0'", true);
            // The levels are written in en-US format, so 1.5 reaches the scope as "1.5" in any
            // culture.
            dso.WriteString("vbs 'app.WaveScan.MeasureProc.HighAbs = " + Vhigh.ToString(EnUsCultureInfo) + "'", true);
            dso.WriteString("vbs 'app.WaveScan.MeasureProc.LowAbs = " + Vlow.ToString(EnUsCultureInfo) + "'", true);

            Thread.Sleep(500);
            // The 500 ms pause after setting the levels comes before the first read, which fetches
            // column 3 first and then column 2.
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + edgeNumber.ToString() + ",3)'", ref endCell))
            {
                return false;
            }
            if (!ReadFromScope(dso, "vbs? 'return = app.WaveScan.ScanDecode.Out.Result.CellValue(" + edgeNumber.ToString() + ",2)'", ref startCell))
            {
                return false;
            }

            if (edgeNumber == 1 || edgeNumber == 2)
            {
                // Here the column 2 value goes into startUs and column 3 into endUs, so
                // endUs minus startUs is still the end minus the start.
                switch (startCell[1])
                {
                    case "ns":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        startUs = Convert.ToDouble(startCell[0], EnUsCultureInfo) * 1000;
                        break;
                }
                switch (endCell[1])
                {
                    case "ns":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) / 1000;
                        break;
                    case "µs":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo);
                        break;
                    case "ms":
                        endUs = Convert.ToDouble(endCell[0], EnUsCultureInfo) * 1000;
                        break;

                }
                timeValue = endUs - startUs;
            }
            else
            {
                // Edges after 2 again treat both cells as ms and convert the difference to µs by
                // multiplying by 1000.
                timeValue = Convert.ToDouble(endCell[0], EnUsCultureInfo) - Convert.ToDouble(startCell[0], EnUsCultureInfo);
                timeValue = timeValue * 1000;
            }

            //To get output from the wavescans
            if (riseTime)
            {
                Generic.Logger.Instance.Log(Severity.Error, this.ToString(), sRiseFall + " of edge number " + edgeNumber.ToString() + " measured between " + Vlow.ToString() + "V and " + Vhigh.ToString() + "V is: " + timeValue.ToString("0.00") + "usecs");
            }
            else
            {
                Generic.Logger.Instance.Log(Severity.Error, this.ToString(), sRiseFall + " of edge number " + edgeNumber.ToString() + " measured between " + Vhigh.ToString() + "V and " + Vlow.ToString() + "V is: " + timeValue.ToString("0.00") + "usecs");
            }
            // Disconnects only after both reads and the log entry; any earlier false return has
            // already disconnected inside ReadFromScope.
            if (!Disconnect(dso))
            {
                return false;
            }


            return true;

        }



        /// <summary>
        /// Without connecting or retrying, queries the trigger mode and returns true only when the
        /// reply is exactly "Stopped".
        /// </summary>
        bool IElectricalMeter.getScopeStopStatus()
        {
            dso.WriteString("vbs? 'return = app.Acquisition.TriggerMode'", true);

            // Reads at most 10 characters. CompareOrdinal needs an exact match, so any extra
            // characters, such as a line end or a trailing space, make the result false.
            string status = dso.ReadString(10);
            if (string.CompareOrdinal(status, "Stopped") != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the query, waits 500 ms and reads up to 100 characters, trying three times while
        /// the reply contains "No.Data". On success the reply is split at single spaces into data,
        /// so "1.25 ms" becomes "1.25" and "ms". After three empty replies it logs, disconnects and
        /// returns false, so callers can return without their own Disconnect.
        /// </summary>
        private static bool ReadFromScope(ActiveDSO activeDSO, string command, ref String[] data)
        {
            int retryCount = 0;
            string returnString;

            do
            {
                // The command is written anew on each try, so every read answers a fresh query.
                activeDSO.WriteString(command, true);
                Thread.Sleep(500);
                returnString = activeDSO.ReadString(100);

                if (!returnString.Contains("No.Data"))
                {
                    break;
                }

                Generic.Logger.Instance.Log(Severity.Error, "ReadFromScope", "Data not retrieved from LeCroy Scope!, Trying again");
                retryCount++;
            }
            while (retryCount < 3);

            // retryCount reaches 3 only when all three replies contained "No.Data"; success on the
            // third try leaves it at 2 and passes.
            if (retryCount == 3)
            {
                Generic.Logger.Instance.Log(Severity.CriticalError, "ReadFromScope", "Data could not be retrieved from LeCroy Scope!");
                Disconnect(activeDSO);
                return false;
            }
            // Splitting at each single space means a leading space yields an empty element 0 and
            // double spaces yield empty elements between the words.
            data = returnString.Split(' ');
            return true;
        }

        /// <summary>
        /// Identical to ReadFromScope except for the 100 ms wait, which shortens the per-row reads
        /// in the bit-violation loops; it logs under the same "ReadFromScope" name.
        /// </summary>
        private static bool ReadFromScope_BitViolation(ActiveDSO activeDSO, string command, ref String[] data)
        {
            int retryCount = 0;
            string returnString;

            do
            {
                activeDSO.WriteString(command, true);
                Thread.Sleep(100);
                returnString = activeDSO.ReadString(100);

                if (!returnString.Contains("No.Data"))
                {
                    break;
                }

                Generic.Logger.Instance.Log(Severity.Error, "ReadFromScope", "Data not retrieved from LeCroy Scope!, Trying again");
                retryCount++;
            }
            while (retryCount < 3);

            if (retryCount == 3)
            {
                Generic.Logger.Instance.Log(Severity.CriticalError, "ReadFromScope", "Data could not be retrieved from LeCroy Scope!");
                Disconnect(activeDSO);
                return false;
            }
            data = returnString.Split(' ');
            return true;
        }
        #endregion

        /// <summary>
        /// This method copies the generated scope image to the given file path name.
        /// The image i generated and stored on the scope using the generate image command.
        /// </summary>
        /// <param name="fileNameAndDest">fileNameAndDest is the filename including file path where the .PNG file should be stored</param>
        private void CopyScopePictureToFileOnPC(string fileNameAndDest)
        {
            // Requests the scope's screen page first and then downloads the screenshot image from
            // the same web server. The bytes are written to the given path, replacing any existing
            // file. Network errors surface as a WebException from DownloadData rather than a false
            // return.
            string scopeIp = this.IPorHostName;
            string source = @"http://" + scopeIp + @"/images/InstrumentScreenShot.png";
            string screenRefreshAddress = @"http://" + scopeIp + @"/instrumentscreen.html";
            byte[] imageLoad;
            // The WebClient is disposed when the using block ends, after both downloads.
            using (WebClient client = new WebClient())
            {
                client.DownloadData(screenRefreshAddress);
                imageLoad = client.DownloadData(source);
            }
            // File.WriteAllBytes creates or overwrites the file, so two captures with the same
            // name keep only the later image.
            File.WriteAllBytes(fileNameAndDest, imageLoad);
            Generic.Logger.Instance.Log(Severity.Error, this.ToString(), "Image from LeCroy Scope captured in " + fileNameAndDest);
        }

        /// <summary>
        /// Formats the given time as a string that will be used to identify the generated scope image.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetTimestamp(DateTime value)
        {
            // Produces an underscore, an eight-digit year-month-day, an underscore, and then the
            // 24-hour time as hours-minutes-seconds-hundredths separated by hyphens. The result
            // contains no colons, which Windows file names cannot hold, so captures in different
            // hundredths of a second get distinct names.
            return value.ToString("_yyyyMMdd_HH-mm-ss-ff");
        }
    }
}
