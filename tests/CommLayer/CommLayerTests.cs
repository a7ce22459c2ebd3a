/*
 * Drives the DALI handler from DaliCommunicationFactory, the NFC module from
 * NfcCommunicationFactory and CommunicationManager directly, against device files that each test
 * writes. Devices writes the given lines to a new temp file and points the named environment
 * variable at it. Dispose clears both variables after each test. The tests cover port listings in
 * the settings tree, bus search and addressing, memory bank locks, reset, tag reads and writes,
 * and how the manager chooses an interface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using DaliInterface;
using NfcCommunication;
using NfcReader;
using Xunit;

namespace Tests.CommLayer
{
    /// <summary>
    /// The communication layer against the stand-ins of stubs/DaliInterface and stubs/NfcReader,
    /// whose devices each test names in a new file. Tests that set those files share this
    /// collection, as the environment variables are the process's.
    /// </summary>
    [Collection("Device stand-ins")]
    public class CommLayerTests : IDisposable
    {
        private const string Gtin = "8711500000003";

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, null);
            Environment.SetEnvironmentVariable(NfcReaderDevice.TagVariable, null);
        }

        [Fact]
        public void PortsAreListedWhereTheCommandLineReadsThem()
        {
            // Interfaces without gear still list their ports; the Unknown interface's port is
            // missing from the expected listing.
            Devices(DaliInterfaceDevice.BusVariable, "LCN9600 COM7 " + Gtin + ":1", "LCN9600 COM8", "USB-DALI DALI1", "Unknown COM9");
            Devices(NfcReaderDevice.TagVariable, "COM5 " + Gtin + ":2");
            var ports = new Dictionary<string, string>();

            using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
            {
                // Group 0, value 0 of the settings holds one item per interface type; each
                // interface's first child lists its ports.
                var interfaces = dali.Settings.Groups[0].Values[0].Items;
                // Index 0 holds LCN9600 and index 25 holds USB-DALI, as the expected pairs below
                // show.
                foreach (var iface in new[] { interfaces[0], interfaces[25] })
                {
                    foreach (ItemValue item in iface.Items[0].Items)
                    {
                        // Add throws on a duplicate key, so a port listed twice fails the test.
                        ports.Add(item.Name, iface.Name);
                    }
                }
            }

            using (var nfc = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
            {
                foreach (var item in nfc.Settings.Groups[0].Values[0].Items)
                {
                    // The operating-mode item counts as a port by itself; the reader items list
                    // their ports under their first child.
                    foreach (var port in item.Name == NfcCommHandler.OperatingMode ? new[] { item } : item.Items[0].Items)
                    {
                        ports.Add(port.Name, item.Name);
                    }
                }
            }

            // Expected in the order added: DALI ports in bus file order, then the NFC entries.
            Assert.Equal(new[] { "COM7=LCN9600", "COM8=LCN9600", "DALI1=USB-DALI", "COM5=NFC reader", "NORVANIXOperatingMode=NORVANIXOperatingMode" },
                ports.Select(p => p.Key + "=" + p.Value));
        }

        [Fact]
        public void TheSearchFindsEachGearOnceAndAddressesThoseWithout()
        {
            // EMPTY has no gear; ONE has one unaddressed gear; THREE has serial 1 of type 6 at
            // address 5, serial 2 with neither, and serial 3 of another GTIN with type 1.
            Devices(DaliInterfaceDevice.BusVariable, "LCN9600 EMPTY", "LCN9600 ONE " + Gtin + ":1001", "LCN9600 THREE " + Gtin + ":1:6:5 " + Gtin + ":2 8711500000099:3:1");

            using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
            {
                // The port name matches regardless of case: "empty" opens EMPTY.
                Assert.True(dali.Connect("LCN9600", "empty"));
                Assert.Empty(dali.FindDevices(true));

                Assert.True(dali.Connect("LCN9600", "ONE"));
                var one = dali.FindDevices(true).Single();
                Assert.True(dali.ReadIdentity(one));
                // The lone gear gets short address 0; its bus line names no type or firmware,
                // which read as 6 and "1.0".
                Assert.Equal(new object[] { (byte)0, (byte)6, 8711500000003UL, 1001UL, "1.0" }, new object[] { one.ShortAddress, one.DeviceType, one.Gtin, one.SerialNumber, one.FirmwareVersion });

                Assert.True(dali.Connect("LCN9600", "THREE"));
                var three = dali.FindDevices(true);
                three.ForEach(d => dali.ReadIdentity(d));
                // Serial 1 keeps its address 5; serial 2 reads as type 6 though its line gives no
                // type.
                Assert.Equal(new[] { "1:6:5", "2:6", "3:1" }, three.Select(d => d.SerialNumber + ":" + d.DeviceType + (d.SerialNumber == 1 ? ":" + d.ShortAddress : "")).OrderBy(s => s));
                // The two gear without addresses got 0 and 1, beside the existing 5.
                Assert.Equal(new byte[] { 0, 1, 5 }, dali.FindShortAddresses());
                // With three gear answering, the broadcast query's answers overlap and are
                // reported as Collision.
                Assert.Equal(DaliAnswerKind.Collision, dali.SendCommand(DaliCommHandler.Broadcast, 0x99).Kind);
            }
        }

        [Fact]
        public void AMemoryBankTakesWritesOnlyWhileUnlocked()
        {
            // One gear at short address 7.
            Devices(DaliInterfaceDevice.BusVariable, "LCN9600 COM3 " + Gtin + ":1:6:7");
            var data = new byte[] { 0x12, 0x34, 0x56 };

            using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
            {
                Assert.True(dali.Connect("LCN9600", "COM3"));
                // Bank 2 starts locked, so this write fails.
                Assert.False(dali.WriteMemory(7, 2, 0x10, data));
                Assert.True(dali.SetMemoryBankLock(7, 2, false));
                Assert.True(dali.WriteMemory(7, 2, 0x10, data));
                // Bank 0 refuses writes even while bank 2 is unlocked.
                Assert.False(dali.WriteMemory(7, 0, 0x03, data));
                Assert.True(dali.SetMemoryBankLock(7, 2, true));
                Assert.False(dali.WriteMemory(7, 2, 0x10, new byte[] { 0 }));
                // Five bytes from 0x0F: FF on both sides of the three written bytes, and the write
                // of 0 after relocking left 0x10 at 12.
                Assert.Equal(new byte[] { 0xFF, 0x12, 0x34, 0x56, 0xFF }, dali.ReadMemory(7, 2, 0x0F, 5));
                // A read of 2 bytes from 0x3F returns null rather than part of the data.
                Assert.Null(dali.ReadMemory(7, 2, 0x3F, 2));
            }
        }

        [Fact]
        public void ResetLeavesTheGearFactoryNewWithoutShortAddress()
        {
            Devices(DaliInterfaceDevice.BusVariable, "LCN9600 COM3 " + Gtin + ":1");

            using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
            {
                Assert.True(dali.Connect("LCN9600", "COM3"));
                // Value throws if the search left the gear without an address.
                byte address = dali.FindDevices(true).Single().ShortAddress.Value;
                dali.SendCommand(address, 0x00);
                Assert.False(dali.SendCommand(address, 0x95).IsYes);

                // After Reset and ResetShortAddress, a search that assigns nothing (false) finds
                // the gear with no short address.
                Assert.True(dali.Reset(address));
                Assert.True(dali.ResetShortAddress(address));
                Assert.Null(dali.FindDevices(false).Single().ShortAddress);
            }
        }

        [Fact]
        public void TheTagIsReadAndItsFeatureMemoryWritten()
        {
            // COM5 has no tag; COM6 has one tag given as GTIN:serial.
            Devices(NfcReaderDevice.TagVariable, "COM5", "COM6 8711500000010:2001");

            using (var nfc = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
            {
                Assert.True(nfc.Connect(NfcCommHandler.ReaderInterface, "COM5"));
                Assert.False(nfc.IsTagPresent());
                // With no tag present, ReadIdentity returns null.
                Assert.Null(nfc.ReadIdentity());

                Assert.True(nfc.Connect(NfcCommHandler.ReaderInterface, "COM6"));
                var identity = nfc.ReadIdentity();
                Assert.Equal(new object[] { 8711500000010UL, 2001UL }, new object[] { identity.Gtin, identity.SerialNumber });
                Assert.True(nfc.WriteMemory(1, 0x03, new byte[] { 1, 2, 3, 4, 5, 6 }));
                // Bank 0 refuses writes on the tag as well.
                Assert.False(nfc.WriteMemory(0, 0x03, new byte[] { 1 }));
                // Eight bytes from 0x02: the six bytes written at 0x03 to 0x08, with FF on both
                // sides.
                Assert.Equal(new byte[] { 0xFF, 1, 2, 3, 4, 5, 6, 0xFF }, nfc.ReadMemory(1, 0x02, 8));
            }
        }

        [Fact]
        public void TheManagerKeepsThePreferredPortWhenItIsThereElseTakesTheFirstFound()
        {
            Devices(DaliInterfaceDevice.BusVariable, "LCN9600 COM3", "LCN9600 COM4");
            Devices(NfcReaderDevice.TagVariable, "COM5");
            var manager = new CommunicationManager();
            int changes = 0;
            manager.CommunicationTypeChanged += (sender, e) => changes++;

            // A preferred NFC port that exists is kept; the reply names the interface "NFC reader"
            // and keeps the port in the case given.
            Assert.Equal(Tuple.Create(CommType.Nfc, "NFC reader", "com5"), manager.GetConnectionSettings(Tuple.Create(CommType.Nfc, NfcCommHandler.ReaderInterface, "com5")));
            // No reader is on COM1, so the manager takes the first found interface, LCN9600 on
            // COM3.
            Assert.Equal(Tuple.Create(CommType.Dali, "LCN9600", "COM3"), manager.GetConnectionSettings(Tuple.Create(CommType.Nfc, NfcCommHandler.ReaderInterface, "COM1")));
            // With no preference, the manager also takes the first found interface.
            Assert.Equal(Tuple.Create(CommType.Dali, "LCN9600", "COM3"), manager.GetConnectionSettings(null));
            // Two changes across three calls: to NFC, then to DALI; the third call is already on
            // DALI and raises none.
            Assert.Equal(2, changes);
            // The manager hands out one handler per type, the same instance whether asked by type
            // or by its current type.
            Assert.Same(manager.GetCommunicationHandler(CommType.Dali), manager.GetCommunicationHandler(manager.CurrentCommType));

            // The NFC file now holds only a comment, so the reader drops out of the connected
            // interfaces.
            Devices(NfcReaderDevice.TagVariable, "# none");
            Assert.Equal(CommType.Dali, manager.GetConnectedInterfaces().Single());
        }

        /// <summary>
        /// Writes the lines to a new temp file and points the given variable at it for the rest of
        /// the test.
        /// </summary>
        private static void Devices(string variable, params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            Environment.SetEnvironmentVariable(variable, file);
        }
    }
}
