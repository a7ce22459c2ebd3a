/*
 * Turns each capture stream of a tester (frames, edges, log entries and ADC samples) into a queue
 * of items for its clients. The generic base holds the tester id and the interface and object to
 * read, registers actions that switch the capture on at start and off at stop, and a polling
 * action that splits each read into fixed-size wire records. Each subclass names its enable and
 * read objects and converts one record into the item type. Queues are made once per tester and
 * kind through a static dictionary of each subclass, looked up under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DraviRix.Generic;

namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// A capture queue of one tester: Start connects and switches the capture on, the queue thread
    /// then reads the records the tester has taken (packed TWire records back to back) and hands
    /// each to every attached client; Stop switches it off again.
    /// </summary>
    public abstract class DaliBuster2Queue<T, TWire> : SnifferInterfaceBase<T> where TWire : struct
    {
        /// <summary>
        /// The comm stack is fetched by this id on every call instead of being kept, so every queue
        /// of one tester goes through the same DaliBuster2CommStack.Instance.
        /// </summary>
        readonly int deviceId;
        readonly byte readIid;
        readonly byte readOid;

        /// <summary>
        /// Enable and read addresses are separate because they can sit in different interfaces, as
        /// for the ADC, which is enabled on IID_REMOTE_SERVICE and read on IID_ADC_DAC.
        /// </summary>
        protected DaliBuster2Queue(int deviceId, byte enableIid, byte enableOid, byte readIid, byte readOid)
        {
            this.deviceId = deviceId;
            this.readIid = readIid;
            this.readOid = readOid;
            // The stack is started before the enable byte is written and stopped only after the
            // disable byte, so both writes are issued while it runs.
            AddEvent(new OnStart(() =>
            {
                DaliBuster2CommStack.Instance(deviceId).Start();
                DaliBuster2CommStack.Instance(deviceId).WriteByte(enableIid, DaliBuster2Channel.Local, enableOid, 1);
            }));
            AddEvent(new OnStop(() =>
            {
                DaliBuster2CommStack.Instance(deviceId).WriteByte(enableIid, DaliBuster2Channel.Local, enableOid, 0);
                DaliBuster2CommStack.Instance(deviceId).Stop();
            }));
            // Poll makes one read and one pause per call.
            AddEvent(new OnThread(Poll));
        }

        protected abstract T Convert(TWire record);

        void Poll()
        {
            // Read fills this through ref; when it returns false no item is added, only the pause
            // follows.
            byte[] data = new byte[0];
            if (DaliBuster2CommStack.Instance(deviceId).Read(readIid, DaliBuster2Channel.Local, readOid, ref data))
            {
                // The record size comes from marshaling; with Pack = 1 an ObjEdge_t is 8 + 1 = 9
                // bytes, so 20 bytes give records at 0 and 9, and at 18 the test 18 + 9 > 20 ends
                // the loop, dropping the 2 trailing bytes.
                int size = Marshal.SizeOf(typeof(TWire));
                for (int i = 0; i + size <= data.Length; i += size)
                    AddItem(Convert(Serialization.Deserialize<TWire>(data.Skip(i).Take(size).ToArray())));
            }
            // Waits 10 ms after every read, whether or not data came.
            Thread.Sleep(10);
        }

        /// <summary>
        /// One queue per tester and kind, made on first use.
        /// </summary>
        protected static TQueue Instance<TQueue>(Dictionary<int, TQueue> queues, int deviceId, Func<int, TQueue> create)
        {
            // The lock makes two threads asking for the same tester get one queue rather than two.
            lock (queues)
            {
                TQueue queue;
                // create runs only when the id is missing, so its constructor's events are
                // registered once per tester.
                if (!queues.TryGetValue(deviceId, out queue))
                    queues[deviceId] = queue = create(deviceId);
                return queue;
            }
        }
    }

    /// <summary>
    /// Decoded frames, numbered from 1 in the order they arrive.
    /// </summary>
    public class DaliBuster2FrameScope : DaliBuster2Queue<DaliFrame, ObjDaliFrame_t>
    {
        /// <summary>
        /// Each subclass has its own dictionary, so the frame scope and the bit scope of one tester
        /// are separate objects with separate threads.
        /// </summary>
        static readonly Dictionary<int, DaliBuster2FrameScope> queues = new Dictionary<int, DaliBuster2FrameScope>();
        /// <summary>
        /// Only Convert touches this counter, so numbering goes on across Stop and Start.
        /// </summary>
        long lastId;

        DaliBuster2FrameScope(int deviceId)
            : base(deviceId, ObjectDictionary.IID_FRAMESCOPE, ObjectDictionary.OID_FRAMESCOPE_ENABLE, ObjectDictionary.IID_FRAMESCOPE, ObjectDictionary.OID_FRAMESCOPE_READ_QUEUE)
        {
        }

        public static DaliBuster2FrameScope Instance(int deviceId)
        {
            return Instance(queues, deviceId, id => new DaliBuster2FrameScope(id));
        }

        protected override DaliFrame Convert(ObjDaliFrame_t record)
        {
            // Time is the PC clock when the record is converted; Timestamp is the tester's own.
            return new DaliFrame
            {
                Id = ++lastId, Time = DateTime.Now, Timestamp = record.Timestamp, FrameLength = record.FrameLength,
                ErrorTime = record.ErrorTime, ErrorCode = record.ErrorCode, NumberOfBytes = record.NumberOfBytes,
                NumberOfBitsInLastByte = record.NumberOfBitsInLastByte, Data = record.Data
            };
        }
    }

    public class DaliBuster2BitScope : DaliBuster2Queue<DaliBuster2Edge, ObjEdge_t>
    {
        static readonly Dictionary<int, DaliBuster2BitScope> queues = new Dictionary<int, DaliBuster2BitScope>();

        DaliBuster2BitScope(int deviceId)
            : base(deviceId, ObjectDictionary.IID_BITSCOPE, ObjectDictionary.OID_BITSCOPE_ENABLE, ObjectDictionary.IID_BITSCOPE, ObjectDictionary.OID_BITSCOPE_READ_QUEUE)
        {
        }

        public static DaliBuster2BitScope Instance(int deviceId)
        {
            return Instance(queues, deviceId, id => new DaliBuster2BitScope(id));
        }

        protected override DaliBuster2Edge Convert(ObjEdge_t record)
        {
            // The edge byte is widened to int; DaliBuster2Edge treats 1 as rising and any other
            // value as falling.
            return new DaliBuster2Edge(record.Timestamp, record.Edge);
        }
    }

    public class DaliBuster2EventLog : DaliBuster2Queue<DaliBuster2Log, ObjLogItem_t>
    {
        static readonly Dictionary<int, DaliBuster2EventLog> queues = new Dictionary<int, DaliBuster2EventLog>();

        DaliBuster2EventLog(int deviceId)
            : base(deviceId, ObjectDictionary.IID_LOG, ObjectDictionary.OID_LOG_ENABLE, ObjectDictionary.IID_LOG, ObjectDictionary.OID_LOG_READ_QUEUE)
        {
        }

        public static DaliBuster2EventLog Instance(int deviceId)
        {
            return Instance(queues, deviceId, id => new DaliBuster2EventLog(id));
        }

        protected override DaliBuster2Log Convert(ObjLogItem_t record)
        {
            // The cast keeps any event number, even one LogEvents has no name for.
            return new DaliBuster2Log { Timestamp = record.Timestamp, Event = (LogEvents)record.Event, Data = record.Data };
        }
    }

    /// <summary>
    /// Samples of the ADC channel last selected, taken while the remote ADC is enabled and read by
    /// flushing the tester's bulk buffer.
    /// </summary>
    public class DaliBuster2Adc : DaliBuster2Queue<AdcDataStruct, AdcDataStruct>
    {
        static readonly Dictionary<int, DaliBuster2Adc> queues = new Dictionary<int, DaliBuster2Adc>();

        /// <summary>
        /// Enabled through the remote ADC object but read by flushing the bulk data of IID_ADC_DAC.
        /// </summary>
        DaliBuster2Adc(int deviceId)
            : base(deviceId, ObjectDictionary.IID_REMOTE_SERVICE, ObjectDictionary.OID_REMOTE_ADC_ENABLE, ObjectDictionary.IID_ADC_DAC, ObjectDictionary.OID_REMOTE_FLUSHBULKDATA)
        {
        }

        public static DaliBuster2Adc Instance(int deviceId)
        {
            return Instance(queues, deviceId, id => new DaliBuster2Adc(id));
        }

        protected override AdcDataStruct Convert(AdcDataStruct record)
        {
            // The wire struct is already the item type, so each record is passed on unchanged.
            return record;
        }
    }
}
