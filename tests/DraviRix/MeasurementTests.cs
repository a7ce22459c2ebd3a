/*
 * Each test builds an instrument through its factory from a resource string, which is either a
 * bare name or "TYPE::address", then starts it, drives it and compares what it reports with fixed
 * numbers. Tests whose instruments open dialogs run their calls inside Desktop.Run, which answers
 * those dialogs from its queue on a separate window thread. The class is in the xUnit "Desktop"
 * collection, so it does not run in parallel with other classes in that collection. The scope and
 * Fluke tests keep a local LeCroyScope or Fluke45Meter alive in a using block while the meter
 * under test talks to the address it names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using ACTIVEDSOLib;
using DraviRix.Dali;
using DraviRix.DaliBuster2;
using DraviRix.Measurements;
using Stubs.Fluke45;
using Stubs.LeCroy;
using Stubs.SerialLine;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// The measurement instruments from their factories on their stand-ins.
    /// </summary>
    [Collection("Desktop")]
    public class MeasurementTests
    {
        /// <summary>
        /// Every resource runs the same close-then-open sequence on relay 2; some of them show
        /// message boxes, which Desktop closes.
        /// </summary>
        [Theory]
        [InlineData("K8061")]
        [InlineData("Phidgets::4711")]
        [InlineData("STUB")]
        [InlineData("USER_INPUT")]
        public void ARelayClosesAndOpensAgain(string resource)
        {
            IRelay relay = RelayFactory.Instance.GetIRelay(resource);
            var states = new List<bool>();

            // The operator's relay tells what to do in a message box.
            Desktop.Run(() =>
            {
                Assert.True(relay.Start());
                Assert.True(relay.Close(2, "close 2"));
                // Reading both IsClosed and IsOpen checks that the two views agree. The states go
                // into a list because a failed Assert inside Run is only rethrown after the window
                // thread has ended.
                states.AddRange(new[] { relay.IsClosed(2), relay.IsOpen(2) });
                Assert.True(relay.Open(2, "open 2"));
                states.AddRange(new[] { relay.IsClosed(2), relay.IsOpen(2) });
            });

            // After Close the relay reads {closed, not open}, and after Open it reads {not closed,
            // open}.
            Assert.Equal(new[] { true, false, false, true }, states);
        }

        [Fact]
        public void ARemoteRelayIsSwitchedThroughTheRelayServer()
        {
            // The server's host serves its K8061 relays. (Its callbacks from a COM host are 32-bit
            // function pointers, which this 64-bit process cannot hand it.)
            IRelay board = RelayFactory.Instance.GetIRelay("K8061");
            int port = FreePort();
            // StartServer is asserted to return 0. The board is handed to RemotableRelay.Relay
            // before the remote relay makes its first call.
            Assert.Equal(0, new RelayRemotable().StartServer(port));
            RemotableRelay.Relay = board;

            IRelay relay = RelayFactory.Instance.GetIRelay("RELAY_REMOTE::127.0.0.1:" + port);
            Assert.True(relay.Start());
            Assert.True(relay.Close(5, "close 5"));
            // The board and the remote relay are read side by side, which shows that switching
            // through the server reached the board.
            var states = new List<bool> { board.IsClosed(5), relay.IsClosed(5) };
            Assert.True(relay.Open(5, "open 5"));
            states.AddRange(new[] { board.IsClosed(5), relay.IsClosed(5) });

            Assert.Equal(new[] { true, true, false, false }, states);
        }

        [Fact]
        public void TheK8061ReadsItsOutputsBackThroughItsInputs()
        {
            // All four interfaces open the same "K8061" resource, so outputs set through one can
            // be read back through another.
            IDAC dac = DACFactory.Instance.GetIDAC("K8061");
            IADC adc = ADCFactory.Instance.GetIADC("K8061");
            IDigIO io = DigIOFactory.Instance.GetIDigIOInterface("K8061");
            IRelay relay = RelayFactory.Instance.GetIRelay("K8061");
            Assert.True(dac.Start() && adc.Start() && io.Start() && relay.Start());
            bool input = false;

            Assert.True(dac.SetDac(11, 200));
            Assert.True(relay.Close(13, "output 13 on"));
            Assert.True(io.GetIO(13, ref input));

            // 200u * 1023 / 255 is integer arithmetic: 204600 / 255 truncates to 802. Boxed values
            // compare by type, so this only matches a uint reading. Channel 10 was never set and
            // reads 0. Input 13 follows output 13, which the relay closed.
            Assert.Equal(new object[] { 200u * 1023 / 255, 0u, true }, new object[] { adc.Read(11), adc.Read(10), input });
        }

        [Fact]
        public void TheDaliBuster2LightMeterReadsTheLightOfTheGear()
        {
            // The meter's resource "DALI_BUSTER2::120" carries the same 120, which is how the
            // meter reaches this buster.
            var buster = new DaliBuster2(120);
            Assert.True(buster.Start());
            // A DAPC command addressed to broadcast sets arc level 200 on all gear. For that level
            // the meter is expected to report 2000.
            Assert.Equal(DaliResults.Success, DaliUtils.SetOpcode(DaliUtils.SetAddress(new Dali_DAPC(), (byte)DaliAddress.BROADCAST), 200).Write(buster.Dali));
            ILightMeter meter = LightMeterFactory.Instance.GetILightMeter("DALI_BUSTER2::120");
            double light = 0;

            Assert.True(meter.Start());
            Assert.True(meter.GetRelativeLightOutput(ref light));
            meter.Stop();

            Assert.Equal(2000, light);
        }

        [Fact]
        public void TheColorimeterTellsALitLampFromADarkOne()
        {
            ILightMeter meter = LightMeterFactory.Instance.GetILightMeter("COLORIMETER");
            bool lit = false, dark = true;
            double x = 0, y = 0, Y = 0, L = 0, a = 0, b = 0;
            Assert.True(meter.Start());
            try
            {
                // COLORIMETER_LIGHT sets the light the meter sees; clearing it makes the lamp read
                // dark. The finally block clears it again so that a failure does not leak into
                // other tests.
                Environment.SetEnvironmentVariable("COLORIMETER_LIGHT", "1000 1000 1000");
                Assert.True(meter.GetLampState(ref lit) && meter.GetXyYValues(ref x, ref y, ref Y) && meter.GetLabValues(ref L, ref a, ref b));
                Environment.SetEnvironmentVariable("COLORIMETER_LIGHT", null);
                Assert.True(meter.GetLampState(ref dark));
            }
            finally
            {
                Environment.SetEnvironmentVariable("COLORIMETER_LIGHT", null);
                meter.Stop();
            }

            // x = 967.75 / (967.75 + 837.00 + 2439.43) = 967.75 / 4244.18 ≈ 0.2280, and y = 837.00
            // / 4244.18 ≈ 0.1972.
            Assert.Equal(new object[] { true, false }, new object[] { lit, dark });
            // X, Y, Z from the default calibration: 967.75, 837.00, 2439.43.
            Assert.Equal(new[] { 0.228, 0.1972, 837.0 }, new[] { Math.Round(x, 4), Math.Round(y, 4), Math.Round(Y, 1) });
            // CIE lightness of Y/Y0 = 8.37: 116 * 8.37^(1/3) - 16.
            Assert.Equal(219.5, Math.Round(L, 1));
        }

        [Fact]
        public void TheScopeGetsAndGivesNumbersWithADecimalPointOnADecimalCommaPc()
        {
            // The culture is saved here and restored in the finally block. In between, de-DE makes
            // the comma the decimal separator, and the meter must still send "8.5" and parse 11.5.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (var scope = new LeCroyScope())
            {
                IElectricalMeter meter = ElectricalMeterFactory.Instance.getIElectricalMeter("LeCroyWaveRunner::" + scope.Address);
                var dso = new ActiveDSO();
                Assert.True(dso.MakeConnection("IP: " + scope.Address));
                // A second connection to the same scope stores the mean that the meter then reads
                // as Vhigh.
                dso.WriteString("vbs 'app.Measure.P1.mean.Result.Value = 11.5'", true);
                double vhigh = 0;
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    Assert.True(meter.Start() && meter.scopeWaveScanPreparations(8.5) && meter.GetVhigh(ref vhigh));
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    meter.Stop();
                }

                // This reads back the level that scopeWaveScanPreparations(8.5) wrote, exactly as
                // the scope received it.
                dso.WriteString("vbs? 'return = app.WaveScan.MeasureProc.AbsLevel'", true);
                Assert.Equal(new object[] { "8.5", 11.5 }, new object[] { dso.ReadString(100), vhigh });
            }
        }

        [Fact]
        public void TheScopeCapturesItsScreenIntoAFile()
        {
            // A unique base name in the temp folder, so the glob below only finds this test's
            // capture.
            string name = Path.Combine(Path.GetTempPath(), "scope" + Guid.NewGuid().ToString("N"));
            string[] files;
            using (var scope = new LeCroyScope())
            {
                IElectricalMeter meter = ElectricalMeterFactory.Instance.getIElectricalMeter("LeCroyWaveRunner::" + scope.Address);
                Assert.True(meter.Start());
                Assert.True(meter.CaptureImage(name));
                meter.Stop();
                // The capture is looked up by the base name plus "_*.png". Assert.Single below
                // requires exactly one match.
                files = Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(name) + "_*.png");
            }

            using (var screen = new Bitmap(Assert.Single(files)))
                Assert.Equal(new Size(800, 480), screen.Size);
            File.Delete(files[0]);
        }

        [Fact]
        public void TheScopeGivesWholeNumberReadings()
        {
            double high = 0, restart = 0;
            using (var scope = new LeCroyScope())
            {
                var dso = new ACTIVEDSOLib.ActiveDSO();
                dso.MakeConnection("IP: " + scope.Address);
                // The cells hold 1 ms and 4 ms, and the expected point of 3.0 equals 4 minus 1.
                // The meter is read here without calling Start first.
                dso.WriteString("vbs 'app.Measure.P1.mean.Result.Value = 12'", true);
                dso.WriteString("vbs 'app.WaveScan.ScanDecode.Out.Result.CellValue(1,2) = 1 ms'", true);
                dso.WriteString("vbs 'app.WaveScan.ScanDecode.Out.Result.CellValue(1,3) = 4 ms'", true);
                IElectricalMeter meter = ElectricalMeterFactory.Instance.getIElectricalMeter("LeCroyWaveRunner::" + scope.Address);
                Assert.True(meter.GetVhigh(ref high) && meter.GetPoint(ref restart));
            }

            Assert.Equal(new[] { 12.0, 3.0 }, new[] { high, restart });
        }

        [Fact]
        public void TheFluke45MeasuresItsInputsAndRefusesAnOverload()
        {
            // The meter reaches this simulated Fluke45 through the same port name, COM61, given in
            // its resource string.
            using (var fluke = new Fluke45Meter("COM61") { Volts = 0.0523, Amperes = 0.0042 })
            {
                IDMMeter meter = DMMeterFactory.Instance.GetIDMMeter("FLUKE45::COM61");
                DataReceived.Raise(meter);
                double volts = 0, amperes = 0, overload = 0;
                Assert.True(meter.Start());
                Assert.True(meter.GetActualVoltage(ref volts) && meter.GetActualCurrent(ref amperes));
                // Past range 1, which the meter keeps.
                fluke.Volts = 0.2;
                bool read = meter.GetActualVoltage(ref overload);
                meter.Stop();

                Assert.Equal(new object[] { 0.0523, 0.0042, false, 0.0 }, new object[] { volts, amperes, read, overload });
            }
        }

        [Fact]
        public void TheUserInputInstrumentsTakeTheOperatorsAnswers()
        {
            double light = 0, volts = 0, high = 0;

            // Each dialog has one text box, so each answer is a single string. The three answers
            // are used in call order: light, volts, Vhigh.
            Desktop.Run(() =>
            {
                Assert.True(LightMeterFactory.Instance.GetILightMeter("USER_INPUT").GetRelativeLightOutput(ref light));
                Assert.True(DMMeterFactory.Instance.GetIDMMeter("USER_INPUT").GetActualVoltage(ref volts));
                Assert.True(ElectricalMeterFactory.Instance.getIElectricalMeter("USER_INPUT").GetVhigh(ref high));
            }, new[] { "75.5" }, new[] { "3.25" }, new[] { "11.5" });

            Assert.Equal(new[] { 75.5, 3.25, 11.5 }, new[] { light, volts, high });
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system choose a free port. Stopping the listener releases
            // it again for the server to use.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
