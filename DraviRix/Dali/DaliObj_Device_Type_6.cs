/*
 * Declares each device type 6 DALI command as its own class derived from DaliObjectBase. Each
 * class's parameterless constructor only hands fixed values to the base: a DaliCommands member, a
 * DaliCommandType category, a bit pattern and two flags. The pattern holds two eight-bit groups
 * split by a colon; every class but the last puts the address template YAAAAAA1 before the colon
 * and a binary opcode after it. Across these classes the second flag is set exactly on the Query
 * ones. The last class is a Special command with no address letters, whose second byte 00000110 is
 * 6, the device type number.
 */
using System.Windows.Forms;

namespace DraviRix.Dali
{
    /// <summary>
    /// Opcode 11100100 is 228. The same byte is DOWN_SWITCH_OFF_THRESHOLD for device type 7,
    /// x_COORDINATE_STEP_DOWN for type 8 and COPY_TO_POINT_N for type 9, so the byte alone does not
    /// tell these commands apart; the DaliCommands member passed next to it does.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_STORE_DTR_AS_FAST_FADE_TIME : DaliObjectBase
    {
        /// <summary>
        /// This is the only class in this file with the first flag set. The second flag is false
        /// because the device gives no answer.
        /// </summary>
        public Dali_DEVICE_TYPE_6_STORE_DTR_AS_FAST_FADE_TIME() :
            base(DaliCommands.DEVICE_TYPE_6_STORE_DTR_AS_FAST_FADE_TIME,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100100", true, false)
        {
        }
    }
    /// <summary>
    /// Opcode 11101101 is 237. Device type 7 gives its GEAR_TYPE query a different byte, 11110111
    /// (247), so a same-named query cannot be copied between device type files without changing the
    /// pattern.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_GEAR_TYPE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_GEAR_TYPE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_GEAR_TYPE,
                            DaliCommandType.Query,
                "YAAAAAA1:11101101", false, true)
        {
        }
    }
    /// <summary>
    /// Opcode 11101110 is 238, shared with COPY_REPORT_TO_TEMPORARY in the device type 8 file,
    /// which is a Control command with neither flag set.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_DIMMING_CURVE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_DIMMING_CURVE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_DIMMING_CURVE,
                            DaliCommandType.Query,
                "YAAAAAA1:11101110", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES,
                            DaliCommandType.Query,
                "YAAAAAA1:11101111", false, true)
        {
        }
    }
    /// <summary>
    /// Opcode 11110000 is 240. Device type 7 uses this byte for its own QUERY_FEATURES, while
    /// device type 8 uses it for STORE_TY_PRIMARY_N, a Configuration command that sets the first
    /// flag instead of the second.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_FEATURES : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_FEATURES() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_FEATURES,
                            DaliCommandType.Query,
                "YAAAAAA1:11110000", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_FAILURE_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_FAILURE_STATUS() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_FAILURE_STATUS,
                            DaliCommandType.Query,
                "YAAAAAA1:11110001", false, true)
        {
        }
    }
    /// <summary>
    /// From this class through QUERY_THERMAL_OVERLOAD the opcode rises by one per class, from
    /// 11110010 (242) to 11111000 (248), and each of them is a Query with the flags false then
    /// true.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_SHORT_CIRCUIT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_SHORT_CIRCUIT() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_SHORT_CIRCUIT,
                            DaliCommandType.Query,
                "YAAAAAA1:11110010", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_6_QUERY_OPEN_CIRCUIT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_OPEN_CIRCUIT() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_OPEN_CIRCUIT,
                            DaliCommandType.Query,
                "YAAAAAA1:11110011", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_LOAD_DECREASE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_LOAD_DECREASE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_LOAD_DECREASE,
                            DaliCommandType.Query,
                "YAAAAAA1:11110100", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_LOAD_INCREASE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_LOAD_INCREASE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_LOAD_INCREASE,
                            DaliCommandType.Query,
                "YAAAAAA1:11110101", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ACTIVE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ACTIVE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ACTIVE,
                            DaliCommandType.Query,
                "YAAAAAA1:11110110", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_6_QUERY_THERMAL_SHUT_DOWN : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_THERMAL_SHUT_DOWN() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_THERMAL_SHUT_DOWN,
                            DaliCommandType.Query,
                "YAAAAAA1:11110111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_6_QUERY_THERMAL_OVERLOAD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_THERMAL_OVERLOAD() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_THERMAL_OVERLOAD,
                            DaliCommandType.Query,
                "YAAAAAA1:11111000", false, true)
        {
        }
    }
    /// <summary>
    /// Opcode 11111001 (249) and the next class's 11111010 (250) match the REFERENCE_RUNNING and
    /// REFERENCE_MEASUREMENT_FAILED queries of device type 7 byte for byte.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_REFERENCE_RUNNING : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_REFERENCE_RUNNING() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_REFERENCE_RUNNING,
                            DaliCommandType.Query,
                "YAAAAAA1:11111001", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_REFERENCE_MEASUREMENT_FAILED : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_REFERENCE_MEASUREMENT_FAILED() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_REFERENCE_MEASUREMENT_FAILED,
                            DaliCommandType.Query,
                "YAAAAAA1:11111010", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ENABLED : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ENABLED() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ENABLED,
                            DaliCommandType.Query,
                "YAAAAAA1:11111011", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_OPERATING_MODE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_OPERATING_MODE() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_OPERATING_MODE,
                            DaliCommandType.Query,
                "YAAAAAA1:11111100", false, true)
        {
        }
    }

    /// <summary>
    /// Opcodes 11111101 (253) and, in the next class, 11111110 (254) appear in no other device type
    /// file here, unlike most bytes in this file.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_FAST_FADE_TIME : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_FAST_FADE_TIME() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_FAST_FADE_TIME,
                            DaliCommandType.Query,
                "YAAAAAA1:11111101", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME,
                            DaliCommandType.Query,
                "YAAAAAA1:11111110", false, true)
        {
        }
    }
    /// <summary>
    /// 11111111 (255) is the largest value an eight-bit opcode can hold, and device types 7 and 8
    /// give it to their QUERY_EXTENDED_VERSION_NUMBER classes as well.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER() :
            base(DaliCommands.DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER,
                            DaliCommandType.Query,
                "YAAAAAA1:11111111", false, true)
        {
        }
    }
    /// <summary>
    /// Unlike the classes above, this Special command fixes all sixteen bits: 11000001 is 193 and
    /// 00000110 is 6. Only the second byte differs from the enable classes of types 7 and 8, which
    /// end in 00000111 and 00001000. In DALI, opcodes from 224 up are read according to the device
    /// type enabled just before them, which is how one byte above can serve several device types.
    /// </summary>
    public class Dali_DEVICE_TYPE_6_ENABLE_DEVICE_TYPE_6: DaliObjectBase
    {
        public Dali_DEVICE_TYPE_6_ENABLE_DEVICE_TYPE_6() :
            base(DaliCommands.DEVICE_TYPE_6_ENABLE_DEVICE_TYPE_6,
                            DaliCommandType.Special,
                "11000001:00000110", false, false)
        {
        }
    }
}
