/*
 * Checks DaliUtils' mapping between frame bytes, command objects and names, the round trip of a
 * command through a sniffer log line, and a stub bus that answers from a list. It also checks
 * macro recording between Record and Stop into a script, and XmlStreamer's round trip of a
 * TestCase. StubBus gives DaliFunctional and DaliMacro a bus with preset answers.
 */
using System.Collections.Generic;
using System.Linq;
using DraviRix;
using DraviRix.Dali;
using DraviRix.Generic;
using DraviRix.Utilities;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// DALI command objects, a stub bus and macro recording.
    /// </summary>
    public class DaliTests
    {
        /// <summary>
        /// The answers are set through the IDaliDebug interface of the sanity-check stub.
        /// </summary>
        private static IDali StubBus(params int[] answers)
        {
            IDali bus = new DaliSanityCheckStub("SANITY_CHECK");
            ((IDaliDebug)bus).ExpectedAnswers = answers;
            return bus;
        }

        [Theory]
        [InlineData(0xFF, 0x00, "OFF")]
        [InlineData(0x07, 0xA0, "QUERY_ACTUAL_LEVEL")]
        [InlineData(0x06, 0x80, "DAPC")]
        [InlineData(0xA1, 0x00, "TERMINATE")]
        public void FrameBytesGiveTheirCommandAndTheCommandGivesTheBytes(byte address, byte opcode, string name)
        {
            IDaliObject decoded = DaliUtils.Convert(address, opcode);
            Assert.Equal(name, DaliUtils.ToString(decoded));

            // The command is rebuilt by its type name, then given the same address and opcode, so
            // byte decoding and naming must agree both ways.
            IDaliObject made = DaliUtils.SetOpcode(DaliUtils.SetAddress(DaliUtils.CreateDaliObjectFromName("DraviRix.Dali.Dali_" + name), address), opcode);
            Assert.Equal(new[] { address, opcode }, new[] { made.Address, made.Opcode });
        }

        [Fact]
        public void ASnifferLogLineGivesBackTheFrameItWasWrittenFor()
        {
            IDaliObject query = DaliUtils.Convert(0x07, 0xA0);                  // QUERY_ACTUAL_LEVEL to gear 3
            query.ReadResult = DaliResults.Success;
            query.Value = 200;
            IDaliObject instanceQuery = DaliUtils.Convert(0x07, 0x05, 0x89);    // a 24 bit frame to device 3, instance 5

            // Each command is written to a log line and parsed back.
            IDaliObject[] read = new[] { query, instanceQuery }.Select(o => DaliSnifferUtils.FromString(DaliSnifferUtils.ToString(o))).ToArray();

            // Name, address, opcode, read result and value must all survive the log line.
            Assert.Equal(new object[] { "QUERY_ACTUAL_LEVEL", (byte)0x07, (byte)0xA0, DaliResults.Success, (byte)200 },
                new object[] { DaliUtils.CommandToString(read[0]), read[0].Address, read[0].Opcode, read[0].ReadResult, read[0].Value });
            Assert.Equal(new object[] { "QUERY_INSTANCE_GROUP_1", (byte)0x07, (byte)0x05, (byte)0x89 },
                new object[] { DaliUtils.CommandToString(read[1]), read[1].Address, read[1].Instance, read[1].Opcode });
        }

        [Fact]
        public void AStubBusAnswersQueriesFromItsExpectedAnswers()
        {
            var func = new DaliFunctional(StubBus(254, -1, -2));
            IDaliObject query = DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_3);

            // Four queries to short address 3 use up the three preset answers and one more.
            int[] answers = Enumerable.Range(0, 4).Select(i => func.Query(query)).ToArray();

            // An answer, no reply, a collision, then a failure once the answers run out.
            Assert.Equal(new[] { 254, -1, -2, -5 }, answers);
        }

        [Fact]
        public void ARecordedMacroBecomesAScript()
        {
            var macro = new DaliMacro(StubBus(100));
            var recorder = (IMacroRecorder)macro;
            // Commands go through the macro to the stub bus, so the macro sees every one.
            var func = new DaliFunctional(macro);

            func.Command(new Dali_OFF());
            recorder.Record();
            func.Command(DaliUtils.SetAddress(new Dali_RECALL_MAX_LEVEL(), (byte)DaliAddress.SHORT_1));
            func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_1));
            recorder.Stop();
            // This OFF, like the first one, falls outside Record and Stop, so the script must not
            // contain it.
            func.Command(new Dali_OFF());

            string script = recorder.Script;
            Assert.DoesNotContain("new Dali_OFF()", script);
            // The script line keeps a four-space indent and a CRLF ending.
            Assert.Contains("    dalifunc.Command(DaliUtils.SetAddress(new Dali_RECALL_MAX_LEVEL(), (byte)DaliAddress.SHORT_1));\r\n", script);
            Assert.Contains("new Dali_QUERY_ACTUAL_LEVEL()", script);
            Assert.Contains("public static int DoScript(IDali dali)", script);
        }

        [Fact]
        public void XmlStreamerReadsBackWhatItWrote()
        {
            var testCase = new TestCase("Dimming curve", 12, 3, "Suite A", "Dimming.dll", 7, "Light", "p");

            // The case is written to XML and read back; all eight constructor values must come
            // back unchanged.
            TestCase back = XmlStreamer<TestCase>.FromXml(XmlStreamer<TestCase>.ToXml(testCase));

            Assert.Equal(new object[] { "Dimming curve", 12, 3, "Suite A", "Dimming.dll", 7, "Light", "p" },
                         new object[] { back.Name, back.Id, back.Version, back.IOSuite, back.DllName, back.ParentSuiteID, back.ParentSuiteName, back.Status });
        }
    }
}
