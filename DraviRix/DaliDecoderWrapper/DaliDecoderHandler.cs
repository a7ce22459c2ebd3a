/*
 * Turns timestamped signal edges into decoded frames by driving native decoder state machines, one
 * per slot reported by the library. A caller reserves a slot with StartNewDecoder, feeds it edges
 * through Edge, and later frees it with StopDecoder. Between edges that are far apart, Edge sends
 * synthetic clock ticks so the native side sees time pass. The native code reports back through
 * Dali_Event_Func and Dali_Error_Func. These assemble a Frame per slot and raise the caller's
 * handlers, stamping each step with that slot's current_timestamp.
 */
using DraviRix.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraviRix.DaliDecoderWrapper
{
    public class DaliDecoderHandler
    {
        public delegate void DataHandler(Frame frame);
        public delegate void ErrorHandler(string error, ulong timestamp);

        /// <summary>
        /// Holds everything for one slot: the caller's handlers, the tick length, the running flag,
        /// the frame being built, and the two clocks that Edge advances.
        /// </summary>
        private class InternalDecoder
        {
            public event DataHandler OnData;
            public event ErrorHandler OnError;

            public void FireEvent(Frame frame)
            {
                if (OnData != null)
                    OnData(frame);
            }

            public void FireEvent(string error, ulong timestamp)
            {
                if (OnError != null)
                    OnError(error, timestamp);
            }

            /// <summary>
            /// Length of one clock tick in the same units as the edge timestamps. It divides the
            /// gap between edges in Edge and the timing constants in StartNewDecoder, so it must
            /// not be zero.
            /// </summary>
            public uint TimerTickInterval = 10;
            /// <summary>
            /// Callbacks for a slot whose flag is false are dropped, and StartNewDecoder only takes
            /// slots where it is false.
            /// </summary>
            public bool running = false;
            public State state = State.IDLE;
            /// <summary>
            /// The same Frame object is reused and handed to OnData each time. It is cleared at the
            /// next start of frame, so a handler that keeps a frame must copy its contents.
            /// </summary>
            public Frame currentFrame = new Frame();
            /// <summary>
            /// Zero means no edge has been seen yet, so Edge adds no ticks before the first edge.
            /// </summary>
            public ulong last_edge_timestamp = 0;
            /// <summary>
            /// Timestamp given to any event or error raised now. Edge sets it to the edge time and
            /// moves it forward one tick per synthetic clock event.
            /// </summary>
            public ulong current_timestamp = 0;
        }
        private enum State
        {
            IDLE,
            FRAME,
            ERROR_FRAME,
        }
        public class DataByte
        {
            public DataByte(byte data, uint numberOfBits, ulong StartTimeStamp) { this.data = data; this.numberOfBits = numberOfBits; this.StartTimeStamp = StartTimeStamp; }
            public byte data { get; set; }
            public uint numberOfBits { get; set; }
            public ulong StartTimeStamp { get; set; }
        }
        public class Frame
        {
            public List<DataByte> data = new List<DataByte>();
            public ulong StartTimeStamp;
            public ulong EndTimeStamp;

            public void Clear() { data.Clear(); StartTimeStamp = 0; EndTimeStamp = 0; }
            /// <summary>
            /// Example: a frame from 100 to 200 holding byte 255 gives "Start: 100, 0xFF(255),
            /// Stop: 200".
            /// </summary>
            public override string ToString()
            {
                string ret = "";
                foreach (var item in data)
                    ret += string.Format("0x{0:X2}({0}), ", item.data);
                return string.Format("Start: {0}, {1}Stop: {2}", StartTimeStamp, ret, EndTimeStamp);
            }
        }

        /// <summary>
        /// Created lazily by Instance.
        /// </summary>
        private static DaliDecoderHandler instance;
        /// <summary>
        /// Held in fields so the delegates handed to native code stay reachable while native code
        /// may still call them; an unreferenced temporary delegate could be garbage collected.
        /// </summary>
        private DaliDecoderInterface.Dali_Event_Func Dali_Event_Function;
        private DaliDecoderInterface.Dali_Error_Func Dali_Error_Function;
        private DaliDecoderInterface.Dali_Log_Func Dali_Log_Function;

        private InternalDecoder[] decoders;

        /// <summary>
        /// Creates one InternalDecoder per native decoder, so slot index equals the native decoder
        /// number.
        /// </summary>
        private DaliDecoderHandler()
        {
            var slots = new List<InternalDecoder>();
            for (int i = 0; i < NumberOfDecoders; ++i)
                slots.Add(new InternalDecoder());
            decoders = slots.ToArray();

            Dali_Event_Function = Dali_Event_Func;
            Dali_Error_Function = Dali_Error_Func;
            Dali_Log_Function = Dali_Log_Func;

            DaliDecoderInterface.Dali_SetLog(Dali_Log_Function);
        }

        public static DaliDecoderHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new DaliDecoderHandler();
                return instance;
            }
        }

        /// <summary>
        /// Queries the native library on every access.
        /// </summary>
        public int NumberOfDecoders => DaliDecoderInterface.Dali_NumberOfDecoders();

        /// <summary>
        /// Errorcode indexes ErrorString directly, so it must lie between 0 and 10. DecoderId is
        /// used unchecked as an index into decoders.
        /// </summary>
        private void Dali_Error_Func(uint DecoderId, int Errorcode, uint bitposition)
        {
            if (!decoders[DecoderId].running) return; // ignore all events for stopped statemachines

            if (Errorcode != (int)DaliDecoderInterface.DaliError.DALI_ERROR_NO_ERROR)
                decoders[DecoderId].FireEvent(DaliDecoderInterface.ErrorString[Errorcode], decoders[DecoderId].current_timestamp);
        }

        /// <summary>
        /// Mirrors the native state machine in the slot's state field. At start of frame the reused
        /// frame is reset; each data byte is appended; either kind of frame end closes the frame
        /// and raises OnData. DALI_EVENT_ERROR only switches to ERROR_FRAME, which changes how Edge
        /// sends ticks.
        /// </summary>
        private void Dali_Event_Func(uint DecoderId, int Event, uint byteIndex, uint Data, uint NumberOfBits)
        {
            if (!decoders[DecoderId].running) return; // ignore all events for stopped statemachines

            switch ((DaliDecoderInterface.DaliEvent)Event)
            {
                case DaliDecoderInterface.DaliEvent.DALI_EVENT_START_OF_FRAME:
                    decoders[DecoderId].state = State.FRAME;
                    decoders[DecoderId].currentFrame.Clear();
                    decoders[DecoderId].currentFrame.StartTimeStamp = decoders[DecoderId].current_timestamp;
                    break;
                case DaliDecoderInterface.DaliEvent.DALI_EVENT_DATA_BYTE:
                    decoders[DecoderId].currentFrame.data.Add(new DataByte((byte)Data, NumberOfBits, decoders[DecoderId].current_timestamp));
                    break;
                case DaliDecoderInterface.DaliEvent.DALI_EVENT_END_OF_FRAME:
                case DaliDecoderInterface.DaliEvent.DALI_EVENT_END_OF_ERROR_FRAME:
                    decoders[DecoderId].state = State.IDLE;
                    decoders[DecoderId].currentFrame.EndTimeStamp = decoders[DecoderId].current_timestamp;
                    decoders[DecoderId].FireEvent(decoders[DecoderId].currentFrame);
                    break;
                case DaliDecoderInterface.DaliEvent.DALI_EVENT_ERROR:
                    decoders[DecoderId].state = State.ERROR_FRAME;
                    break;
            }
            // The source passed is the handler's ToString, which here is the type name.
            Logger.Instance.Log(Severity.DEBUG, ToString(), string.Format("**** State: {0}    Event: {1} , Index {2} , Data {3}, NumberOfBits: {4}", decoders[DecoderId].state.ToString(), ((DaliDecoderInterface.DaliEvent)Event).ToString(), byteIndex, Data, NumberOfBits));
        }

        /// <summary>
        /// Native log text is received and dropped.
        /// </summary>
        private void Dali_Log_Func(string s)
        {

        }

        /// <summary>
        /// DecoderId is both input and output. A requested id that is out of range or already
        /// running is replaced by the lowest free slot. If none is free, the result is
        /// uint.MaxValue and the method returns false.
        /// </summary>
        public bool StartNewDecoder(ref uint DecoderId, uint TimerTickInterval, DataHandler dataHandler, ErrorHandler errorHandler)
        {
            if (DecoderId < decoders.Count() == false || decoders[DecoderId].running == true) // use requeste decewoder id or first unused decoder
            {
                DecoderId = uint.MaxValue;
                for (uint i = 0; i < decoders.Count(); ++i)
                    if (decoders[i].running == false)
                    {
                        DecoderId = i;
                        break;
                    }
            }

            if (DecoderId != uint.MaxValue) // found free decoder?
            {
                DaliDecoderInterface.Dali_Init(DecoderId, Dali_Event_Function, Dali_Error_Function);
                decoders[DecoderId].OnData += dataHandler;
                // Handlers are added with +=. This does not pile up across reuse, because
                // StopDecoder swaps in a fresh InternalDecoder with no subscribers.
                decoders[DecoderId].OnError += errorHandler;
                decoders[DecoderId].TimerTickInterval = TimerTickInterval;
                decoders[DecoderId].running = true;

                // Timing limits are given in ticks with integer division. With an interval of 10
                // they become 42, 29, 56, 58, 100 and 240; with 300, te becomes 1 and min_te
                // becomes 0.
                SetDaliDecoderParams(DecoderId, 420 / TimerTickInterval, 290 / TimerTickInterval, 560 / TimerTickInterval, 580 / TimerTickInterval, 1000 / TimerTickInterval, 2400 / TimerTickInterval);
                return true;
            }
            else
            {
                DecoderId = uint.MaxValue;
                return false;
            }
        }

        /// <summary>
        /// Replacing the slot drops its handlers, partial frame and clocks, and clears running so
        /// that later native callbacks for it are ignored. It returns true even for an out-of-range
        /// id.
        /// </summary>
        public bool StopDecoder(uint DecoderId)
        {
            if (DecoderId < decoders.Count())
            {
                decoders[DecoderId] = new InternalDecoder(); // create new empty decoder
            }
            return true;
        }

        // rising true: rising edge; rising false: falling edge
        public void Edge(uint DecoderId, bool rising, ulong timestamp)
        {
            if (DecoderId < decoders.Count())
            {
                // Ticks fill the gap only while a frame is open. In ERROR_FRAME they are added
                // only before a falling edge.
                if (decoders[DecoderId].state != State.IDLE && decoders[DecoderId].last_edge_timestamp != 0)
                    if (decoders[DecoderId].state == State.FRAME || (decoders[DecoderId].state == State.ERROR_FRAME && rising == false))
                    {
                        // we need some clk_events in between both edges if they are too far away from each other
                        ulong difference = (timestamp - decoders[DecoderId].last_edge_timestamp - 1) / decoders[DecoderId].TimerTickInterval;
                        // The minus one keeps a tick from landing on the edge itself. With last
                        // 100, interval 10 and new edge 135, (34)/10 gives 3 ticks at 110, 120 and
                        // 130. An edge at 130 gives 29/10, so 2 ticks.
                        for (ulong clks = 0; clks < difference; ++clks)
                        {
                            decoders[DecoderId].current_timestamp += decoders[DecoderId].TimerTickInterval;
                            // Rechecked on every tick because a callback raised by a tick can
                            // change state, for example to IDLE at end of frame, and the remaining
                            // ticks are then skipped.
                            if (decoders[DecoderId].state == State.FRAME || (decoders[DecoderId].state == State.ERROR_FRAME && rising == false))
                                DaliDecoderInterface.Dali_Clk_Event(DecoderId);
                            else
                                break;
                        }
                    }
                // Both clocks are set to the real edge time before the edge is sent, so events it
                // triggers carry that timestamp.
                decoders[DecoderId].last_edge_timestamp = timestamp;
                decoders[DecoderId].current_timestamp = timestamp;
                var risingEdge = (uint)(rising ? 1 : 0);
                DaliDecoderInterface.Dali_Edge_Event(DecoderId, risingEdge);
            }
        }

        public void GetDaliDecoderParams(uint DecoderId, out uint te, out uint min_te, out uint max_te, out uint min_2te, out uint max_2te, out uint stopCondition)
        {
            // All outputs start at zero, so an out-of-range id yields zeros.
            te = min_te = max_te = min_2te = max_2te = stopCondition = 0;
            if (DecoderId < decoders.Count())
            {
                DaliDecoderInterface.Dali_Get_Params(DecoderId, ref te, ref min_te, ref max_te, ref min_2te, ref max_2te, ref stopCondition);
            }
        }

        public void SetDaliDecoderParams(uint DecoderId, uint te, uint min_te, uint max_te, uint min_2te, uint max_2te, uint stopCondition)
        {
            if (DecoderId < decoders.Count())
            {
                DaliDecoderInterface.Dali_Set_Params(DecoderId, te, min_te, max_te, min_2te, max_2te, stopCondition);
            }
        }
    }
}
