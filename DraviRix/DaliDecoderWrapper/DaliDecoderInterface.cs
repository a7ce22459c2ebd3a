/*
 * Binds the native DaliDecoder library through P/Invoke and exposes each export as a public static
 * method that passes its arguments through and returns the native Int32 result. It also defines
 * the callback delegate shapes the library calls, the event and error codes those callbacks carry,
 * and readable text for each error code. DaliDecoderHandler is the caller in this document; it
 * discards every returned status.
 */
using System;
using System.Runtime.InteropServices;

namespace DraviRix.DaliDecoderWrapper
{
    public class DaliDecoderInterface
    {
        // Decoderfunctions
        public enum DaliEvent
        {
            DALI_EVENT_START_OF_FRAME,
            DALI_EVENT_END_OF_FRAME,
            DALI_EVENT_ERROR,
            DALI_EVENT_END_OF_ERROR_FRAME,
            DALI_EVENT_DATA_BYTE,                               // mEventData: [0] Byte Index, [1] Data, [2] Number of Bits if last Bytes
        }
        /// <summary>
        /// Values are implicit and sequential from 0 to 10, and each one is the index of its text
        /// in ErrorString.
        /// </summary>
        public enum DaliError
        {
            DALI_ERROR_NO_ERROR = 0,
            DALI_ERROR_STARTBIT_ERROR,
            DALI_ERROR_SHORT_HIGHTIME_ERROR,
            DALI_ERROR_LONG_HIGHTIME_ERROR,
            DALI_ERROR_HIGHTIME_BETWEEN_RANGES_ERROR,
            DALI_ERROR_SHORT_LOWTIME_ERROR,
            DALI_ERROR_LONG_LOWTIME_ERROR,
            DALI_ERROR_LOWTIME_BETWEEN_RANGES_ERROR,
            DALI_ERROR_SHORT_LOW_LONG_HIGH,
            DALI_ERROR_LONG_LOW_LONG_HIGH,
            DALI_ERROR_LONG_LOW_SHORT_HIGH,
        }
        /// <summary>
        /// Eleven entries, one per DaliError value in the same order. A new error code needs its
        /// text inserted at the matching position, or the handler's lookup by code goes out of
        /// range.
        /// </summary>
        public static readonly string[] ErrorString = new string[]
        {
            "No error",
            "Startbit error",
            "Short high time error",
            "Long high time error",
            "High time between maxTe and min2Te",
            "Short low time error",
            "Long low time error",
            "Low time between maxTe and min2Te",
            "Short low time, long high time",
            "Long low time, long high time",
            "Long low time, short high time"
        };

        /// <summary>
        /// Signatures the native library calls back into. Instances must stay referenced on the
        /// managed side for as long as native code may invoke them.
        /// </summary>
        public delegate void Dali_Error_Func(UInt32 statemachine_number, Int32 Errorcode,UInt32 bitposition);
        public delegate void Dali_Event_Func(UInt32 statemachine_number, Int32 Event, UInt32 byteIndex, UInt32 Data, UInt32 NumberOfBits);
        /// <summary>
        /// With default marshalling the native string arrives as an ANSI string.
        /// </summary>
        public delegate void Dali_Log_Func(string s);

        /// <summary>
        /// Private extern entry points. Most map to names with an _Export suffix in the DLL;
        /// Dali_NumberOfDecoders does not.
        /// </summary>
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_NumberOfDecoders")]
        private static extern Int32 Unsafe_Dali_NumberOfDecoders();
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_Init_Export")]
        private static extern Int32 Unsafe_Dali_Init(
            UInt32 statemachine_number,
            Dali_Event_Func eventFunc,
            Dali_Error_Func errorFunc
            );
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_Clk_Event_Export")]
        private static extern Int32 Unsafe_Dali_Clk_Event(UInt32 statemachine_number);
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_Edge_Event_Export")]
        private static extern Int32 Unsafe_Dali_Edge_Event(UInt32 statemachine_number, UInt32 risingEdge);
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_SetLog_Export")]
        private static extern Int32 Unsafe_Dali_SetLog(Dali_Log_Func logFunc);
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_Set_Params_Export")]
        private static extern Int32 Unsafe_Dali_Set_Params(UInt32 statemachine_instance, UInt32 te, UInt32 min_te, UInt32 max_te, UInt32 min_2te, UInt32 max_2te, UInt32 stopCondition);

        /// <summary>
        /// Parameters are marshalled by reference, so native code writes the current values into
        /// the caller's variables.
        /// </summary>
        [DllImport("DaliDecoder.dll", EntryPoint = "Dali_Get_Params_Export")]
        private static extern Int32 Unsafe_Dali_Get_Params(UInt32 statemachine_instance, ref UInt32 te, ref UInt32 min_te, ref UInt32 max_te, ref UInt32 min_2te, ref UInt32 max_2te, ref UInt32 stopCondition);

        public static int Dali_NumberOfDecoders()
        {
            return Unsafe_Dali_NumberOfDecoders();
        }

        /// <summary>
        /// Registers both callbacks for one decoder number. The handler calls this each time a slot
        /// is started.
        /// </summary>
        public static int Dali_Init(UInt32 statemachine_number, Dali_Event_Func eventFunc, Dali_Error_Func errorFunc)
        {
            return Unsafe_Dali_Init(statemachine_number, eventFunc, errorFunc);
        }

        public static int Dali_Clk_Event(UInt32 statemachine_number)
        {
            return Unsafe_Dali_Clk_Event(statemachine_number);
        }

        public static int Dali_Edge_Event(UInt32 statemachine_number, UInt32 risingEdge)
        {
            return Unsafe_Dali_Edge_Event(statemachine_number, risingEdge);
        }

        public static int Dali_SetLog(Dali_Log_Func logFunc)
        {
            return Unsafe_Dali_SetLog(logFunc);
        }

        public static int Dali_Set_Params(UInt32 statemachine_instance, UInt32 te, UInt32 min_te, UInt32 max_te, UInt32 min_2te, UInt32 max_2te, UInt32 stopCondition)
        {
            return Unsafe_Dali_Set_Params(statemachine_instance, te, min_te, max_te, min_2te, max_2te, stopCondition);
        }
        public static int Dali_Get_Params(UInt32 statemachine_instance, ref UInt32 te, ref UInt32 min_te, ref UInt32 max_te, ref UInt32 min_2te, ref UInt32 max_2te, ref UInt32 stopCondition)
        {
            return Unsafe_Dali_Get_Params(statemachine_instance, ref te, ref min_te, ref max_te, ref min_2te, ref max_2te, ref stopCondition);
        }
    }
}
