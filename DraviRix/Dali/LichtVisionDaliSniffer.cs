/*
 * Watches DALI traffic through a monitor on a serial port and turns its text log into per-client
 * queues. SerialDataReceived splits the incoming text into rows and hands each row to every
 * client's raw queue. It then parses forward frames, answers and framing errors into
 * DaliObjectRecords. A query frame waits in PreviousQuery until one of four things closes it: an
 * answer, a framing error, the next forward frame or TimeoutThread. AddObject then files the
 * closed record for each client. Clients register with Attach and poll with GetNextObject and
 * GetNextRawData; Start must run before Stop.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using DraviRix.Generic;
using System.Text.RegularExpressions;

namespace DraviRix.Dali
{
    class LichtVisionDaliSniffer : IDaliSniffer
    {
        const int timeout = 300;            // Timeout from last frame in order to consider one query terminated
        /// <summary>
        /// Longest gap in milliseconds between timeout checks, so a pending query is closed between
        /// about 300 and 350 ms after it was parsed.
        /// </summary>
        const int timeout_thread_period = 50;
        /// <summary>
        /// Holds the unfinished tail of the serial text between events. It starts null, which
        /// string concatenation treats as empty.
        /// </summary>
        string received_data;
        /// <summary>
        /// Command byte of the last ENABLE_DEVICE_TYPE_X frame, used to decode the
        /// application-extended frames after it. A non-extended frame resets it to 0.
        /// </summary>
        byte DeviceType;

        /// <summary>
        /// Guards PreviousQuery and PreviousAddedObject, which both the serial event and
        /// TimeoutThread touch. This lock is taken before clientsLock, never while holding it, so
        /// the two locks cannot block each other in a cycle.
        /// </summary>
        object previousQueryLock = new object();
        DaliObjectRecord PreviousQuery;
        DaliObjectRecord PreviousAddedObject;

        /// <summary>
        /// Maps each handle returned by Attach to its DataLists; read and changed only under
        /// clientsLock.
        /// </summary>
        Hashtable clients = new Hashtable();
        object clientsLock = new object();

        /// <summary>
        /// Set by Start and Stop to wake TimeoutThread before its 50 ms wait ends.
        /// </summary>
        AutoResetEvent QuerySemaphore = new AutoResetEvent(false);
        SerialPort serialPort;
        int LastHandle;
        /// <summary>
        /// Read and written through Interlocked; any value above 0 makes TimeoutThread return.
        /// </summary>
        long StopThread;
        Thread thread;

        /// <summary>
        /// Queues of one client; ShowAllObjects selects unfiltered records instead of filtered
        /// ones.
        /// </summary>
        private class DataLists
        {
            public bool ShowAllObjects;
            public ArrayList DaliObjectList = new ArrayList();
            public ArrayList RawList = new ArrayList();
        };

        public LichtVisionDaliSniffer(string comport)
        {
            serialPort = new SerialPort(comport, 57600, Parity.None, 8, StopBits.One);
            serialPort.RtsEnable = true;
            serialPort.ReadTimeout = 200;
            serialPort.WriteBufferSize = 200;
            serialPort.WriteTimeout = 200;
            // SerialPort raises DataReceived on a worker thread, which is why the handler shares
            // PreviousQuery with TimeoutThread through previousQueryLock.
            serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialDataReceived);
        }

        /// <summary>
        /// Wakes every timeout_thread_period ms or when QuerySemaphore is set, and returns once
        /// StopThread is above 0. Example: a query parsed at 10.000 s with no answer is filed as
        /// NoDataAvail at the first check at or after 10.300 s.
        /// </summary>
        private void TimeoutThread()
        {
            while (true)
            {
                QuerySemaphore.WaitOne(timeout_thread_period);
                QuerySemaphore.Reset();                     

                // Check if the thread is requested to terminate
                if (Interlocked.Read(ref StopThread) > 0)
                    return;

                // Check for Timeout
                lock (previousQueryLock)
                {
                    if (PreviousQuery != null)
                    {
                        DateTime now = DateTime.Now;
                        // Measured from the local time stored when the row was parsed, not from
                        // the time text inside the row.
                        if ((now - PreviousQuery.timestamp).TotalMilliseconds >= timeout)
                        {
                            // Add answer to the client list
                            PreviousQuery.obj.ReadResult = DaliResults.NoDataAvail;
                            AddObject(PreviousQuery);
                            PreviousQuery = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every row reaches every client, empty rows included, before any parsing takes place.
        /// </summary>
        private void AddRawData(string data)
        {
            lock (clientsLock)
            {
                // Add raw frame to the list for every client
                foreach (DictionaryEntry de in clients)
                {
                    DataLists client = (DataLists)de.Value;
                    client.RawList.Add(data);
                }
            }
        }

        /// <summary>
        /// Callers must hold previousQueryLock because PreviousAddedObject is read and written
        /// here. Clients with ShowAllObjects get every record. The others get only filteredRecord:
        /// a send-twice pair or an ENABLE_DEVICE_TYPE_X prefix is held back until its partner frame
        /// arrives.
        /// </summary>
        private void AddObject(DaliObjectRecord record)
        {
            // Filter Objects
            DaliObjectRecord filteredRecord = null;
            // Send-twice, ENABLE_DEVICE_TYPE_X and application-extended frames go through the
            // pairing below. Any other frame is released at once and clears a held record.
            if (record.obj.Command == DaliCommands.ENABLE_DEVICE_TYPE_X || record.obj.ApplicationExtended || record.obj.SendTwice)
            {
                if (PreviousAddedObject == null)
                    PreviousAddedObject = record;
                else if (PreviousAddedObject.obj.SendTwice)
                {
                    // The second copy of the same send-twice command releases the first copy as
                    // the filtered record.
                    if (record.obj.Command == PreviousAddedObject.obj.Command)
                    {
                        filteredRecord = PreviousAddedObject;
                        PreviousAddedObject = null;
                    }
                }
                else if (PreviousAddedObject.obj.Command == DaliCommands.ENABLE_DEVICE_TYPE_X)
                {
                    // After an ENABLE_DEVICE_TYPE_X prefix, a send-twice frame takes its place in
                    // the hold. Any other frame is released on its own, and the prefix itself is
                    // never delivered.
                    if (record.obj.SendTwice)
                        PreviousAddedObject = record;
                    else
                    {
                        filteredRecord = record;
                        PreviousAddedObject = null;
                    }
                }
            }
            else
            {
                filteredRecord = record;
                PreviousAddedObject = null;
            }

            // Add object to the client list
            lock (clientsLock)
            {
                // Add dali object to every client
                foreach (DictionaryEntry de in clients)
                {
                    DataLists client = (DataLists)de.Value;
                    // ShowAllObjects clients receive the record itself, even while it is held back
                    // from filtered clients.
                    if (client.ShowAllObjects)
                        client.DaliObjectList.Add(record);
                    else if (filteredRecord != null)
                        client.DaliObjectList.Add(filteredRecord);
                }
            }
        }

        /// <summary>
        /// Does nothing until a CRLF has arrived. Example: a buffer of "A\r\nB\r\nC" splits into A,
        /// B and C. C stays in received_data, and A and B are processed in order under
        /// previousQueryLock.
        /// </summary>
        private void SerialDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            received_data += serialPort.ReadExisting();

            // Check if a complete row has been received
            if (received_data.IndexOf("\r\n") < 0)
                return;

            // Split data into rows
            List<string> rows = new List<string>(Regex.Split(received_data, "\r\n"));

            // Move incomplete row to buffer
            int last = rows.Count-1;
            received_data = rows[last];
            rows.RemoveAt(last);

            // Analyze every row
            lock (previousQueryLock)
            {
                foreach (string row in rows)
                {
                    // Add raw data to the list for every client
                    AddRawData(row);

                    // Only the two hex groups after "$" are used, giving the address and the
                    // command byte. The time group is matched but ignored.
                    string forwardFramePattern = @"(..:..:..,...)  -->  \$(..) \$(..)  -  (.*)";
                    string backwardFramePattern = @"(..:..:..,...)  <--  \$(..)";
                    string framingErrorPattern = @"(..:..:..,...)  Framing Error";
                    Regex forwardFrameRegex = new Regex(forwardFramePattern);
                    Match m = forwardFrameRegex.Match(row);
                    if (m.Success)
                    {                        
                        DaliObjectRecord rec = new DaliObjectRecord();
                        rec.timestamp = DateTime.Now;
                        byte address = Byte.Parse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber);
                        byte command = Byte.Parse(m.Groups[3].Value, System.Globalization.NumberStyles.HexNumber);
                        // Rows that DaliUtils.Convert does not map to an object reach the raw
                        // queues only.
                        IDaliObject obj = DaliUtils.Convert(address, command);

                        // Process 
                        if (obj != null)
                        {
                            // An extended frame is decoded again with the device type stored from
                            // the preceding ENABLE_DEVICE_TYPE_X.
                            if (obj is Dali_ENABLE_DEVICE_TYPE_X)
                                DeviceType = command;
                            else if (!obj.ApplicationExtended)
                                DeviceType = 0;
                            else
                                obj = DaliUtils.Convert(address, command, DeviceType, true);                                

                            // A new forward frame ends any pending query, which is then filed with
                            // its ReadResult left untouched because no answer arrived.
                            rec.obj = obj;

                            // Add object to client list if another query is already present
                            if (PreviousQuery != null)
                                AddObject(PreviousQuery);

                            // Wait for answer if a query                             
                            if (obj.Query)
                                PreviousQuery = rec;
                            else
                            {
                                // Add to client list if it is not a query
                                AddObject(rec);                            
                                PreviousQuery = null;                                                        
                            }
                        }
                    }
                    else
                    {
                        // 01:11:48,769  <--  $ff 
                        Regex backwardFrameRegex = new Regex(backwardFramePattern);
                        m = backwardFrameRegex.Match(row);
                        if (m.Success)
                        {
                            // The answer is used only while a query is pending; otherwise the row
                            // remains only in the raw queues.
                            byte answer = Byte.Parse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber);
                            if (PreviousQuery != null)
                            {
                                PreviousQuery.obj.ReadResult = DaliResults.Success;
                                PreviousQuery.obj.Value = answer;

                                // Add answer to the client list                                
                                AddObject(PreviousQuery);
                                PreviousQuery = null;
                            }                                
                        }
                        else
                        {
                            // 02:13:43,243  Framing Error
                            Regex framingErrorRegex = new Regex(framingErrorPattern);
                            m = framingErrorRegex.Match(row);
                            if (m.Success)
                            {
                                if (PreviousQuery != null)
                                {
                                    // A framing error during a pending query files that query as
                                    // Collision.
                                    PreviousQuery.obj.ReadResult = DaliResults.Collision;

                                    // Add answer to the client list                                
                                    AddObject(PreviousQuery);
                                    PreviousQuery = null;
                                }
                            }
                        }
                    }                    
                } // END foreach (string row in rows) 
            } // END lock (previousQueryLock)
        }

        /// <summary>
        /// The handle increments from 1 per attach and is never reused. Attach and detach take
        /// clientsLock, so they do not race with delivery on the serial thread.
        /// </summary>
        int IDaliSniffer.Attach(bool showAllObjects)
        {
            lock (clientsLock)
            {
                LastHandle++;
            
                DataLists client = new DataLists();
                client.ShowAllObjects = showAllObjects;
                clients.Add(LastHandle, client);

                return LastHandle;
            }
        }

        void IDaliSniffer.Detach(int handle)
        {
            lock (clientsLock)
            {
                // An unknown handle is ignored. Detaching drops the client's queued data along
                // with it.
                if (clients.ContainsKey(handle))
                    clients.Remove(handle);
            }
        }

        bool IDaliSniffer.Start()
        {            
            bool ret = true;

            try
            {
                // Clears an earlier stop request so a restart after Stop runs a new timeout
                // thread.
                StopThread = 0;
                QuerySemaphore.Reset();
                thread = new Thread(TimeoutThread);
                thread.Start();                
                QuerySemaphore.Set();
                // If Open throws, false is returned, but the timeout thread started above keeps
                // running until Stop.
                serialPort.Open();
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Needs a prior Start, because thread is assigned there. Closing the port first stops new
        /// rows; the thread is then told to stop, woken, and waited for.
        /// </summary>
        bool IDaliSniffer.Stop()
        {            
            serialPort.Close();
            Interlocked.Increment(ref StopThread);
            QuerySemaphore.Set();
            while (thread.IsAlive)
                Thread.Sleep(1);

            return true;
        }

        /// <summary>
        /// The handle must be a current one from Attach, since an unknown handle yields a null
        /// entry and the access throws. QueueSize gets the count left after removal, and obj is
        /// unchanged when the queue was empty.
        /// </summary>
        bool IDaliSniffer.GetNextObject(int handle, ref DaliObjectRecord obj, ref int QueueSize)
        {
            lock (clientsLock)
            {
                bool ret = false;
                ArrayList DaliObjectList = ((DataLists)clients[handle]).DaliObjectList;
                if (DaliObjectList.Count > 0)
                {
                    obj = (DaliObjectRecord)DaliObjectList[0];
                    DaliObjectList.RemoveAt(0);
                    ret = true;
                }
                QueueSize = DaliObjectList.Count;
                return ret;
            }
        }

        /// <summary>
        /// Same contract as GetNextObject, applied to the raw row queue.
        /// </summary>
        bool IDaliSniffer.GetNextRawData(int handle, ref string rawData, ref int QueueSize)
        {
            lock (clientsLock)
            {
                bool ret = false;
                ArrayList RawList = ((DataLists)clients[handle]).RawList;
                if (RawList.Count > 0)
                {
                    rawData = (string)RawList[0];
                    RawList.RemoveAt(0);
                    ret = true;
                }
                QueueSize = RawList.Count;
                return ret;
            }
        }

        /// <summary>
        /// Empties both of the client's queues; an unknown handle is ignored.
        /// </summary>
        void IDaliSniffer.ClearQueues(int handle)
        {
            lock (clientsLock)
            {
                if (clients.ContainsKey(handle))
                {
                    ((DataLists)clients[handle]).RawList.Clear();
                    ((DataLists)clients[handle]).DaliObjectList.Clear();
                }
            }
        }
    }
}
