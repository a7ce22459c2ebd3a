/*
 * Drives a DaliBuster2 tester through the DraviRix interfaces: the factory-made DALI adaptors,
 * freestyle and numbered injectors, triggers with actions, the frame and bit scopes, relays, the
 * power supply with its ADC, and the calibration form. Each test opens a different instrument
 * number, from 101 to 110. Addressed builds a command, Level reads back gear levels, and Captured
 * collects what a scope queued. Desktop.Run wraps the calls that make adaptors or forms needing a
 * desktop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DraviRix;
using DraviRix.Dali;
using DraviRix.DaliBuster2;
using DraviRix.DaliBuster2Driver;
using DraviRix.Generic;
using DraviRix.Measurements;
using DraviRix.UI_Elements;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// The DaliBuster2 instrument on its stand-in, each test on a tester of its own. One
    /// class, so that the adaptor factory is never used from two tests at once.
    /// </summary>
    public class DaliBuster2InstrumentTests
    {
        /// <summary>
        /// An opcode of 0 leaves the command's own opcode in place, so this helper cannot set an
        /// opcode of 0; Addressed(new Dali_DAPC(), SHORT_1, 100) sets the address, then the level
        /// byte 100.
        /// </summary>
        private static IDaliObject Addressed(IDaliObject command, DaliAddress address, byte opcode = 0)
        {
            command = DaliUtils.SetAddress(command, (byte)address);
            return opcode == 0 ? command : DaliUtils.SetOpcode(command, opcode);
        }

        /// <summary>
        /// The actual level at the address, or why there is none. (DaliFunctional keeps its bus in
        /// a static, which other tests change meanwhile.)
        /// </summary>
        private static object Level(IDali dali, DaliAddress address)
        {
            IDaliObject query = Addressed(new Dali_QUERY_ACTUAL_LEVEL(), address);
            DaliResults result = query.Read(dali);
            // Returns a boxed int on success and the DaliResults value otherwise, so tests can
            // compare both outcomes in one object array.
            return result == DaliResults.Success ? (object)(int)query.Value : result;
        }

        /// <summary>
        /// Polls the attached queue at most 100 times, 20 ms apart, so it waits about two seconds;
        /// it returns early once count items have come, may return more than count, and returns
        /// fewer if the wait runs out.
        /// </summary>
        private static T[] Captured<T>(ISnifferInterface<T> queue, int handle, int count)
        {
            var items = new List<T>();
            // The sleep sits in the iterator, so the first GetObjects call happens with no wait.
            for (int i = 0; i < 100 && items.Count < count; i++, Thread.Sleep(20))
                items.AddRange(queue.GetObjects(handle));
            return items.ToArray();
        }

        [Theory]
        [InlineData("DALI_BUSTER2::101")]
        [InlineData("DALI_BUSTER2_AWG::102")]
        public void AQueryIsAnsweredThroughEachDaliPath(string resource)
        {
            // The waveform adaptor looks at the clipboard when it is made, so it needs a desktop.
            IDali dali = null;
            // The adaptor is assigned inside the delegate, so dali is set only once Desktop.Run
            // has run it.
            Desktop.Run(() => dali = DaliFactory.Instance.GetIDali(resource));
            Assert.Equal(BusResults.OK, dali.Start());

            // A DAPC with level 100 to short address 1.
            Assert.Equal(DaliResults.Success, Addressed(new Dali_DAPC(), DaliAddress.SHORT_1, 100).Write(dali));

            // The test expects gear at short address 1 to report 100 and nothing to answer at
            // short address 5.
            Assert.Equal(new object[] { 100, DaliResults.NoDataAvail }, new[] { Level(dali, DaliAddress.SHORT_1), Level(dali, DaliAddress.SHORT_5) });
        }

        [Fact]
        public void AnInjectedFrameIsCapturedByTheFrameQueueWithItsEdges()
        {
            var buster = new DaliBuster2(103);
            Assert.True(buster.Start());
            // Both scopes are started and attached before anything is injected; the handles from
            // Attach are what GetObjects reads with.
            buster.FrameScope.Start();
            buster.BitScope.Start();
            int frames = buster.FrameScope.Attach(), edges = buster.BitScope.Attach();
            IFreestyleInjector injector = buster.Injectors.FreestyleInjector;
            // Reset clears the injector, so the frame holds only the OFF appended next.
            injector.Reset();

            Assert.True(injector.Append(new Dali_OFF()) && injector.Save() && injector.Start());

            DaliFrame frame = Captured(buster.FrameScope, frames, 1).Single();
            // The expected frame has no error, two bytes, and the broadcast OFF bytes 0xFF 0x00.
            Assert.Equal(new object[] { (byte)0, (byte)2, (byte)0xFF, (byte)0x00 }, new object[] { frame.ErrorCode, frame.NumberOfBytes, frame.Data0, frame.Data1 });
            // The first edge on the bit scope must carry the same timestamp as the frame.
            Assert.Equal(frame.Timestamp, Captured(buster.BitScope, edges, 1).First().Timestamp);
            buster.FrameScope.Stop();
            buster.BitScope.Stop();
        }

        [Fact]
        public void TheFreestyleInjectorRecallsItsSavedFrameWithoutInjectingIt()
        {
            var buster = new DaliBuster2(110);
            Assert.True(buster.Start());
            IFreestyleInjector injector = buster.Injectors.FreestyleInjector;
            injector.Reset();
            Assert.True(injector.Append(Addressed(new Dali_DAPC(), DaliAddress.SHORT_0, 50)) && injector.Save());
            // The saved frame is copied, because Reset then clears the injector's data.
            byte[] saved = injector.Data.Take(injector.numBytes).ToArray();
            injector.Reset();

            Assert.True(injector.Recall());

            Assert.Equal(saved, injector.Data.Take(injector.numBytes));
            // The level must not be 50, so Recall restored the bytes without sending the DAPC to
            // the gear.
            Assert.NotEqual(50, Level(buster.Dali, DaliAddress.SHORT_0));
        }

        [Fact]
        public void ATriggeredActionStartsAnInjector()
        {
            var buster = new DaliBuster2(104);
            Assert.True(buster.Start());
            IInjector injector = buster.Injectors[0];
            byte bits;
            injector.Data = DaliBuster2Utils.CreateBiPhaseArray(new byte[] { 0x00, 200 }, out bits);   // DAPC 200 to short address 0
            injector.numBits = bits;
            // Turns the DALI half-bit time of about 417 µs into instrument clock ticks; the cast
            // to ushort drops any fraction.
            injector.timeTE = (ushort)(417 / buster.ClockTickInterval);
            injector.repeat = 1;
            IAction action = buster.Actions[0];
            action.Spec = ActionSpec.StartInjector;
            // Only the number is set here; its unit is the instrument's.
            action.ActionDeferTime = 10000;
            ITrigger trigger = buster.Triggers[0];
            trigger.NumberOfBits = 16;
            trigger.Bits = new byte[] { 0xFF, 0x00 };   // a broadcast OFF
            trigger.BitMask = new byte[] { 0xFF, 0xFF };
            // Only the first of the three action slots is used.
            trigger.Action = new[] { action, null, null };
            // Injector, action and trigger are all saved before the triggers are enabled.
            Assert.True(injector.Save() && action.Save() && trigger.Save());
            buster.Triggers.Enable();

            // This OFF should match the trigger, whose action starts the injector's DAPC 200.
            new Dali_OFF().Write(buster.Dali);

            // Short address 0 ends at 200 from the injected DAPC, while short address 1 only saw
            // the OFF and stays at 0.
            Assert.Equal(new object[] { 200, 0 }, new[] { Level(buster.Dali, DaliAddress.SHORT_0), Level(buster.Dali, DaliAddress.SHORT_1) });
        }

        [Fact]
        public void ARelaySetThroughTheFactoryIsReadBackByTheInstrument()
        {
            var buster = new DaliBuster2(105);
            Assert.True(buster.Start());
            // The factory names the same instrument 105, here with the number in brackets.
            IRelay relay = RelayFactory.Instance.GetIRelay("DALI_BUSTER2::[105]");

            const int lamp = (int)DaliBuster2.RelayNumber.Lamp_Disconnect_Relay;

            // The two relay numbers come from two different enums.
            const int openCircuit = (int)Dalibuster2Relay.RelayNumber.OpenCircuit_Relay;

            Assert.True(relay.Close(lamp, "lamp off"));
            // The closed state is read now, because the same relay is opened again next.
            bool closed = buster.Relay.IsClosed(lamp);
            Assert.True(relay.Open(lamp, "lamp on"));
            Assert.True(relay.Open(openCircuit, "open circuit"));

            // The instrument reports the lamp relay first closed, then open, and the factory relay
            // reports the open-circuit relay open.
            Assert.Equal(new[] { true, true, true }, new[] { closed, buster.Relay.IsOpen(lamp), relay.IsOpen(openCircuit) });
        }

        [Fact]
        public void AWaveformUploadedToTheAwgReachesTheGear()
        {
            var buster = new DaliBuster2(106);
            Assert.True(buster.Start());
            IFreestyleInjector injector = buster.Injectors.FreestyleInjector;
            injector.Reset();
            // AppendAWG's result is not checked; only Save, Start and the level are asserted.
            injector.AppendAWG(Addressed(new Dali_DAPC(), DaliAddress.SHORT_0, 50));

            Assert.True(injector.Save() && injector.Start());

            Assert.Equal(50, Level(buster.Dali, DaliAddress.SHORT_0));
        }

        [Fact]
        public void TheAdcMeasuresThePowerSupplyItIsSetTo()
        {
            var buster = new DaliBuster2(107);
            Assert.True(buster.Start());
            buster.DaliPowerSupply.Enable = true;
            buster.DaliPowerSupply.Voltage = 2000;
            // A separate ADC control on the same instrument 107 reads the DALI channel; the test
            // expects it to read back the 2000 just set.
            var adc = new Dalibuster2ADCControl(107) { channel = Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadDaliChannel };

            Assert.Equal(2000, adc.ReadADC());
        }

        [Fact]
        public void TheCalibrationFormUsesTheFactorsInTheCalibrationMemory()
        {
            IDali dali = DaliFactory.Instance.GetIDali("DALI_BUSTER2::108");
            // The comm stack for instrument 108 writes the calibration memory directly, beside the
            // factory adaptor made above.
            DaliBuster2CommStack tester = DaliBuster2CommStack.Instance(108);
            tester.Start();
            Action<Segment01_NonCriticalParameters_t, ushort> store = (id, value) =>
            {
                tester.WriteUInt16((byte)ModuleAddresses_t.EEPROM, 0, 15, (ushort)id);
                // Each store is two writes to the EEPROM module: the parameter id at 15, then its
                // value at 10.
                tester.WriteUInt16((byte)ModuleAddresses_t.EEPROM, 0, 10, value);
            };
            // Every group is marked calibrated.
            foreach (Segment01_NonCriticalParameters_t id in Enum.GetValues(typeof(Segment01_NonCriticalParameters_t)))
                if (((AddressSegmentOnEEPROM_t)id).ToString().StartsWith("CalibratedFor"))
                    store(id, 1);
            // The waveform generator's voltage line: slope 1234 / 10^2, correction 50 / 10^1.
            store(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWG, 1234);
            store(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGIndex, 2);
            store(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGCorrection, 50);
            store(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGCorrectionIndex, 1);
            // Starts at GENERAL_ERROR, so the assertion fails if the delegate never sets it.
            var result = Dalibuster2Calibration.DB2_SpecificErrors.GENERAL_ERROR;
            short code = 0;

            Desktop.Run(() =>
            {
                var form = new Dalibuster2Calibration(dali);
                result = Dalibuster2Calibration.RetriveCalibratedValuesFromEEPROM();
                // With slope 12.34 and correction 5.0, setting 10 gives 12.34 × 10 + 5 = 128.4;
                // the expected code is 128.
                form.SetDALIVoltageWithAWGCircuit(10, out code);
            });

            Assert.Equal(new object[] { Dalibuster2Calibration.DB2_SpecificErrors.ALL_OK_SET, (short)128 }, new object[] { result, code });
        }

        [Fact]
        public void TheCalibrationFitsGiveTheInterceptOfTheirLine()
        {
            // Three points on y = 12.278 x + 5.222; the AWG's DAC codes, whole numbers, on y = 12 x + 5.
            Func<int, double> y = x => 12.278 * x + 5.222;
            // Builds a new list of three points, x = 0, 1 and 2, at each call, so every fit gets
            // its own copy.
            Func<List<Dalibuster2Calibration.PowerSupplyCurrentMeasurementCalibrationDataAndResults>> currents = () => Enumerable.Range(0, 3).Select(x =>
                new Dalibuster2Calibration.PowerSupplyCurrentMeasurementCalibrationDataAndResults
                {
                    DacCodeForthisCurrent = (ushort)x, CurrentMeasuredbyUser = y(x), AdcCodeForthisCurrent = (ushort)x, CurrentMeasuredbyFastADC = y(x), AdcCodeForthisCurrentOnAWG = (ushort)x,
                    CurrentToBeSet = y(x), LowCurrentADCvalueFromSlowADC_0_12mA = (ushort)x, LowCurrentToBeMeasured_0_12mA = y(x), LowCurrentADCvalueFromSlowADC_0_120uA = (ushort)x, LowCurrentToBeMeasured_0_120uA = y(x)
                }).ToList();
            double[] intercepts = null;

            Desktop.Run(() =>
            {
                var form = new Dalibuster2Calibration(DaliFactory.Instance.GetIDali("DALI_BUSTER2::109"));
                // The AWG points have DAC codes 12x + 5, namely 5, 17 and 29, so their fitted
                // intercept is exactly 5.
                var awg = form.CalculateSlope(Enumerable.Range(0, 3).Select(x => new Dalibuster2Calibration.AutoAWGDACCalibrationDataAndResults { VoltageTobeMeasured = x, DacCodeforthisVoltage = (short)(12 * x + 5) }).ToList())[0];
                var volts = form.CalculateSlope(Enumerable.Range(0, 3).Select(x => new Dalibuster2Calibration.VoltageCalibrationDataandResults { DacCodeforthisVoltage = (short)x, AdcCodeForDaliVoltage = (ushort)x, VoltageMeasuredbyUser = y(x) }).ToList())[0];
                var current = form.CalculateSlopeCurrent(currents())[0];
                intercepts = new[] { awg.InterceptionpointforAWGFastDAC, volts.InterceptionpointforDacOutVoltage, volts.InterceptionpointforslopeforFastADCDaliVoltage,
                    current.InterceptionpointForCurrentOutputUsingSlowDAC, current.InterceptionpointforPowerSupplyCurrentMeasurementFastADC,
                    form.CalculateSlopeCurrentAWG(currents())[0].InterceptionpointForAWGCurrentMeasurement,
                    form.CalculateSlopeLowCurrent0_12mA(currents())[0].InterceptionPointLowCurrent_0_12mA, form.CalculateSlopeLowCurrent0_120uA(currents())[0].InterceptionPointLowCurrent_0_120uA };
            });

            // Intercepts are rounded to three places: 5.0 for the AWG line and 5.222 for the other
            // seven fits.
            Assert.Equal(new[] { 5.0, 5.222, 5.222, 5.222, 5.222, 5.222, 5.222, 5.222 }, intercepts.Select(i => Math.Round(i, 3)));
        }
    }
}
