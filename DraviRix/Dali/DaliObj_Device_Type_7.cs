/*
 * Declares the device type 7 DALI commands as DaliObjectBase subclasses that pass a fixed command,
 * category, bit pattern and two flags to the base constructor. The six Configuration classes sit
 * on opcodes 11100000 to 11100101 (224 to 229) with the first flag set. The Query classes run from
 * 11110000 (240) up to 11111111 (255) with the second flag set, and the final Special class
 * enables device type 7.
 */
using System.Windows.Forms;

namespace DraviRix.Dali
{
    /// <summary>
    /// Opcode 224 is also SET_TEMPORARY_x_COORDINATE in the device type 8 file, a Control command
    /// with both flags false, so the flags here follow the command rather than the byte.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_REFERENCE_SYSTEM_POWER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_REFERENCE_SYSTEM_POWER() :
            base(DaliCommands.DEVICE_TYPE_7_REFERENCE_SYSTEM_POWER,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100000", true, false)
        {
        }
    }

    /// <summary>
    /// Each of the five STORE_DTR_AS classes below has a matching QUERY class whose opcode is 17
    /// higher. This one, 11100001 (225), pairs with QUERY_UP_SWITCH_ON_THRESHOLD at 11110010 (242),
    /// and ERROR_HOLD_OFF_TIME goes from 229 to 246.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_ON_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_ON_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_ON_THRESHOLD,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100001", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_OFF_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_OFF_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_OFF_THRESHOLD,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100010", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_ON_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_ON_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_ON_THRESHOLD,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100011", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_OFF_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_OFF_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_OFF_THRESHOLD,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100100", true, false)
        {
        }
    }
    /// <summary>
    /// 11100101 (229) is the highest Configuration opcode in this file; the next opcode used here
    /// is 11110000 (240).
    /// </summary>
    public class Dali_DEVICE_TYPE_7_STORE_DTR_AS_ERROR_HOLD_OFF_TIME : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_STORE_DTR_AS_ERROR_HOLD_OFF_TIME() :
            base(DaliCommands.DEVICE_TYPE_7_STORE_DTR_AS_ERROR_HOLD_OFF_TIME,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100101", true, false)
        {
        }
    }
    /// <summary>
    /// Opcode 240 carries QUERY_FEATURES for device type 6 as well, with the same flags. These two
    /// classes differ only in their DaliCommands member and in the enable command that has to come
    /// first.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_QUERY_FEATURES : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_FEATURES() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_FEATURES,
                            DaliCommandType.Query,
                "YAAAAAA1:11110000", false, true)
        {
        }
    }
    /// <summary>
    /// 11110001 (241) doubles as QUERY_FAILURE_STATUS for device type 6 and
    /// STORE_xy_COORDINATE_PRIMARY_N for device type 8.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_QUERY_SWITCH_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_SWITCH_STATUS() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_SWITCH_STATUS,
                            DaliCommandType.Query,
                "YAAAAAA1:11110001", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_UP_SWITCH_ON_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_UP_SWITCH_ON_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_UP_SWITCH_ON_THRESHOLD,
                            DaliCommandType.Query,
                "YAAAAAA1:11110010", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_UP_SWITCH_OFF_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_UP_SWITCH_OFF_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_UP_SWITCH_OFF_THRESHOLD,
                            DaliCommandType.Query,
                "YAAAAAA1:11110011", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_DOWN_SWITCH_ON_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_DOWN_SWITCH_ON_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_DOWN_SWITCH_ON_THRESHOLD,
                            DaliCommandType.Query,
                "YAAAAAA1:11110100", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_DOWN_SWITCH_OFF_THRESHOLD : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_DOWN_SWITCH_OFF_THRESHOLD() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_DOWN_SWITCH_OFF_THRESHOLD,
                            DaliCommandType.Query,
                "YAAAAAA1:11110101", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_ERROR_HOLD_OFF_TIME : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_ERROR_HOLD_OFF_TIME() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_ERROR_HOLD_OFF_TIME,
                            DaliCommandType.Query,
                "YAAAAAA1:11110110", false, true)
        {
        }
    }
    /// <summary>
    /// 11110111 (247) is the byte device type 8 uses for QUERY_GEAR_FEATURES_STATUS, also a Query
    /// with the same flags.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_QUERY_GEAR_TYPE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_GEAR_TYPE() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_GEAR_TYPE,
                            DaliCommandType.Query,
                "YAAAAAA1:11110111", false, true)
        {
        }
    }
    /// <summary>
    /// 11111001 (249), 11111010 (250) in the next class and 11111111 (255) two classes down repeat
    /// the bytes of the same-named device type 6 queries.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_QUERY_REFERENCE_RUNNING : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_REFERENCE_RUNNING() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_REFERENCE_RUNNING,
                            DaliCommandType.Query,
                "YAAAAAA1:11111001", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_7_QUERY_REFERENCE_MEASUREMENT_FAILED : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_REFERENCE_MEASUREMENT_FAILED() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_REFERENCE_MEASUREMENT_FAILED,
                            DaliCommandType.Query,
                "YAAAAAA1:11111010", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_7_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_QUERY_EXTENDED_VERSION_NUMBER() :
            base(DaliCommands.DEVICE_TYPE_7_QUERY_EXTENDED_VERSION_NUMBER,
                            DaliCommandType.Query,
                "YAAAAAA1:11111111", false, true)
        {
        }
    }
    /// <summary>
    /// Special command with a fully fixed pattern: 11000001 (193) followed by 00000111, which is 7
    /// and matches the device type in the class name. Both flags are false, as with the other
    /// enable classes.
    /// </summary>
    public class Dali_DEVICE_TYPE_7_ENABLE_DEVICE_TYPE_7 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_7_ENABLE_DEVICE_TYPE_7() :
            base(DaliCommands.DEVICE_TYPE_7_ENABLE_DEVICE_TYPE_7,
                            DaliCommandType.Special,
                "11000001:00000111", false, false)
        {
        }
    }
}
