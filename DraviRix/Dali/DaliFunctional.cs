/*
 * Drives DALI control gear through one shared IDali interface: plain commands and queries,
 * memory-bank selection, unlocking, writing and reading, short-address assignment by
 * random-address search, swapping and clearing of short addresses, detection of free and
 * duplicated addresses, a text report of device-type features, lamp-level polling, and colour
 * setting and reading. Every bus access goes through the static Dali field, so all instances share
 * whichever interface was last passed to the constructor. Memory-bank reads and writes act on the
 * location picked by an earlier select call, and locked banks need an unlock first. Commissioning
 * switches the shared DaliObjectBase.DefaultAddress to broadcast for its search phase and reports
 * progress through CommissioningStatusEvent and operator prompts. Colour methods load the
 * data-transfer registers first and then send the command that consumes them.
 */
using System;
using System.Threading;
using DraviRix.Generic;
using DraviRix.DaliBuster2Driver;
using DraviRix.Utilities;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DraviRix.Dali
{
    /// <summary>
    /// Instances carry only _address and the event handlers; the interface and the default address
    /// are static, so building an instance with an interface replaces it for all existing instances
    /// as well.
    /// </summary>
    public class DaliFunctional
    {
        /// <summary>
        /// Public and static: assigned only by the IDali constructor and read by every method, so
        /// it stays null until some instance has been built with an interface.
        /// </summary>
        public static IDali Dali;
        /// <summary>
        /// Address that Blink drives. StartCommissioning sets it just before starting the Blink
        /// thread in manual mode, so it holds the temporary short address given to the gear being
        /// identified.
        /// </summary>
        private byte _address;

        /// <summary>
        /// Raised once per gear whose short address was programmed and read back correctly, with
        /// that address and the count found so far in the current StartCommissioning call; a nested
        /// retry call starts its own count from zero.
        /// </summary>
        public event EventHandler<CommissioningEventArgs> CommissioningStatusEvent;

        /// <summary>
        /// Leaves the static Dali as it is, so this instance talks through whatever interface an
        /// earlier instance installed.
        /// </summary>
        public DaliFunctional()
        {

        }

        /// <summary>
        /// Replaces the static interface for every existing instance, not only for this one.
        /// </summary>
        public DaliFunctional(IDali daliInterface)
        {
            Dali = daliInterface;
        }

        /// <summary>
        /// DefaultAddress is static and shared by all DALI objects, so this changes the target of
        /// later commands built without an explicit address. StartCommissioning overrides it during
        /// its search and then restores the value it found on entry, so a value set here survives
        /// commissioning.
        /// </summary>
        public void SetDefaultDaliAddress(DaliAddress defaultDaliAddress)
        {
            DaliObjectBase.DefaultAddress = (byte)defaultDaliAddress;
        }

        /// <summary>
        /// Sends a command to a control gear or all gears in the installation. 
        /// The address must be broadcast (unaddressed), broadcast unaddressed or a specific short address.
        /// </summary>
        /// <param name="obj">Specified dali object</param>
        /// <returns>Command result: true when succeded write to device, false when failed write to device.</returns>
        public bool Command(IDaliObject obj)
        {
            // Any result other than Success counts as failure. Failures are logged at
            // Informational severity, successful commands only at Debug, so a failed write still
            // shows up when debug logging is off.
            if (!(obj.Write(Dali) == DaliResults.Success))
            {
                Logger.Instance.Log(Severity.Informational, "Command", "Failed writing to " + Dali + " at command " + DaliUtils.CommandToString(obj));
                return false;
            }
            Logger.Instance.Log(Severity.Debug, "Command", "[COMMAND] " + DaliUtils.CommandToString(obj));
            return true;
        }

        /// <summary>
        /// Sends a query command to a control gear or all gears in the installation. 
        /// The address must be broadcast (unaddressed), broadcast unaddressed or a specific short address.
        /// </summary>
        /// <param name="obj">Specified dali object</param>
        /// <returns>Query result</returns>
        public int Query(IDaliObject obj)
        {
            // Error results are folded into negative return values so callers can test result >= 0
            // for a real answer: -1 no reply, -2 collision, -3 the object is not a query, -4 wrong
            // bit count, -5 any other result. A real answer is returned straight from obj.Value,
            // so the sign alone separates a reply from an error.
            var result = obj.Read(Dali, 0);
            switch (result)
            {
                case DaliResults.Success:
                    Logger.Instance.Log(Severity.Debug, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " answer: " + obj.Value);
                    return obj.Value;
                case DaliResults.NoDataAvail:
                    Logger.Instance.Log(Severity.Debug, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " answer: NO REPLY");
                    return -1;
                case DaliResults.Collision:
                    Logger.Instance.Log(Severity.Debug, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " answer: FRAMING ERROR");
                    return -2;
                case DaliResults.Unimplemented:
                    Logger.Instance.Log(Severity.Informational, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " -> NOT A QUERY");
                    return -3;
                case DaliResults.InvalidNrBits:
                    Logger.Instance.Log(Severity.Informational, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " answer: INVALID BIT COUNT");
                    return -4;
                // Reached for every result not listed above, including Fail, which therefore shows
                // up as -5 rather than as its own code.
                default:
                    Logger.Instance.Log(Severity.Informational, "Query", "[QUERY] " + DaliUtils.CommandToString(obj) + " -> FAIL");
                    return -5;
            }
        }
        /// <summary>
        /// First step du select a membank in a control gear
        /// </summary>
        /// <param name="membankID">membank ID to select</param>
        public void SelectMembankID(byte membankID)
        {
            // Only loads DTR1 with the bank number; nothing is read or written until a later
            // memory command uses it together with the location in DTR.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), membankID).Write(Dali, false);
        }

        public void SelectMembankSubID(byte membankSubID)
        {
            // DTR2 carries the sub-bank number; only the Zentevik selectors call this, so the
            // plain selectors leave DTR2 holding whatever was written last.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_2(), membankSubID).Write(Dali, false);
        }

        /// <summary>
        /// Second step to select a membank in a control gear
        /// </summary>
        /// <param name="address">the address in the memory bank</param>
        public void SelectMembankAddress(byte address)
        {
        	// DTR holds the location within the bank. The read and write methods send no location
        	// of their own, so they act on whatever this last loaded.
        	DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), address).Write(Dali, false);    
        }

        /// <summary>
        /// Bank first, then location: both registers must hold the wanted values before any
        /// ReadMembank or WriteMembank call.
        /// </summary>
        public void SelectMembank(byte membankID, byte address)
        {
            SelectMembankID(membankID);
            SelectMembankAddress(address);
        }

        public void SelectMembankAndUnlock(byte membankID)
        {
            // Location 0x02 of the selected bank is written with 0x55 to unlock, and with 0x00 in
            // SelectMembankAndLock to lock. The overloads that take an address then move DTR to
            // that address.
            SelectMembank(membankID, 0x02);
            // The unlock write is verified by WriteMembankVerified, but its bool result is dropped
            // here, so a failed unlock reaches the caller only through the log entry that method
            // writes.
            WriteMembankVerified(0x55);
        }

        public void SelectMembankAndUnlock(byte membankID, byte address)
        {
            // DTR was last set to 0x02 for the unlock, so it is loaded again with the location the
            // caller asked for.
            SelectMembankAndUnlock(membankID);
            SelectMembankAddress(address);
        }

        public void SelectMembankAndLock(byte membankID)
        {
            // Same sequence as the unlock, with 0x00 written to location 0x02 in place of 0x55;
            // the verification result is likewise dropped.
            SelectMembank(membankID, 0x02);
            WriteMembankVerified(0x00);
        }

        public void SelectMembankAndLock(byte membankID, byte address)
        {
            // Lock first, then point DTR at the requested location, in the same order as the
            // unlock overload.
            SelectMembankAndLock(membankID);
            SelectMembankAddress(address);
        }

        /// <summary>
        /// Loads all three registers: DTR1 with the bank, DTR2 with the sub-bank and DTR with the
        /// location. SelectMembank does the same without touching DTR2.
        /// </summary>
        public void SelectZentevikMembank(byte membankID, byte membankSubID, byte address)
        {
            SelectMembankID(membankID);
            SelectMembankSubID(membankSubID);
            SelectMembankAddress(address);
        }

        public void SelectZentevikMembankAndUnlock(byte membankID, byte membankSubID)
        {
            // Same steps as SelectMembankAndUnlock, with DTR2 loaded with the sub-bank before DTR
            // is moved to location 0x02 for the unlock byte.
            SelectMembankID(membankID);
            SelectMembankSubID(membankSubID);
            SelectMembankAddress(0x02);
            WriteMembankVerified(0x55);
        }

        public void SelectZentevikMembankAndUnlock(byte membankID, byte membankSubID, byte address)
        {
            // Unlock at location 0x02 first, then move DTR to the caller's location so later reads
            // and writes start there.
            SelectZentevikMembankAndUnlock(membankID, membankSubID);
            SelectMembankAddress(address);
        }

        public void SelectZentevikMembankAndLock(byte membankID, byte membankSubID)
        {
            // Lock counterpart of the unlock above: 0x00 goes to location 0x02 of the selected
            // bank and sub-bank.
            SelectMembankID(membankID);
            SelectMembankSubID(membankSubID);
            SelectMembankAddress(0x02);
            WriteMembankVerified(0x00);
        }

        public void SelectZentevikMembankAndLock(byte membankID, byte membankSubID, byte address)
        {
            // Lock first, then point DTR at the requested location.
            SelectZentevikMembankAndLock(membankID, membankSubID);
            SelectMembankAddress(address);
        }

        /// <summary>
        /// Writes a byte to the selected memory bank.
        /// </summary>
        public void WriteMembank(byte data)
        {
            // Wraps the single byte in a one-element array so both overloads share one write path.
            WriteMembank(new byte[] {data});
        }
        /// <summary>
        /// Writes a bytes array to memory bank.
        /// </summary>
        public void WriteMembank(byte [] dataSet)
        {
            // The enable is sent once before the data, so all bytes of the array follow a single
            // enable; no reply is asked for and nothing here confirms that the gear took any of
            // them.
            var enable = new Dali_ENABLE_WRITE_MEMORY();
            enable.Write(Dali, false);
            foreach (byte data in dataSet)
            {
                // No location is sent per byte. Consecutive array bytes land in consecutive
                // locations only through the gear advancing its own location pointer after each
                // write, starting from the location last loaded into DTR.
                var writeData = DaliUtils.SetOpcode(new Dali_WRITE_MEMORY_LOCATION_NO_REPLY(), data);
                writeData.Write(Dali, false);
            }
        }
        /// <summary>
        /// Writes verified a byte to memory bank.
        /// </summary>
        public bool WriteMembankVerified(byte data)
        {
            return WriteMembankVerified(new byte[] { data });
        }
        /// <summary>
        /// Writes verified a bytes array to memory bank.
        /// </summary>
        public bool WriteMembankVerified(byte[] dataSet)
        {
            // An empty array sends only the enable and returns true.
            var enable = new Dali_ENABLE_WRITE_MEMORY();
            enable.Write(Dali, false);

            foreach(byte data in dataSet)
            {
                var writeData = DaliUtils.SetOpcode(new Dali_WRITE_MEMORY_LOCATION(), data);
                // The reply-bearing write command is sent through Read, so the gear's echo of each
                // byte comes back in Value. A byte counts as written only when the read succeeds
                // and the echo equals the byte sent. The first failure returns false at once;
                // bytes before it stay written and bytes after it are not sent.
                if (writeData.Read(Dali) != DaliResults.Success || (writeData.Value != data))
                {
                    Logger.Instance.Log(Severity.Informational, "WriteMembankVerified", "Failed writing memory bank");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Reads a byte from the cached location.
        /// </summary>
        public bool ReadMembank(ref byte data)
        {
            // Sent to broadcast, so which byte comes back depends only on the bank and location
            // selected earlier; the multi-byte overload calls this repeatedly and relies on the
            // gear moving its pointer on after each read.
            var readData = DaliUtils.SetAddress(new Dali_READ_MEMORY_LOCATION(), (byte)DaliAddress.BROADCAST);
            // On failure the ref argument keeps its incoming value.
            if (readData.Read(Dali) != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Informational, "ReadMembank", "Failed reading memory bank");
                return false;
            }
            data = readData.Value;
            return true;
        }
        /// <summary>
        /// Reads several consecutive bytes from the cached location.
        /// </summary>
        public bool ReadMembank(int nrBytes, ref byte[] data)
        {
            // Bytes go into a fresh array that replaces data only after every read succeeded, so a
            // failure part way leaves the caller's array as it was. A count of 0 gives an empty
            // array and true; a negative count makes the array allocation throw.
            byte tempReadValue = 0;
            byte[] tempData = new byte[nrBytes];
            for (int i = 0; i < nrBytes; i++)
            {
                if (ReadMembank(ref tempReadValue))
                {
                    tempData[i] = tempReadValue;
                }
                else
                {
                    Logger.Instance.Log(Severity.Informational, "ReadMembank", "Failed reading memory bank");
                    return false;
                }
            }
            data = tempData;
            return true;
        }

        /// <summary>
        /// Assigns short addresses by random-address search. clearDevices lets every gear take part
        /// and offers every short address; otherwise only gear without a short address take part
        /// and only addresses with no reply are offered. manual asks the operator for each address
        /// while the found gear blinks; extraSafe adds duplicate checks before and after the
        /// search. Returns whether a programmed and verified address remains, and shortAddressList
        /// receives the found addresses.
        /// </summary>
        public bool StartCommissioning(bool clearDevices, bool manual, bool extraSafe, ref DaliAddress[] shortAddressList)
        {
            // Saved so the finally block can restore the shared default on every exit from the
            // try, including early returns and exceptions.
            byte oldDefaultAddress = DaliObjectBase.DefaultAddress;
            // Gear-level commands in this method go to 0xFE while commissioning runs. The previous
            // value is put back when the search ends.
            DaliObjectBase.DefaultAddress = (byte)DaliAddress.BROADCAST;

            bool success = false;
            // searchAddress spans the 24-bit random-address range. prevSearchAddress starts at
            // 0x1000000, one past any 24-bit value, so the first gear found can never look like a
            // repeat of the previous one.
            const uint maxAddress = 0xFFFFFF;
            uint searchAddress = maxAddress;
            uint prevSearchAddress = maxAddress + 1;
            // The search loop runs while a single reply is still seen, no repeated address was
            // found and free short addresses remain; any one of these turning false ends it.
            bool singleResponse = true;
            bool withdrawnSearchAddress = false;
            byte initialiseData;
            int i;
            string shortAddressText = "";
            List<DaliAddress> freeAddresses = new List<DaliAddress>();
            List<DaliAddress> foundAddresses = new List<DaliAddress>();
            shortAddressList = foundAddresses.ToArray();
            bool noReply = false;
            // A broadcast presence check decides whether the search runs at all. Only NoDataAvail
            // counts as nobody present; every other result, Fail included, goes on.
            var result = new Dali_QUERY_CONTROL_GEAR().Read(Dali, 0);
            if (result == DaliResults.NoDataAvail)
            {
                noReply = true;
            }
            try
            {
             if (noReply)
            {
                Logger.Instance.Log(Severity.Notice, "StartCommissioning", "No devices responded");
            }
            else
            {
                if (clearDevices)
                {
                    // INITIALISE with 0x00 lets every gear take part. 0xFF, set in the else
                    // branch below, lets only gear without a short address take part, so already
                    // addressed gear keeps its address.
                    initialiseData = 0x00;
                    if (extraSafe)
                    {
                        // With extraSafe every gear loses its short address first through a
                        // broadcast ClearAddress, so old addresses cannot clash with the ones
                        // about to be handed out.
                        ClearAddress(DaliAddress.BROADCAST);
                    }
                    // Every enum value whose name contains SHORT is offered. Enum.GetValues
                    // returns them in ascending value order, so in automatic mode the lowest short
                    // address is handed out first.
                    foreach (DaliAddress address in Enum.GetValues(typeof(DaliAddress)))
                    {
                        if (address.ToString().Contains("SHORT"))
                        {
                            freeAddresses.Add(address);
                        }
                    }
                }
                else
                {
                    initialiseData = 0xFF;
                    // Check which addresses are not used
                    result = new Dali_QUERY_MISSING_SHORT_ADDRESS().Read(Dali, 0);
                    // This reply gates the search: Fail aborts, NoDataAvail means no gear lacks a
                    // short address so nothing is searched, and any other result goes on.
                    if (result == DaliResults.Fail)
                    {
                        DaliInterfaceError("StartCommissioning");
                        return false;
                    }

                    if (result == DaliResults.NoDataAvail)
                    {
                        noReply = true;
                        Logger.Instance.Log(Severity.Notice, "StartCommissioning", "No response for missing short address");
                    }
                    else
                    {
                        // Extra safe check
                        var duplicateShortAddresses = new DaliAddress[0];
                        // With extraSafe, duplicated short addresses are looked for first. The
                        // operator can clear them, so those gear join the search as gear without
                        // an address, abort, or carry on with the duplicates left in place.
                        if (extraSafe && GetDuplicateShortAddresses(ref duplicateShortAddresses))
                        {
                            if (UserInput.YesNoBox("User Choice", "Remove " + duplicateShortAddresses.Length + " duplicate(s)?"))
                            {
                                foreach (var dupShortAddr in duplicateShortAddresses)
                                {
                                    ClearAddress(dupShortAddr);
                                }
                            }
                            else
                            {
                                // Declining both prompts carries on with the duplicates untouched.
                                if(UserInput.YesNoBox("User Choice", "Abort?"))
                                {
                                    return false; 
                                } 
                            }
                        }
                        var freeShortAddresses = new DaliAddress[0];
                        // An address counts as free only when its presence query gets no reply.
                        // With none free the list stays empty and the search loop does not run.
                        if (GetFreeShortAddresses(ref freeShortAddresses))
                        {
                            freeAddresses.AddRange(freeShortAddresses);
                        }
                    }
                }

                if (!noReply)
                {
                    // TERMINATE ends any search state still open, INITIALISE opens a new one for
                    // the gear selected by initialiseData, and RANDOMISE makes each of those gear
                    // pick a new 24-bit random address.
                    new Dali_TERMINATE().Write(Dali);
                    DaliUtils.SetOpcode(new Dali_INITIALISE(), initialiseData).Write(Dali);
                    new Dali_RANDOMISE().Write(Dali);
                    // Leaves time for the gear to pick their random addresses before the first
                    // search address goes out.
                    Thread.Sleep(110);

                    while (singleResponse && !withdrawnSearchAddress && freeAddresses.Count > 0)
                    {
                        // Each pass restarts from 0xFFFFFF. A COMPARE there gets a reply from any
                        // gear still taking part, so no reply means every taking-part gear has
                        // been withdrawn, or none took part, and the loop ends.
                        searchAddress = maxAddress;
                        SetSearchAddress(searchAddress);

                        // Fail from the interface aborts the whole method; the finally block still
                        // restores the default address.
                        result = new Dali_COMPARE().Read(Dali, 0);
                        if (result == DaliResults.Fail)
                        {
                            DaliInterfaceError("StartCommissioning");
                            return false;
                        }
                        if (result == DaliResults.NoDataAvail)
                        {
                            singleResponse = false;
                        }

                        if (singleResponse)
                        {
                            for (i = 23; i >= 0; i--)
                            {
                                Application.DoEvents();
                                // Successive approximation over the 24-bit random address, from
                                // bit 23 down. Each bit is cleared and COMPARE is sent. A reply
                                // means some gear has a random address at or below the search
                                // address, so the bit stays cleared. No reply means none does, so
                                // the bit is restored below. After 24 rounds searchAddress holds
                                // the lowest random address still taking part. For example, a lone
                                // gear at 0x400000: clearing bit 23 (0x7FFFFF) still gets a reply,
                                // and clearing bit 22 (0x3FFFFF) gets none, so bit 22 is set back.
                                searchAddress &= ~(((uint)1 << i));
                                SetSearchAddress(searchAddress);

                                result = new Dali_COMPARE().Read(Dali, 0);
                                if (result == DaliResults.Fail)
                                {
                                    DaliInterfaceError("StartCommissioning");
                                    return false;
                                }
                                if (result == DaliResults.NoDataAvail)
                                {
                                    searchAddress |= (uint)1 << i;
                                }
                            }

                            // The found address is sent once more and checked on the reply value:
                            // anything but 0xFF in Value ends the loop and is logged as no clean
                            // single reply.
                            SetSearchAddress(searchAddress);
                            var compare = new Dali_COMPARE();
                            result = compare.Read(Dali, 0xFF);
                            if (compare.Value != 0xFF)
                            {
                                singleResponse = false;
                                Logger.Instance.Log(Severity.Informational, "StartCommissioning", "Dali_COMPARE with lowest search address " + searchAddress + " got no single response YES");
                            }
                            else
                            {
                                Logger.Instance.Log(Severity.Notice, "StartCommissioning", "Lowest matching address is " + searchAddress);

                                // The same lowest address found twice means the previous gear
                                // still answers, so it was not withdrawn; the loop then stops
                                // instead of programming that gear again.
                                if (searchAddress == prevSearchAddress)
                                {
                                    withdrawnSearchAddress = true;
                                    Logger.Instance.Log(Severity.Informational, "StartCommissioning", "Response to COMPARE at withdrawn search address.");
                                }
                                else
                                {
                                    prevSearchAddress = searchAddress;
                                }
                                if (!withdrawnSearchAddress)
                                {
                                    byte shortAddress;

                                    // Manual initialization will perform address programming using a given address that is an unused short address (0...0x3f) or the broadcast address 0x7f.
                                    if (manual)
                                    {
                                        // Sent with the broadcast default set at the top, so every
                                        // gear goes to maximum level before one of them starts
                                        // blinking.
                                        new Dali_RECALL_MAX_LEVEL().Write(Dali);                                        
                                        // DaliAddress short-address values hold the address
                                        // already shifted left by one, and here bit 0 is set.
                                        // This gives the gear a temporary
                                        // short address so that Blink can drive it by _address
                                        // while the operator decides.
                                        DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), (byte)((byte)freeAddresses[0] + 1)).Write(Dali);

                                        _address = (byte)freeAddresses[0];
                                        // Blink runs on its own thread so the input dialog can
                                        // block this one. The thread is stopped with Abort as soon
                                        // as the first dialog closes and is not started again, so
                                        // the gear no longer blinks during a repeated prompt.
                                        Thread blinkThread = new Thread(Blink);
                                        blinkThread.Start();
                                        string message = "Give a short address";

                                        DialogResult inputBoxResult = DialogResult.Cancel;
                                        while(true)
                                        {
                                            // The typed text stays in shortAddressText across
                                            // repeated prompts and across the gear found in later
                                            // passes.
                                            inputBoxResult = UserInput.InputBox("", message, ref shortAddressText);
                                            blinkThread.Abort();

                                            if (inputBoxResult == DialogResult.Cancel)
                                            {
                                                Logger.Instance.Log(Severity.Notice, "StartCommissioning", "Commissioning sequence aborted.");
                                                return false;
                                            }

                                            // The typed number is shifted left by one to match
                                            // DaliAddress values: typing 5 gives 0x0A. Text that
                                            // is not a number gives the prompt again. Numbers above
                                            // 127 lose their high bits in the byte cast.
                                            int typedAddress;
                                            if (!Int32.TryParse(shortAddressText, out typedAddress))
                                            {
                                                message = "Give a short address";
                                                continue;
                                            }
                                            // Only addresses still in freeAddresses are accepted,
                                            // which excludes both addresses in use before the
                                            // search and those assigned earlier in this run. The
                                            // temporary address programmed above is still in the
                                            // list, so the operator can choose it.
                                            shortAddress = (byte)(typedAddress << 1);
                                            // Check for conflicts
                                            if (freeAddresses.Contains((DaliAddress)shortAddress))
                                            {
                                                break; // Address is OK!
                                            }

                                            // Address not OK, give another one!
                                            message = "Give another short address (previous in use)";
                                        }
                                        // Brings all gear back to maximum level once the operator
                                        // has chosen.
                                        new Dali_RECALL_MAX_LEVEL().Write(Dali);                                        
                                    }
                                    else
                                    {
                                        // In automatic mode the first free address is used, which
                                        // is the lowest one left.
                                        shortAddress = (byte)freeAddresses[0];
                                    }
                                    // In manual mode this replaces the temporary address with the
                                    // chosen one; in automatic mode it is the only programming
                                    // step. The value has bit 0 set as above, so DaliAddress 0x0A
                                    // is sent as 0x0B.
                                    DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), (byte)(shortAddress + 1)).Write(Dali);

                                    var queryShortAddress = new Dali_QUERY_SHORT_ADDRESS();
                                    // Read-back check: masking with 0x7e keeps bits 1 to 6, so a
                                    // reply of 0x0B masks to 0x0A and matches a shortAddress of
                                    // 0x0A.
                                    result = DaliUtils.SetOpcode(queryShortAddress, shortAddress).Read(Dali, 0);
                                    if (result == DaliResults.Success)
                                    {
                                        // Have to check that respond for short address because it may return some other value
                                        // Need to do like this because retry input of short address will return false positive answer
                                        // If it would return double value (i.e. 2 when 2 is now desired shortadress) it would be false positive answer
                                        if ((queryShortAddress.Value & 0x7e) != shortAddress)
                                        {
                                            // A mismatch stops the whole search through
                                            // withdrawnSearchAddress, and this gear is neither
                                            // withdrawn nor recorded.
                                            withdrawnSearchAddress = true;
                                            Logger.Instance.Log(Severity.Informational, "StartCommissioning", "Dali_QUERY_SHORT_ADDRESS responded " + (queryShortAddress.Value) + " while previously programmed was:" + (shortAddress>>1));
                                        }
                                        else
                                        {
                                            Logger.Instance.Log(Severity.Notice, "StartCommissioning", "Successful write of short address " + (shortAddress >> 1));
                                            // The stored value is the shifted DaliAddress form,
                                            // the same form shortAddressList returns.
                                            foundAddresses.Add((DaliAddress)shortAddress);
                                            success = true;

                                            // Handlers run on this thread, inside the search and
                                            // before the gear is withdrawn, so a slow handler
                                            // delays the next pass.
                                            if (CommissioningStatusEvent != null)
                                            {
                                                CommissioningEventArgs args = new CommissioningEventArgs();
                                                args.LastDaliAddressFound = (DaliAddress)shortAddress;
                                                args.NumberOfFoundDevices = foundAddresses.Count;
                                                CommissioningStatusEvent(this, args);
                                            }
                                        }
                                    }

                                    // Reached after a matching reply and also when the query did
                                    // not return Success. In both cases the address leaves the
                                    // free list and the gear is withdrawn, but only a matching
                                    // reply adds it to foundAddresses.
                                    if (!withdrawnSearchAddress)
                                    {
                                        freeAddresses.Remove((DaliAddress)shortAddress);

                                        // WITHDRAW takes the gear matching the current search
                                        // address out of later COMPAREs, so the next pass finds
                                        // the next-lowest random address.
                                        new Dali_WITHDRAW().Write(Dali);
                                        Logger.Instance.Log(Severity.Notice, "StartCommissioning", "Control gear withdrawn.");
                                    }
                                }
                            }
                        }
                    }

                    // Ends the search state once the loop stops, whatever stopped it.
                    new Dali_TERMINATE().Write(Dali);
                }
            }
            }
            finally
            {
                // Runs before the extraSafe re-check below, so that check sends its commands with
                // the caller's default address in place.
                DaliObjectBase.DefaultAddress = oldDefaultAddress;
            }

            // The re-check tests each found address one by one, and found addresses that prove
            // duplicated can be cleared and searched again.
            if (extraSafe)
            {
                var dupShortAdresses = new List<DaliAddress>();
                // List of FF FF FF are also possible (actually then two devices has same address and are found as one because short address was 7f therefore also set to FF)
                foreach (var shortAddress in foundAddresses)
                {
                    bool duplicateFound = false;
                    // A shifted short-address value has bit 0 clear, so INITIALISE carries 0 here.
                    // RANDOMISE then gives fresh random addresses, and each random-address byte is
                    // queried at this short address. The code reads any result other than Success,
                    // such as a collision or no reply, as a duplicate; M is asked only after H
                    // succeeded, and L only after M.
                    DaliUtils.SetOpcode(new Dali_INITIALISE(), (byte)((byte)shortAddress & 1)).Write(Dali);
                    new Dali_RANDOMISE().Write(Dali);
                    result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_H(), (byte)shortAddress).Read(Dali, 0);
                    if (result == DaliResults.Fail)
                    {
                        DaliInterfaceError("StartCommissioning");
                        return false;
                    }
                    duplicateFound = result != DaliResults.Success;
                    if (!duplicateFound)
                    {
                        result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_M(), (byte)shortAddress).Read(Dali, 0);
                        if (result == DaliResults.Fail)
                        {
                            DaliInterfaceError("StartCommissioning");
                            return false;
                        }
                        duplicateFound = result != DaliResults.Success;
                    }
                    if (!duplicateFound)
                    {
                        result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_L(), (byte)shortAddress).Read(Dali, 0);
                        if (result == DaliResults.Fail)
                        {
                            DaliInterfaceError("StartCommissioning");
                            return false;
                        }
                        duplicateFound = result != DaliResults.Success;
                    }
                    if (duplicateFound)
                    {
                        Logger.Instance.Log(Severity.Informational, "StartCommissioning", "Duplicate at short address:" + ((byte)shortAddress >> 1));
                        dupShortAdresses.Add(shortAddress);
                    }
                    // Ends the search state opened for this address before the next address is
                    // tested.
                    new Dali_TERMINATE().Write(Dali);
                }

                if (dupShortAdresses.Count > 0)
                {

                    // The operator decides whether the duplicates are cleared; declining leaves
                    // them in foundAddresses and therefore in the returned list.
                    if (UserInput.YesNoBox("User Choice", "Remove " + dupShortAdresses.Count + " duplicate(s)?"))
                    {
                        foreach (var dupShortAddr in dupShortAdresses)
                        {
                            ClearAddress(dupShortAddr);
                            foundAddresses.Remove(dupShortAddr);
                        }
                        // An empty list after removal turns the result to false, though a
                        // successful retry below can turn it back to true.
                        if (foundAddresses.Count == 0)
                        {
                            success = false;  // found only one device so it must have been a duplicate
                        }
                        // Retry to commission from beginning if user likes
                        if (UserInput.YesNoBox("User Choice", "Retry commissioning of removed duplicate(s)?"))
                        {
                            var extraShortAdddresses = new DaliAddress[0];
                            // The retry passes clearDevices false, so only gear without a short
                            // address take part, including the ones just cleared, and the free
                            // list comes from the addresses that do not reply. extraSafe is passed
                            // on, so further duplicates can lead to further nested retries, each
                            // with its own prompts.
                            if (StartCommissioning(false, manual, extraSafe, ref extraShortAdddresses))
                            {
                                foundAddresses.AddRange(extraShortAdddresses);
                                success = true;
                            }
                        }
                    }
                }
            }
            // On every path that reaches here, shortAddressList holds the addresses written and
            // verified in this run. The early returns leave it empty, as set at the start of the
            // method.
            shortAddressList = foundAddresses.ToArray();
            // The count logged is the final list, after duplicate removal and any retry results.
            Logger.Instance.Log(Severity.Notice, "StartCommissioning", shortAddressList.Length + " control gears received short address.");
            return success;
        }

        /// <summary>
        /// Endless toggle for the gear at _address, with one-second steps. It has no exit of its
        /// own; StartCommissioning stops it with Thread.Abort.
        /// </summary>
        public void Blink()
        {
            var active = true;
            while (true)
            {
                // active flips before it is tested, so the first frame sent is RECALL_MIN_LEVEL,
                // then RECALL_MAX_LEVEL, alternating after that.
                active = !active;
                if (active)
                {
                    DaliUtils.SetAddress(new Dali_RECALL_MAX_LEVEL(), _address).Write(Dali);
                }
                else
                {
                    DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), _address).Write(Dali);
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Swaps the short addresses of two gear. The first gear is picked out by its random
        /// address, then the first address is cleared, the second gear is moved onto the first
        /// address through DTR, and the first gear is programmed with the second address through
        /// the search address. Returns false for equal inputs, a missing gear, an unreadable random
        /// address, or a read-back reply that does not match.
        /// </summary>
        public bool SwitchShortAddresses(DaliAddress firstShortAddress, DaliAddress secondShortAddress)
        {
            DaliResults result;
            // The 0xFF values are placeholders: any failed random-address read leads to the return
            // false below before a search address is sent, so only read values are ever used.
            byte randomAddressH = 0xFF;
            byte randomAddressM = 0xFF;
            byte randomAddressL = 0xFF;

            var success = true;  

            // Equal addresses fail before any bus traffic.
            if (firstShortAddress == secondShortAddress)
            {
                Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "Both short addresses are equal");
                success = false;
            }
            if (success)
            {
                // Both gear must answer their presence query; Fail aborts, and no reply makes the
                // method return false without changing any address.
                result = DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)firstShortAddress).Read(Dali, 0);
                if (result == DaliResults.Fail)
                {
                    DaliInterfaceError("SwitchShortAddresses");
                    return false;
                }
                if (result == DaliResults.NoDataAvail)
                {
                    Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "No response a short address " + firstShortAddress);
                    success = false;
                }
            }
            if (success)
            {
                result = DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)secondShortAddress).Read(Dali, 0);
                if (result == DaliResults.Fail)
                {
                    DaliInterfaceError("SwitchShortAddresses");
                    return false;
                }
                if (result == DaliResults.NoDataAvail)
                {
                    Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "No response a short address " + secondShortAddress);
                    success = false;
                }
            }
            if(success)
            {
                // The three random-address bytes of the first gear are read here and later written
                // as the search address. This makes the PROGRAM SHORT ADDRESS below act only on
                // that gear.
                var qra = new Dali_QUERY_RANDOM_ADDRESS_H();
                result = DaliUtils.SetAddress(qra, (byte)firstShortAddress).Read(Dali, 0);
                if (result == DaliResults.Fail)
                {
                    DaliInterfaceError("SwitchShortAddresses");
                    return false;
                }
                if (result == DaliResults.Success)
                {
                    randomAddressH = qra.Value;
                }
                else
                {
                    Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "No valid response at Dali_QUERY_RANDOM_ADDRESS_H on address " + firstShortAddress);
                    success = false;
                }
            }
            if (success)
            {
                var qra = new Dali_QUERY_RANDOM_ADDRESS_M();
                result = DaliUtils.SetAddress(qra, (byte)firstShortAddress).Read(Dali, 0);
                if (result == DaliResults.Fail)
                {
                    DaliInterfaceError("SwitchShortAddresses");
                    return false;
                }
                if (result == DaliResults.Success)
                {
                    randomAddressM = qra.Value;
                }
                else
                {
                    Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "No valid response at Dali_QUERY_RANDOM_ADDRESS_M on address " + firstShortAddress);
                    success = false;
                }
            }
            if (success)
            {
                var qra = new Dali_QUERY_RANDOM_ADDRESS_L();
                result = DaliUtils.SetAddress(qra, (byte)firstShortAddress).Read(Dali, 0);
                if (result == DaliResults.Fail)
                {
                    DaliInterfaceError("SwitchShortAddresses");
                    return false;
                }                
                if (result == DaliResults.Success)
                {
                    randomAddressL = qra.Value;
                }
                else
                {
                    Logger.Instance.Log(Severity.Informational, "SwitchShortAddresses", "No valid response at Dali_QUERY_RANDOM_ADDRESS_L on address " + firstShortAddress);
                    success = false;
                }
            }
            if (success)
            {
                new Dali_TERMINATE().Write(Dali);
                // INITIALISE carries the first address with bit 0 masked, which is 0 for a shifted
                // short-address value.
                DaliUtils.SetOpcode(new Dali_INITIALISE(), (byte)((byte)firstShortAddress & 1)).Write(Dali);

                // SearchAddress
                DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_H(), randomAddressH).Write(Dali);
                // The three bytes are written in the order H, M, L to form the 24-bit search
                // address.
                DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_M(), randomAddressM).Write(Dali);
                DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_L(), randomAddressL).Write(Dali);
            }

            // Every failure path has returned by this point, so the address changes below run only
            // when both gear answered and all three random bytes were read.
            if (!success)
            {
                return false;
            }

            // The first gear loses its short address through the same two frames ClearAddress
            // sends. This must come before the next step: moving the second gear onto the first
            // address while the first still holds it would put both gear on that address, and the
            // store to it would reach both.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 255).Write(Dali);
            DaliUtils.SetAddress(new Dali_STORE_DTR_AS_SHORT_ADDRESS(), (byte)firstShortAddress).Write(Dali);

            // Copy short address
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)((byte)firstShortAddress | 1)).Write(Dali);
            // DTR holds the first address with bit 0 set: short address 3, held as 0x06, is sent
            // as 0x07. Stored at the second address, it moves the second gear onto the first
            // address.
            DaliUtils.SetAddress(new Dali_STORE_DTR_AS_SHORT_ADDRESS(), (byte)secondShortAddress).Write(Dali);         

            // Selected by the search address set above, the first gear is given the second
            // address. The value sent is the address with bit 0 set, as in
            // StartCommissioning.
            DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), (byte)((byte)secondShortAddress + 1)).Write(Dali);

            // Read-back of the second address, now expected to hold the gear moved there by
            // PROGRAM SHORT ADDRESS.
            var queryShortAddress = new Dali_QUERY_SHORT_ADDRESS();
            result = DaliUtils.SetOpcode(queryShortAddress, (byte)secondShortAddress).Read(Dali, 0);
            if (result == DaliResults.Fail)
            {
                DaliInterfaceError("SwitchShortAddresses");
                return false;
            }            
            // Only a successful reply that masks to a different address counts as failure; no
            // reply leaves success true.
            if (result == DaliResults.Success && ((queryShortAddress.Value & 0x7e) != (byte)secondShortAddress))
            {
                success = false;
            }

            // Ends the search state opened above before returning either result.
            new Dali_TERMINATE().Write(Dali);

            return success;
        }

        /// <summary>
        /// An address counts as free only when its presence query gets NoDataAvail; Fail, a
        /// collision or a reply leave it out. The output array is replaced on every call, empty
        /// when none is free, and the return value tells whether it holds any entries.
        /// </summary>
        public bool GetFreeShortAddresses(ref DaliAddress[] freeShortAddresses)
        {
            var success = false;           
            var shortAddresses = new List<DaliAddress>();
            foreach (DaliAddress addr in Enum.GetValues(typeof(DaliAddress)))
            {
                if (addr.ToString().Contains("SHORT"))
                {
                    // Uses the single-argument Read overload, unlike the other presence queries in
                    // this class.
                    if (DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)addr).Read(Dali) == DaliResults.NoDataAvail)
                    {
                        shortAddresses.Add(addr);
                        success = true;
                    }
                }
            }

            freeShortAddresses = shortAddresses.ToArray();
            return success;
        }

        /// <summary>
        /// Tests every answering SHORT address for more than one gear. A Fail on the broadcast or
        /// on any per-address query returns false with the output left unchanged; otherwise the
        /// output holds the duplicated addresses and the return value tells whether there are any.
        /// </summary>
        public bool GetDuplicateShortAddresses(ref DaliAddress[] duplicatesShortAddresses)
        {
            bool success = false;
            var shortAddresses = new List<DaliAddress>();

            // A broadcast presence check first; no reply skips all per-address tests and yields an
            // empty result.
            var result = DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)DaliAddress.BROADCAST).Read(Dali, 0);
            if (result == DaliResults.Fail)
            {
                DaliInterfaceError("GetDuplicateShortAddresses");
                return false;
            }
            var noReply = result == DaliResults.NoDataAvail;

            if (noReply)
            {
                Logger.Instance.Log(Severity.Notice, "GetDuplicateShortAddresses", "No devices responded");
            }
            else
            {
                foreach (DaliAddress addr in Enum.GetValues(typeof(DaliAddress)))
                {
                    if (addr.ToString().Contains("SHORT"))
                    {

                        // Addresses without a reply are skipped, so only addresses in use are
                        // tested.
                        result = DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)addr).Read(Dali, 0);
                        if (result == DaliResults.Fail)
                        {
                            DaliInterfaceError("GetDuplicateShortAddresses");
                            return false;
                        }
                        // Check that the address is valid short address
                        if (result != DaliResults.NoDataAvail)
                        {
                            // TERMINATE before each INITIALISE closes the search state left open
                            // by the previous address.
                            new Dali_TERMINATE().Write(Dali);
                            bool duplicateFound = false;
                            // INITIALISE carries the address with bit 0 set, so short address 5,
                            // held as 0x0A, gives 0x0B; RANDOMISE then gives the gear taking part
                            // new random addresses before the random-address bytes are queried at
                            // that short address.
                            DaliUtils.SetOpcode(new Dali_INITIALISE(), (byte)((byte)addr | 1)).Write(Dali);
                            new Dali_RANDOMISE().Write(Dali);
                            result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_H(), (byte)addr).Read(Dali, 0);
                            if (result == DaliResults.Fail)
                            {
                                DaliInterfaceError("GetDuplicateShortAddresses");
                                return false;
                            }
                            // Any result other than Success marks the address as duplicated, and
                            // the M and L queries run only while no duplicate has shown.
                            duplicateFound = result != DaliResults.Success;
                            
                            if (!duplicateFound)
                            {
                                result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_M(), (byte)addr).Read(Dali, 0);
                                if (result == DaliResults.Fail)
                                {
                                    DaliInterfaceError("GetDuplicateShortAddresses");
                                    return false;
                                }
                                duplicateFound = result != DaliResults.Success;
                            }
                            if (!duplicateFound)
                            {
                                result = DaliUtils.SetAddress(new Dali_QUERY_RANDOM_ADDRESS_L(), (byte)addr).Read(Dali, 0);
                                if (result == DaliResults.Fail)
                                {
                                    DaliInterfaceError("GetDuplicateShortAddresses");
                                    return false;
                                }
                                duplicateFound = result != DaliResults.Success;
                            }
                            if (duplicateFound)
                            {
                                Logger.Instance.Log(Severity.Informational, "GetDuplicateShortAddresses", "Duplicate at short address:" + ((byte)addr >> 1));
                                shortAddresses.Add(addr);
                                success = true;
                            }
                            new Dali_TERMINATE().Write(Dali);
                        }
                    }
                }
            }

            // Filled in ascending enum order, so the duplicates come back lowest address first.
            duplicatesShortAddresses = shortAddresses.ToArray();
            return success;
        }
        /// <summary>
        /// Note: for 201 both HID and QUDT should been implemented and others listed as not implemented even if they are
        /// </summary>
        public string GetControlGearDetails(DaliAddress address)
        {
            // Builds a text report for one address. The three base queries must all succeed; any
            // failure returns the text gathered so far plus an ABORTED line naming the failing
            // object. The device type then decides which extension sections follow, each listing
            // its feature bits, with reserved or unused bits flagged as ERROR when set.
            IDaliObject obj;
            DaliResults result;

            bool isHid = false;
            bool isLedModule = false;
            bool isColourControl = false;
            bool hasMultipleTypes = false;
            string[] bitTexts = new string[8];
            string returnString = "";
            int daliDevType;
            int hidFeatures = 0;
            int dt6Features = 0;
            int gearFeaturesStatus = 0;

            returnString += "##### Support for DALI Part 102 #####\r\n";
            obj = new Dali_QUERY_DEVICE_TYPE();
            obj.Address = (byte)address;
            result = obj.Read(Dali, 0);
            if (result != DaliResults.Success)
                return returnString + "ABORTED: Reply " + result + " for " + obj;
            daliDevType = obj.Value;
            returnString += "Dali_QUERY_DEVICE_TYPE returns [" + daliDevType + "]\r\n";

            obj = new Dali_QUERY_VERSION_NUMBER();
            obj.Address = (byte)address;
            result = obj.Read(Dali, 0);
            if (result != DaliResults.Success)
                return returnString + "ABORTED: Reply " + result + " for " + obj;
            returnString += "Dali_QUERY_VERSION_NUMBER returns [" + obj.Value + "]\r\n";

            obj = new Dali_QUERY_PHYSICAL_MINIMUM_LEVEL();
            obj.Address = (byte)address;
            result = obj.Read(Dali, 0);
            if (result != DaliResults.Success)
                return returnString + "ABORTED: Reply " + result + " for " + obj;
            returnString += "Dali_QUERY_PHYSICAL_MINIMUM_LEVEL returns [" + obj.Value + "]\r\n";

            // Type 0x02, 0x06 or 0x08 selects one extension, whose feature query must then succeed
            // or the report aborts. 0xFF selects none at first; each extension query is tried and
            // that extension counts as present only if it answers with Success, a failed try being
            // skipped without aborting. Any other type gives no extension section.
            switch (daliDevType)
            {
                case 0x02:
                    isHid = true;
                    break;
                case 0x06:
                    isLedModule = true;
                    break;
                case 0x08:
                    isColourControl = true;
                    break;
                case 0xFF:
                    hasMultipleTypes = true;
                    break;
            }

            if (isHid)
            {
                obj = new Dali_DEVICE_TYPE_2_QUERY_HID_FEATURES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                hidFeatures = obj.Value;
            }
            else if (hasMultipleTypes)
            {
                // Unlike the branch above, a failed query here is not an abort; the HID section is
                // then left out.
                obj = new Dali_DEVICE_TYPE_2_QUERY_HID_FEATURES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result == DaliResults.Success)
                {
                    isHid = true;
                    hidFeatures = obj.Value;
                }
            }

            if (isLedModule)
            {
                obj = new Dali_DEVICE_TYPE_6_QUERY_FEATURES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                dt6Features = obj.Value;
            }
            else if (hasMultipleTypes)
            {
                obj = new Dali_DEVICE_TYPE_6_QUERY_FEATURES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result == DaliResults.Success)
                {
                    isLedModule = true;
                    dt6Features = obj.Value;
                }
            }

            if (isColourControl)
            {
                obj = new Dali_DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                gearFeaturesStatus = obj.Value;
            }
            else if (hasMultipleTypes)
            {
                obj = new Dali_DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result == DaliResults.Success)
                {
                    isColourControl = true;
                    gearFeaturesStatus = obj.Value;
                }
            }
            if (isHid)
            {
                returnString += "\r\n##### Support for DALI Part 203 #####\r\n";
                returnString += "Dali_DEVICE_TYPE_2_QUERY_HID_FEATURES returns [" + hidFeatures + "]\r\n";
                // bitTexts is rebuilt from the feature byte: 0x45 sets bits 0, 2 and 6, giving Yes
                // for those and No for the rest.
                for (int i = 0; i < 8; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((hidFeatures & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                returnString += "->bit 0 'mains voltage too low' can be queried " + bitTexts[0] + "\r\n";
                returnString += "->bit 1 'mains voltage too high' can be queried " + bitTexts[1] + "\r\n";
                returnString += "->bit 2 'converter thermal load/overload time' can be queried " + bitTexts[2] + "\r\n";
                // Bits 3 to 5 are reserved, so a set bit is written as an ERROR line instead of a
                // Yes or No.
                if ((hidFeatures & (1 << 3)) == (1 << 3))
                    returnString += "ERROR:->bit 3 reserved = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 3 reserved '0' = default value\r\n";

                if ((hidFeatures & (1 << 4)) == (1 << 4))
                    returnString += "ERROR:->bit 4 reserved = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 4 reserved '0' = default value\r\n";

                if ((hidFeatures & (1 << 5)) == (1 << 5))
                    returnString += "ERROR:->bit 5 reserved = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 5 reserved '0' = default value\r\n";

                returnString += "->bit 6 'lamp voltage out of specification' can be queried " + bitTexts[6] + "\r\n";
                returnString += "->bit 7 physical selection supported " + bitTexts[7] + "\r\n";
                // Reached only when the HID feature byte was read; a failure here aborts with the
                // HID lines already in the text.
                obj = new Dali_DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                returnString += "Dali_DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER returns [" + obj.Value + "]\r\n";
            }
            if (isLedModule)
            {
                returnString += "\r\n##### Support for DALI Part 207 #####\r\n";
                returnString += "Dali_DEVICE_TYPE_6_QUERY_FEATURES returns [" + dt6Features + "]\r\n";
                for (int i = 0; i < 8; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((dt6Features & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                returnString += "->bit 0 short circuit detection can be queried " + bitTexts[0] + "\r\n";
                returnString += "->bit 1 open circuit detection can be queried " + bitTexts[1] + "\r\n";
                returnString += "->bit 2 detection of load decrease can be queried " + bitTexts[2] + "\r\n";
                returnString += "->bit 3 detection of load increase can be queried " + bitTexts[3] + "\r\n";
                returnString += "->bit 4 current protector is implemented and can be queried " + bitTexts[4] + "\r\n";
                returnString += "->bit 5 thermal shut down can be queried " + bitTexts[5] + "\r\n";
                returnString += "->bit 6 light level reduction due to over temperature can be queried " + bitTexts[6] + "\r\n";
                returnString += "->bit 7 physical selection supported " + bitTexts[7] + "\r\n";

                obj = new Dali_DEVICE_TYPE_6_QUERY_GEAR_TYPE();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;

                returnString += "Dali_DEVICE_TYPE_6_QUERY_GEAR_TYPE returns [" + obj.Value + "]\r\n";
                // The same table array is reused; its contents now come from the gear-type reply,
                // and bits 4 to 7 are checked as unused.
                for (int i = 0; i < 8; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((obj.Value & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                returnString += "->bit 0 LED power supply integrated " + bitTexts[0] + "\r\n";
                returnString += "->bit 1 LED module integrated " + bitTexts[1] + "\r\n";
                returnString += "->bit 2 a.c. supply possible " + bitTexts[2] + "\r\n";
                returnString += "->bit 3 d.c. supply possible " + bitTexts[3] + "\r\n";
                if ((obj.Value & (1 << 4)) == (1 << 4))
                    returnString += "ERROR:->bit 4 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 4 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 5)) == (1 << 5))
                    returnString += "ERROR:->bit 5 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 5 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 6)) == (1 << 6))
                    returnString += "ERROR:->bit 6 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 6 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 7)) == (1 << 7))
                    returnString += "ERROR:->bit 7 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 7 unused '0' = default value\r\n";

                obj = new Dali_DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;

                returnString += "Dali_DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES returns [" + obj.Value + "]\r\n";
                // The operating-mode byte gets the same treatment: bits 0 to 3 as Yes or No, bits
                // 4 to 7 flagged when set.
                for (int i = 0; i < 8; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((obj.Value & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                returnString += "->bit 0 PWM mode is possible " + bitTexts[0] + "\r\n";
                returnString += "->bit 1 AM mode is possible " + bitTexts[1] + "\r\n";
                returnString += "->bit 2 output is current controlled " + bitTexts[2] + "\r\n";
                returnString += "->bit 3 high current pulse mode " + bitTexts[3] + "\r\n";
                if ((obj.Value & (1 << 4)) == (1 << 4))
                    returnString += "ERROR:->bit 4 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 4 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 5)) == (1 << 5))
                    returnString += "ERROR:->bit 5 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 5 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 6)) == (1 << 6))
                    returnString += "ERROR:->bit 6 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 6 unused '0' = default value\r\n";

                if ((obj.Value & (1 << 7)) == (1 << 7))
                    returnString += "ERROR:->bit 7 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 7 unused '0' = default value\r\n";

                obj = new Dali_DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                returnString += "Dali_DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME returns [" + obj.Value + "]\r\n";

                obj = new Dali_DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                returnString += "Dali_DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER returns [" + obj.Value + "]\r\n";
            }
            if (isColourControl)
            {
                returnString += "\r\n##### Support for DALI Part 209 #####\r\n";
                returnString += "Dali_DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS returns [" + gearFeaturesStatus + "]\r\n";
                for (int i = 0; i < 8; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((gearFeaturesStatus & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                // Bits 0 and 1 form one two-bit field, so exactly one of the four lines is
                // written; a value of 0x42 has field 2.
                if ((gearFeaturesStatus & 0x03) == 0)
                    returnString += "->bit 01 00; 16-bit data mode enabled and 16-bit data mode supported\r\n";
                if ((gearFeaturesStatus & 0x03) == 1)
                    returnString += "->bit 01 01; 16-bit data mode enabled and 16/8-bit data mode supported\r\n";
                if ((gearFeaturesStatus & 0x03) == 2)
                    returnString += "->bit 01 10; 8-bit data mode enabled and 8-bit data mode supported\r\n";
                if ((gearFeaturesStatus & 0x03) == 3)
                    returnString += "->bit 01 11; 8-bit data mode enabled and 16/8-bit data mode supported\r\n";

                // bitTexts for this section still come from gearFeaturesStatus, so bit 2 and bit 6
                // read from it here.
                returnString += "->bit 2 Auto calibration supported " + bitTexts[2] + "\r\n";
                if ((gearFeaturesStatus & (1 << 3)) == (1 << 3))
                    returnString += "ERROR:->bit 3 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 3 unused '0' = default value\r\n";
                if ((gearFeaturesStatus & (1 << 4)) == (1 << 4))
                    returnString += "ERROR:->bit 4 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 4 unused '0' = default value\r\n";
                if ((gearFeaturesStatus & (1 << 5)) == (1 << 5))
                    returnString += "ERROR:->bit 5 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 5 unused '0' = default value\r\n";
                returnString += "->bit 6 Identification active " + bitTexts[6] + "\r\n";
                if ((gearFeaturesStatus & (1 << 7)) == (1 << 7))
                    returnString += "ERROR:->bit 7 unused = '1', while default value 0 is specified\r\n";
                else
                    returnString += "->bit 7 unused '0' = default value\r\n";

                obj = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;

                returnString += "Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES returns [" + obj.Value + "]\r\n";
                // Only bits 0 and 1 are refreshed because the upper bits are printed as two
                // three-bit numbers: 0x25 gives one primary from (0x25 >> 2) & 7 and one channel
                // from (0x25 >> 5) & 7.
                for (int i = 0; i < 2; i++)
                {
                    bitTexts[i] = "'0' = No";
                    if ((obj.Value & (1 << i)) == (1 << i))
                        bitTexts[i] = "'1' = Yes";
                }
                returnString += "->bit 0 xy-coordinate capable " + bitTexts[0] + "\r\n";
                returnString += "->bit 1 Colour temperature TC capable " + bitTexts[1] + "\r\n";
                returnString += "->bit 2..4 Number of primaries '" + ((obj.Value >> 2) & 0x07) + "'\r\n";
                returnString += "->bit 5..7 Number of RGBWAF channels '" + ((obj.Value >> 5) & 0x07) + "'\r\n";

                obj = new Dali_DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER();
                obj.Address = (byte)address;
                result = obj.Read(Dali, 0);
                if (result != DaliResults.Success)
                    return returnString + "ABORTED: Reply " + result + " for " + obj;
                returnString += "Dali_DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER returns [" + obj.Value + "]\r\n";
            }

            // Returned in full only when every query of every selected section succeeded.
            return returnString;
        }

        /// <summary>
        /// Splits a 24-bit value into three bytes sent high, middle, low: 0x3A7F10 gives 0x3A, 0x7F
        /// and 0x10. Bits above 23 are dropped by the masks, so 0x1000000 would be sent as zero.
        /// </summary>
        private void SetSearchAddress(uint searchAddress)
        {
            Dali_SEARCH_ADDRESS_H searchAddressH = new Dali_SEARCH_ADDRESS_H();
            searchAddressH.Opcode = (byte)((searchAddress >> 16) & 0xFF);
            searchAddressH.Write(Dali);

            Dali_SEARCH_ADDRESS_M searchAddressM = new Dali_SEARCH_ADDRESS_M();
            searchAddressM.Opcode = (byte)((searchAddress >> 8) & 0xFF);
            searchAddressM.Write(Dali);

            Dali_SEARCH_ADDRESS_L searchAddressL = new Dali_SEARCH_ADDRESS_L();
            searchAddressL.Opcode = (byte)((searchAddress & 0xFF));
            searchAddressL.Write(Dali);
        }

        private void ClearAddress(DaliAddress address)
        {
            // DTR is loaded with 255 and then stored as short address at the given address; with
            // BROADCAST every gear receives the store.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 255).Write(Dali);
            DaliUtils.SetAddress(new Dali_STORE_DTR_AS_SHORT_ADDRESS(), (byte)address).Write(Dali);
        }
	
	    /// <summary>
	    /// Polls the actual level about once a second until checkFunc accepts it or more than
	    /// timeToWaitForLamp milliseconds have passed. result is set to true on a match and never
	    /// set to false, so the caller's starting value stays on a timeout. obj ends up referring
	    /// to the last query object sent, letting the caller read its Value.
	    /// </summary>
	    public bool CheckLampFor(int timeToWaitForLamp, ref bool result, ref IDaliObject obj, Check checkFunc)
        {
            DateTime preHeatStarted = DateTime.Now;
            double timeSpan;
            do
            {
                Thread.Sleep(1000);
                // Elapsed time is taken after the sleep and before the query, so the first poll
                // happens about one second after the call.
                timeSpan = (DateTime.Now - preHeatStarted).TotalMilliseconds;

                // A new query object on each poll; obj is pointed at it before the query so it
                // always refers to the latest one.
                var queryLevel = new Dali_QUERY_ACTUAL_LEVEL();
                obj = queryLevel;

                var queryResult = Query(queryLevel);
                // Query returns negative codes for errors, so only a real answer reaches
                // checkFunc; no reply or a collision just leads to the next poll.
                if (queryResult >= 0 && checkFunc(obj.Value))
                {
                    result = true;
                    break;
                }
            }
            while (timeSpan <= timeToWaitForLamp);

            // The return follows the elapsed time alone: a match found on a poll already past the
            // limit sets result yet returns false. A limit of 0 still gives exactly one poll.
            if (timeSpan > timeToWaitForLamp)
            {
                Logger.Instance.Log(Severity.Informational, "CheckLampFor",
                    "Preheating of the lamp lasts twice more than set preheat time. Loop stopped. Preheat time set to " +
                    timeToWaitForLamp + "ms.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides from a queried level whether polling can stop.
        /// </summary>
        public delegate bool Check(int value); // Pointer to function for CheckLampFor()

        /// <summary>
        /// The four predicates split the reply byte: a level of 0x80 passes CheckMASK and
        /// CheckOffAndMask; 0xFE passes CheckMASK, CheckMaxOn and CheckOffAndMask; 0xFF passes only
        /// CheckMASKSet; 0 passes only CheckMASK.
        /// </summary>
        public static bool CheckMASKSet(int value)
        {
            return value == 0xFF;
        }

        /// <summary>
        /// Waits until the level reads exactly 0xFF.
        /// </summary>
        public bool CheckLampForMASKSet(int timeToWaitForLamp, ref bool result, ref IDaliObject obj)
        {
            return CheckLampFor(timeToWaitForLamp, ref result, ref obj, CheckMASKSet);
        }

        public static bool CheckMASK(int value)
        {
            return value != 0xFF;
        }

        /// <summary>
        /// Waits until the level reads anything but 0xFF, 0 included.
        /// </summary>
        public bool CheckLampForMASK(int timeToWaitForLamp, ref bool result, ref IDaliObject obj)
        {
            return CheckLampFor(timeToWaitForLamp, ref result, ref obj, CheckMASK);
        }

        public static bool CheckMaxOn(int value)
        {
            return value == 0xFE;
        }

        /// <summary>
        /// Waits until the level reads exactly 0xFE.
        /// </summary>
        public bool CheckLampForMaxOn(int timeToWaitForLamp, ref bool result, ref IDaliObject obj)
        {
            return CheckLampFor(timeToWaitForLamp, ref result, ref obj, CheckMaxOn);
        }

        public static bool CheckOffAndMask(int value)
        {
            return (value != 0 && value != 255);
        }

        /// <summary>
        /// Waits until the level is neither 0 nor 255.
        /// </summary>
        public bool CheckLampForOffAndMASK(int timeToWaitForLamp, ref bool result, ref IDaliObject obj)
        {
            return CheckLampFor(timeToWaitForLamp, ref result, ref obj, CheckOffAndMask);
        }

        /// <summary>
        /// Reads the colour-type features and tests bit 0. A failed read is logged but the test
        /// still runs on whatever Value the object holds, so the answer then depends on that value.
        /// </summary>
        public bool HasColourXY()
        {
            //Check if DUT has xy capability
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;
            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "HasColourXY", "ABORTED: Reply " + result + " for " + obj);
            }
            if ((obj.Value & (1 << 0)) > 0)
            {
                Logger.Instance.Log(Severity.Debug, "HasColourXY", "DUT is xy capable.");
                return true;
            }

            Logger.Instance.Log(Severity.Debug, "HasColourXY", "DUT is not xy capable.");
            return false;
        }

        /// <summary>
        /// Same features read as HasColourXY, testing bit 1.
        /// </summary>
        public bool HasColourTc()
        {
            //Check if DUT has Tc capability
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;
            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "HasColourTc", "ABORTED: Reply " + result + " for " + obj);
            }
            if ((obj.Value & (1 << 1)) > 0)
            {
                Logger.Instance.Log(Severity.Debug, "HasColourTc", "DUT is Tc capable.");
                return true;
            }

            Logger.Instance.Log(Severity.Debug, "HasColourTc", "DUT is not Tc capable.");
            return false;
        }

        public bool HasColourPrimaryN()
        {
            //Check if DUT has PrimaryN capability
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;
            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "HasColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            // The mask 7 << 2 is 0x1C, the three-bit primaries count; a value of 0x25 gives 0x04
            // and so true, meaning at least one primary.
            if ((obj.Value & (7 << 2)) > 0)
            {
                Logger.Instance.Log(Severity.Debug, "HasColourPrimaryN", "DUT is PrimaryN capable.");
                return true;
            }

            Logger.Instance.Log(Severity.Debug, "HasColourPrimaryN", "DUT is not PrimaryN capable.");
            return false;
        }

        public bool HasColourRGBWAF()
        {
            //Check if DUT has RGBWAF capability
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;
            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "HasColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }
            // The mask 7 << 5 is 0xE0, the three-bit channel count; a value of 0x25 gives 0x20 and
            // so true.
            if ((obj.Value & (7 << 5)) > 0)
            {
                Logger.Instance.Log(Severity.Debug, "HasColourRGBWAF", "DUT is RGBWAF capable.");
                return true;
            }

            Logger.Instance.Log(Severity.Debug, "HasColourRGBWAF", "DUT is not RGBWAF capable.");
            return false;
        }

        /// <summary>
        /// Each coordinate is split into DTR for the low byte and DTR1 for the high byte before its
        /// set command: x = 0x5A3C sends 0x3C and 0x5A. Bits above 0xFFFF are dropped. ACTIVATE
        /// comes once, after both coordinates are set.
        /// </summary>
        public void SetColourXY(int point_x, int point_y)
        {
            //Set x coordinate
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(point_x & 0xFF)).Write(Dali);
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)((point_x & 0xFF00) >> 8)).Write(Dali);
            new Dali_DEVICE_TYPE_8_SET_TEMPORARY_x_COORDINATE().Write(Dali);

            //Set y coordinate
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(point_y & 0xFF)).Write(Dali);
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)((point_y & 0xFF00) >> 8)).Write(Dali);
            new Dali_DEVICE_TYPE_8_SET_TEMPORARY_y_COORDINATE().Write(Dali);

            new Dali_DEVICE_TYPE_8_ACTIVATE().Write(Dali);
        }

        /// <summary>
        /// Same low-byte and high-byte split as the coordinates, followed by ACTIVATE.
        /// </summary>
        public void SetColourTc(int point_Tc)
        {
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(point_Tc & 0xFF)).Write(Dali);
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)((point_Tc & 0xFF00) >> 8)).Write(Dali);
            new Dali_DEVICE_TYPE_8_SET_TEMPORARY_COLOUR_TEMPERATURE_Tc().Write(Dali);

            new Dali_DEVICE_TYPE_8_ACTIVATE().Write(Dali);
        }

        /// <summary>
        /// Reads the primaries count only to log an out-of-range position; the value is still sent.
        /// DTR and DTR1 hold the 16-bit level and DTR2 the position, and each call ends with its
        /// own ACTIVATE.
        /// </summary>
        public void SetColourPrimaryN(int point_PrimaryN, int position)
        {
            //Get number of primaries
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;
            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "SetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            int nrOfPrimaries = (obj.Value & (7 << 2)) >> 2;

            // Positions are zero-based, so with two primaries, positions 0 and 1 are in range and
            // 2 is logged.
            if (position >= nrOfPrimaries)
                Logger.Instance.Log(Severity.Informational, "SetColourPrimaryN", "Primary N " + position + " cannot be stored because there are only " + nrOfPrimaries + " primaries.");

            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(point_PrimaryN & 0xFF)).Write(Dali);
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)((point_PrimaryN & 0xFF00) >> 8)).Write(Dali);
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_2(), (byte)(position)).Write(Dali);
            new Dali_DEVICE_TYPE_8_SET_TEMPORARY_PRIMARY_N_DIMLEVEL().Write(Dali);

            new Dali_DEVICE_TYPE_8_ACTIVATE().Write(Dali);
        }

        /// <summary>
        /// The array index is the position, so element 0 goes to primary 0; each element triggers
        /// its own features read and ACTIVATE.
        /// </summary>
        public void SetColourPrimaryN(int[] point_PrimaryN)
        {
            for (int i = 0; i < point_PrimaryN.Length; i++)
            {
                SetColourPrimaryN(point_PrimaryN[i], i);
            }
        }

	/// <summary>
	/// Sends one channel per call: the value is cut to a byte and loaded into one register, and the
	/// other two registers are left as they were before the set command goes out. The channel count
	/// is read only to log an out-of-range position.
	/// </summary>
	public void SetColourRGBWAF(int point_RGBWAF, int position)
        {
            //Get number of rgbwaf channels
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;

            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "SetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }

            int nrOfChannels = (obj.Value & (7 << 5)) >> 5;

            if (position >= nrOfChannels)
                Logger.Instance.Log(Severity.Informational, "SetColourRGBWAF", "RGBWAF " + position + " cannot be stored because there are only " + nrOfChannels + " channels.");

            // Positions 0 to 2 use DTR, DTR1 and DTR2 with the RGB command; 3 to 5 use the same
            // three registers with the WAF command. Any other position sends no value.
            switch(position)
            {
                case 0:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL().Write(Dali);
                    break;
                case 1:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL().Write(Dali);
                    break;
                case 2:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_2(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL().Write(Dali);
                    break;
                case 3:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL().Write(Dali);
                    break;
                case 4:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_1(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL().Write(Dali);
                    break;
                case 5:
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER_2(), (byte)point_RGBWAF).Write(Dali);
                    new Dali_DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL().Write(Dali);
                    break;
            }

            // Sent for every position, including those the switch did not handle.
            new Dali_DEVICE_TYPE_8_ACTIVATE().Write(Dali);
        }
        /// <summary>
        /// The array index is the position, so at most six elements lead to a value being sent, and
        /// each element triggers its own ACTIVATE.
        /// </summary>
        public void SetColourRGBWAF(int[] point_RGBWAF)
        {
            for (int i = 0; i < point_RGBWAF.Length; i++)
            {
                SetColourRGBWAF(point_RGBWAF[i], i);
            }
        }

        /// <summary>
        /// The actual level is queried first, then a colour-value query with DTR 240, then one with
        /// DTR 224 for x or 225 for y; the 16-bit result is read back from DTR and DTR1. Failed
        /// steps are logged and the method goes on, so the outputs are built from whatever Value
        /// each object holds.
        /// </summary>
        public void GetColourXY(ref int point_x, ref int point_y)
        {
            // Store active values
            var query_level = new Dali_QUERY_ACTUAL_LEVEL();
            IDaliObject obj = query_level;
            var result = query_level.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            // x coordinate
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 240).Write(Dali);
            // The reply to this first colour-value query is checked only for logging; its Value is
            // not used.
            var query_set_value = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_set_value;
            result = query_set_value.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 224).Write(Dali);
            var query_content_X = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_content_X;
            result = query_content_X.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            var queryDtr = new Dali_QUERY_CONTENT_DTR();
            obj = queryDtr;
            result = queryDtr.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }
            point_x = queryDtr.Value;

            var queryDtr1 = new Dali_QUERY_CONTENT_DTR1();
            obj = queryDtr1;
            result = queryDtr1.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            // DTR1 is the high byte: DTR 0x3C and DTR1 0x5A give 0x5A3C.
            point_x = (queryDtr1.Value << 8) + point_x;

            // y coordinate
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 225).Write(Dali);
            // The y reading repeats the x steps with 225 in DTR, and assembles point_y from DTR
            // and DTR1 the same way.
            var query_content_y = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_content_y;
            result = query_content_y.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            var queryDtrY = new Dali_QUERY_CONTENT_DTR();
            obj = queryDtrY;
            result = queryDtrY.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }

            point_y = queryDtrY.Value;

            var queryDtr1Y = new Dali_QUERY_CONTENT_DTR1();
            obj = queryDtr1Y;
            result = queryDtr1Y.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourXY", "ABORTED: Reply " + result + " for " + obj);
            }
            point_y = (queryDtr1Y.Value << 8) + point_y;
        }

        /// <summary>
        /// Same sequence as GetColourXY with 226 in DTR for the value query; the result is
        /// assembled from DTR as low byte and DTR1 as high byte.
        /// </summary>
        public void GetColourTc(ref int point_Tc)
        {
             //Store active values  
            var query_level = new Dali_QUERY_ACTUAL_LEVEL();
            IDaliObject obj = query_level;
            var result = query_level.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourTc", "ABORTED: Reply " + result + " for " + obj);
            }

            // Tc
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 240).Write(Dali);
            var query_set_value = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_set_value;
            result = query_set_value.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourTc", "ABORTED: Reply " + result + " for " + obj);
            }

            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 226).Write(Dali);
            var query_content_Tc = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_content_Tc;
            result = query_content_Tc.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourTc", "ABORTED: Reply " + result + " for " + obj);
            }

            var queryDtr = new Dali_QUERY_CONTENT_DTR();
            obj = queryDtr;
            result = queryDtr.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourTc", "ABORTED: Reply " + result + " for " + obj);
            }
            point_Tc = queryDtr.Value;

            var queryDtr1 = new Dali_QUERY_CONTENT_DTR1();
            obj = queryDtr1;
            result = queryDtr1.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourTc", "ABORTED: Reply " + result + " for " + obj);
            }

            point_Tc = (queryDtr1.Value << 8) + point_Tc;
        }

	/// <summary>
	/// Same read-back steps as GetColourXY, with the position choosing the DTR value. The primaries
	/// count is read only to log an out-of-range position, which is still queried.
	/// </summary>
	public void GetColourPrimaryN(ref int point_PrimaryN, int position)
        {
            //Get number of primaries
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;

            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            int nrOfPrimaries = (obj.Value & (7 << 2)) >> 2;

            if (position >= nrOfPrimaries)
                Logger.Instance.Log(Severity.Informational, "GetColourPrimaryN", "Primary N " + position + " cannot be retrieved because there are only " + nrOfPrimaries + " primaries.");

            var query_level = new Dali_QUERY_ACTUAL_LEVEL();
            obj = query_level;
            result = query_level.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }

            // point_PrimaryN
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 240).Write(Dali);
            var query_set_value = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_set_value;
            result = query_set_value.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }

            // The DTR value is 227 + position: position 0 gives 227, position 2 gives 229. The
            // byte cast wraps large positions.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(227 + position)).Write(Dali);
            var query_content_PrimaryN = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_content_PrimaryN;
            result = query_content_PrimaryN.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }

            var queryDtr = new Dali_QUERY_CONTENT_DTR();
            obj = queryDtr;
            result = queryDtr.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            point_PrimaryN = queryDtr.Value;

            var queryDtr1 = new Dali_QUERY_CONTENT_DTR1();
            obj = queryDtr1;
            result = queryDtr1.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            point_PrimaryN = (queryDtr1.Value << 8) + point_PrimaryN;
        }

        /// <summary>
        /// The count comes from bits 2 to 4 of the features; the caller's array needs at least that
        /// many elements or indexing throws. Elements past the count are left untouched.
        /// </summary>
        public void GetColourPrimaryN(ref int[] point_PrimaryN)
        {
            //Get number of primaries
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;

            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourPrimaryN", "ABORTED: Reply " + result + " for " + obj);
            }
            int nrOfPrimaries = (obj.Value & (7 << 2)) >> 2;

            // Each element repeats the features read and the actual-level query inside the
            // single-position overload.
            for (int i = 0; i < nrOfPrimaries; i++)
            {
                GetColourPrimaryN(ref point_PrimaryN[i], i);
            }
        }

        /// <summary>
        /// Unlike the 16-bit getters, the answer is the one-byte reply of the colour-value query
        /// itself, not a read-back of DTR and DTR1. The channel count is read only to log an
        /// out-of-range position.
        /// </summary>
        public void GetColourRGBWAF(ref int point_RGBWAF, int position)
        {
            //Get number of rgbwaf channels
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;

            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }
            int nrOfChannels = (obj.Value & (7 << 5)) >> 5;

            if (position >= nrOfChannels)
                Logger.Instance.Log(Severity.Informational, "GetColourRGBWAF", "RGBWAF " + position + " cannot be retrieved because there are only " + nrOfChannels + " channels.");

            var query_level = new Dali_QUERY_ACTUAL_LEVEL();
            obj = query_level;
            result = query_level.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }

            // RGBWAF
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), 240).Write(Dali);
            var query_set_value = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_set_value;
            result = query_set_value.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }

            // The DTR value is 233 + position, so positions 0 to 5 use 233 to 238.
            DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(233 + position)).Write(Dali);
            var query_content_rgbwaf = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE();
            obj = query_content_rgbwaf;
            result = query_content_rgbwaf.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }

            point_RGBWAF = query_content_rgbwaf.Value;
        }
        /// <summary>
        /// The count comes from bits 5 to 7 of the features; the caller's array needs at least that
        /// many elements, and later elements are left untouched.
        /// </summary>
        public void GetColourRGBWAF(ref int[] point_RGBWAF)
        {
            //Get number of channels
            var query = new Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES();
            IDaliObject obj = query;

            var result = query.Read(Dali, 0);
            if (result != DaliResults.Success)
            {
                Logger.Instance.Log(Severity.Error, "GetColourRGBWAF", "ABORTED: Reply " + result + " for " + obj);
            }
            int nrOfChannels = (obj.Value & (7 << 5)) >> 5;

            for (int i = 0; i < nrOfChannels; i++)
            {
                GetColourRGBWAF(ref point_RGBWAF[i], i);
            }
        }

        /// <summary>
        /// Interface error messages is default
        /// </summary>
        private void DaliInterfaceError(string methodName)
        {
            // Only logs; every caller returns false itself right after calling this.
            Logger.Instance.Log(Severity.Error, methodName, "ABORTED: Failed to write to the selected DALI interface.\r\nPlease check DALI adaptor and try again.");
        }        
    }
}
