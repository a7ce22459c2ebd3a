/*
 * Drives DaliFunctional against a DaliAdapterBus and checks what the gear report back. The bus's
 * second argument lists its gear: a digit for gear already at that short address, and "new" for
 * gear without one. Each test opens the adapter named in the bus through DaliAdapterTests.Open,
 * issues commands and queries, stops the static DaliFunctional.Dali, and only then asserts. The
 * last test adds a sniffer on a second port of the same bus and compares the frames it decodes
 * with what the gateway sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DraviRix;
using DraviRix.Dali;
using Stubs.DaliAdapters;
using Stubs.SerialLine;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// DaliFunctional on a bus of stand-in control gear, and the sniffer watching a bus.
    /// </summary>
    public class DaliFunctionalTests
    {
        [Fact]
        public void CommissioningGivesTheGearWithoutAddressTheFreeShortAddresses()
        {
            // One gear sits at short address 0 and two have no address, so commissioning should
            // hand out SHORT_1 and SHORT_2.
            using (new DaliAdapterBus(new[] { "LICHTVISION_GATEWAY::COM47" }, new[] { "0", "new", "new" }))
            {
                DaliFunctional func = DaliAdapterTests.Open("LICHTVISION_GATEWAY::COM47");
                var found = new DaliAddress[0];

                bool done = false;
                var answering = new DaliAddress[0];
                // Commissioning lets the window thread's events run while it searches.
                Desktop.Run(() => done = func.StartCommissioning(false, false, false, ref found));
                // Asked after commissioning, so the answer lists the short addresses still unused
                // on the bus.
                func.GetFreeShortAddresses(ref answering);

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.True(done);
                // Sorted so the check does not depend on the order in which commissioning reports
                // the two gear.
                Assert.Equal(new[] { DaliAddress.SHORT_1, DaliAddress.SHORT_2 }, found.OrderBy(a => a).ToArray());
                // Every enum member whose name contains SHORT, minus the free ones, must leave
                // exactly SHORT_0, SHORT_1 and SHORT_2. The gear already at 0 and the two new gear
                // hold those, and every other short address is reported free.
                Assert.Equal(new[] { DaliAddress.SHORT_0, DaliAddress.SHORT_1, DaliAddress.SHORT_2 }, Enum.GetValues(typeof(DaliAddress)).Cast<DaliAddress>()
                    .Where(a => a.ToString().Contains("SHORT")).Except(answering).ToArray());
            }
        }

        [Fact]
        public void CommissioningAnEmptyBusLeavesTheDefaultAddressAsItWas()
        {
            // There is no gear at all, so the search finds nothing.
            using (new DaliAdapterBus(new[] { "LICHTVISION_GATEWAY::COM53" }, new string[0]))
            {
                DaliFunctional func = DaliAdapterTests.Open("LICHTVISION_GATEWAY::COM53");
                // DefaultAddress is static, so its value is kept to check that a commissioning run
                // that finds no gear leaves it as it was.
                byte before = DaliObjectBase.DefaultAddress;
                var found = new DaliAddress[0];

                func.StartCommissioning(false, false, false, ref found);

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.Equal(before, DaliObjectBase.DefaultAddress);
                Assert.Empty(found);
            }
        }

        [Fact]
        public void SwitchingTwoShortAddressesSwapsTheGearAndEqualAddressesChangeNothing()
        {
            using (new DaliAdapterBus(new[] { "LICHTVISION_GATEWAY::COM54" }, new[] { "3", "4" }))
            {
                DaliFunctional func = DaliAdapterTests.Open("LICHTVISION_GATEWAY::COM54");
                // Recalling minimum on SHORT_3 and maximum on SHORT_4 gives levels 1 and 254,
                // which tell the two gear apart after a switch.
                func.Command(DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), (byte)DaliAddress.SHORT_3));
                func.Command(DaliUtils.SetAddress(new Dali_RECALL_MAX_LEVEL(), (byte)DaliAddress.SHORT_4));
                // The gear are told apart by their random addresses.
                func.Command(DaliUtils.SetOpcode(new Dali_INITIALISE(), 0));
                func.Command(new Dali_RANDOMISE());
                func.Command(new Dali_TERMINATE());
                Func<DaliAddress, int> level = address => func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)address));

                // Switching an address with itself returns false and must not move either gear:
                // the levels stay 1 and 254.
                bool equal = func.SwitchShortAddresses(DaliAddress.SHORT_3, DaliAddress.SHORT_3);
                int[] unchanged = { level(DaliAddress.SHORT_3), level(DaliAddress.SHORT_4) };
                // A real switch returns true, and then SHORT_3 answers 254 and SHORT_4 answers 1,
                // so the gear themselves traded addresses.
                bool switched = func.SwitchShortAddresses(DaliAddress.SHORT_3, DaliAddress.SHORT_4);
                int[] swapped = { level(DaliAddress.SHORT_3), level(DaliAddress.SHORT_4) };

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.False(equal);
                Assert.Equal(new[] { 1, 254 }, unchanged);
                Assert.True(switched);
                Assert.Equal(new[] { 254, 1 }, swapped);
            }
        }

        [Fact]
        public void MemoryBankBytesAreWrittenOnlyWhileTheBankIsUnlocked()
        {
            using (new DaliAdapterBus(new[] { "DALI_BM::COM48" }, new[] { "new" }))
            {
                DaliFunctional func = DaliAdapterTests.Open("DALI_BM::COM48");
                // The bank commands go out with the bus's timing as the last command left it.
                func.Query(new Dali_QUERY_CONTROL_GEAR());
                // Selecting bank 1 at offset 0x03 and unlocking it lets the two bytes land at 0x03
                // and 0x04, and the verified write returns true.
                func.SelectMembankAndUnlock(1, 0x03);
                bool written = func.WriteMembankVerified(new byte[] { 0x12, 0x34 });
                // Locking while selecting offset 0x05 makes the next verified write report false.
                func.SelectMembankAndLock(1, 0x05);
                bool writtenLocked = func.WriteMembankVerified(0x56);
                var read = new byte[0];
                func.SelectMembank(1, 0x03);
                // Reading three bytes from 0x03 gives 0x12, 0x34 and then 0xFF at 0x05, the byte
                // the locked write did not change.
                func.ReadMembank(3, ref read);

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.Equal(new[] { true, false }, new[] { written, writtenLocked });
                Assert.Equal(new byte[] { 0x12, 0x34, 0xFF }, read);
            }
        }

        [Fact]
        public void ColourGearTakesTheColourItIsSetTo()
        {
            using (new DaliAdapterBus(new[] { "USB_DYNA_VISION_DALI::COM49" }, new[] { "new:8" }))
            {
                DaliFunctional func = DaliAdapterTests.Open("USB_DYNA_VISION_DALI::COM49");
                // The gear reports Tc capability, so the value set and the value read back must
                // match.
                bool tcCapable = func.HasColourTc();
                func.SetColourTc(370);
                int tc = 0, x = 0, y = 0;
                func.GetColourTc(ref tc);
                func.SetColourXY(0x5A3C, 0x4B2D);
                func.GetColourXY(ref x, ref y);

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.True(tcCapable);
                Assert.Equal(new[] { 370, 0x5A3C, 0x4B2D }, new[] { tc, x, y });
            }
        }

        [Fact]
        public void TheSnifferReadsTheFramesAndAnswersOnTheBus()
        {
            // The gateway and the sniffer are two ports on one bus holding gear at SHORT_3 and
            // SHORT_4.
            using (new DaliAdapterBus(new[] { "LICHTVISION_GATEWAY::COM50", "LICHTVISION_SNIFFER::COM51" }, new[] { "3", "4" }))
            {
                IDaliSniffer sniffer = DaliSnifferFactory.Instance.GetIDaliSniffer("LICHTVISION_SNIFFER::COM51");
                DataReceived.Raise(sniffer);
                // GetNextObject reads the sniffer's records through the handle returned here.
                int handle = sniffer.Attach(false);
                sniffer.Start();
                DaliFunctional func = DaliAdapterTests.Open("LICHTVISION_GATEWAY::COM50");
                func.Command(DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), (byte)DaliAddress.SHORT_3));
                func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_3));
                // There is no gear at SHORT_5, so this query gets no answer.
                func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_5));
                // A broadcast reaches both gear, and their answers overlap on the bus.
                func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.BROADCAST));
                // Gives the sniffer time to receive and decode the last frames before they are
                // read.
                Thread.Sleep(800);

                var seen = new List<string>();
                DaliObjectRecord record = null;
                int left = 0;
                // GetNextObject returns false once no record is left, which ends the loop. Each
                // line holds the name, the result and, only on Success, the value.
                while (sniffer.GetNextObject(handle, ref record, ref left))
                    seen.Add(DaliUtils.ToString(record.obj) + " " + record.obj.ReadResult + (record.obj.ReadResult == DaliResults.Success ? " " + record.obj.Value : ""));
                sniffer.Stop();
                ((IBus)DaliFunctional.Dali).Stop();

                // The four frames come in send order: the command gets no answer, SHORT_3 answers
                // 1 after the minimum recall, SHORT_5 is silent and the broadcast collides.
                Assert.Equal(new[] { "RECALL_MIN_LEVEL NoDataAvail", "QUERY_ACTUAL_LEVEL Success 1", "QUERY_ACTUAL_LEVEL NoDataAvail", "QUERY_ACTUAL_LEVEL Collision" }, seen);
            }
        }
    }
}
