/*
 * Declares the device type 8 DALI commands as DaliObjectBase subclasses, each passing a fixed
 * command, category, bit pattern and two flags to the base constructor. It is the only file here
 * with Control commands, which take opcodes 11100000 to 11101110 (224 to 238) with both flags
 * false. Configuration commands follow from 11101111 (239) to 11110110 (246) with the first flag
 * set. Query commands run from 11110111 (247) to 11111111 (255) with the second flag set, and the
 * last class enables device type 8.
 */
using System.Windows.Forms;

namespace DraviRix.Dali
{
    /// <summary>
    /// Byte 11100000 (224) also names REFERENCE_SYSTEM_POWER for device type 7 and
    /// STORE_DTR_AS_LEVEL_POINT_N for device type 9, both Configuration commands with the first
    /// flag set, so the category and flags cannot be inferred from the opcode.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_x_COORDINATE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_x_COORDINATE() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_x_COORDINATE,
                            DaliCommandType.Control,
                "YAAAAAA1:11100000", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_y_COORDINATE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_y_COORDINATE() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_y_COORDINATE,
                            DaliCommandType.Control,
                "YAAAAAA1:11100001", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_ACTIVATE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_ACTIVATE() :
            base(DaliCommands.DEVICE_TYPE_8_ACTIVATE,
                            DaliCommandType.Control,
                "YAAAAAA1:11100010", false, false)
        {
        }
    }
    /// <summary>
    /// The four coordinate step classes take consecutive opcodes: x up 11100011 (227), x down
    /// 11100100 (228), y up 11100101 (229), y down 11100110 (230). Byte 228 is also the store
    /// command at the top of the device type 6 file.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_x_COORDINATE_STEP_UP : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_x_COORDINATE_STEP_UP() :
            base(DaliCommands.DEVICE_TYPE_8_x_COORDINATE_STEP_UP,
                            DaliCommandType.Control,
                "YAAAAAA1:11100011", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_x_COORDINATE_STEP_DOWN : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_x_COORDINATE_STEP_DOWN() :
            base(DaliCommands.DEVICE_TYPE_8_x_COORDINATE_STEP_DOWN,
                            DaliCommandType.Control,
                "YAAAAAA1:11100100", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_y_COORDINATE_STEP_UP : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_y_COORDINATE_STEP_UP() :
            base(DaliCommands.DEVICE_TYPE_8_y_COORDINATE_STEP_UP,
                            DaliCommandType.Control,
                "YAAAAAA1:11100101", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_y_COORDINATE_STEP_DOWN : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_y_COORDINATE_STEP_DOWN() :
            base(DaliCommands.DEVICE_TYPE_8_y_COORDINATE_STEP_DOWN,
                            DaliCommandType.Control,
                "YAAAAAA1:11100110", false, false)
        {
        }
    }
    /// <summary>
    /// SET_TEMPORARY_COLOUR_TEMPERATURE_Tc uses 11100111 (231), and its two step classes follow at
    /// 232 for cooler and 233 for warmer.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_COLOUR_TEMPERATURE_Tc : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_COLOUR_TEMPERATURE_Tc() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_COLOUR_TEMPERATURE_Tc,
                            DaliCommandType.Control,
                "YAAAAAA1:11100111", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_COOLER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_COOLER() :
            base(DaliCommands.DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_COOLER,
                            DaliCommandType.Control,
                "YAAAAAA1:11101000", false, false)
        {
        }
    }
   public class Dali_DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_WARMER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_WARMER() :
            base(DaliCommands.DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_WARMER,
                            DaliCommandType.Control,
                "YAAAAAA1:11101001", false, false)
        {
        }
    }
    /// <summary>
    /// The four SET_TEMPORARY dim level and control classes run from 11101010 (234) to 11101101
    /// (237). Byte 237 is the one device type 6 uses for QUERY_GEAR_TYPE, a Query that sets the
    /// second flag.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_PRIMARY_N_DIMLEVEL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_PRIMARY_N_DIMLEVEL() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_PRIMARY_N_DIMLEVEL,
                            DaliCommandType.Control,
                "YAAAAAA1:11101010", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL,
                            DaliCommandType.Control,
                "YAAAAAA1:11101011", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL,
                            DaliCommandType.Control,
                "YAAAAAA1:11101100", false, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGBWAF_CONTROL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_SET_TEMPORARY_RGBWAF_CONTROL() :
            base(DaliCommands.DEVICE_TYPE_8_SET_TEMPORARY_RGBWAF_CONTROL,
                            DaliCommandType.Control,
                "YAAAAAA1:11101101", false, false)
        {
        }
    }
    /// <summary>
    /// 11101110 (238) is the last Control opcode in this file; the byte is shared with
    /// QUERY_DIMMING_CURVE for device type 6.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_COPY_REPORT_TO_TEMPORARY : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_COPY_REPORT_TO_TEMPORARY() :
            base(DaliCommands.DEVICE_TYPE_8_COPY_REPORT_TO_TEMPORARY,
                            DaliCommandType.Control,
                "YAAAAAA1:11101110", false, false)
        {
        }
    }

    /// <summary>
    /// 11101111 (239) starts the Configuration run, where the first flag is set on every class
    /// through START_AUTO_CALIBRATION. Device type 6 uses the same byte for
    /// QUERY_POSSIBLE_OPERATING_MODES.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_STEP_INCREMENT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_STEP_INCREMENT() :
            base(DaliCommands.DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_STEP_INCREMENT,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11101111", true, false)
        {
        }
    }
    /// <summary>
    /// 11110000 (240) is QUERY_FEATURES in both the device type 6 and 7 files, which set the second
    /// flag where this class sets the first.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_STORE_TY_PRIMARY_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_STORE_TY_PRIMARY_N() :
            base(DaliCommands.DEVICE_TYPE_8_STORE_TY_PRIMARY_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110000", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_STORE_xy_COORDINATE_PRIMARY_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_STORE_xy_COORDINATE_PRIMARY_N() :
            base(DaliCommands.DEVICE_TYPE_8_STORE_xy_COORDINATE_PRIMARY_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110001", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_LIMIT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_LIMIT() :
            base(DaliCommands.DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_LIMIT,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110010", true, false)
        {
        }
    }
    /// <summary>
    /// STORE_GEAR_FEATURES_STATUS takes 11110011 (243), and QUERY_GEAR_FEATURES_STATUS below takes
    /// 11110111 (247), four higher.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_STORE_GEAR_FEATURES_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_STORE_GEAR_FEATURES_STATUS() :
            base(DaliCommands.DEVICE_TYPE_8_STORE_GEAR_FEATURES_STATUS,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110011", true, false)
        {
        }
    }

    /// <summary>
    /// ASSIGN_COLOUR_TO_LINKED_CHANNEL takes 11110101 (245) and START_AUTO_CALIBRATION takes
    /// 11110110 (246), the highest byte in this file that sets the first flag.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_ASSIGN_COLOUR_TO_LINKED_CHANNEL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_ASSIGN_COLOUR_TO_LINKED_CHANNEL() :
            base(DaliCommands.DEVICE_TYPE_8_ASSIGN_COLOUR_TO_LINKED_CHANNEL,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110101", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_START_AUTO_CALIBRATION : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_START_AUTO_CALIBRATION() :
            base(DaliCommands.DEVICE_TYPE_8_START_AUTO_CALIBRATION,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11110110", true, false)
        {
        }
    }

    /// <summary>
    /// 11110111 (247) opens the Query run; the same byte is QUERY_GEAR_TYPE for device type 7, with
    /// identical flags.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS,
                            DaliCommandType.Query,
                "YAAAAAA1:11110111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_8_QUERY_COLOUR_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_COLOUR_STATUS() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_COLOUR_STATUS,
                            DaliCommandType.Query,
                "YAAAAAA1:11111000 ", false, true)
        {
        }
    }
    /// <summary>
    /// QUERY_COLOUR_TYPE_FEATURES and QUERY_COLOUR_VALUE take 11111001 (249) and 11111010 (250).
    /// These are the bytes device types 6 and 7 give to their REFERENCE_RUNNING and
    /// REFERENCE_MEASUREMENT_FAILED queries.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES,
                            DaliCommandType.Query,
                "YAAAAAA1:11111001", false, true)
        {
        }
    }
    public class Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_COLOUR_VALUE() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_COLOUR_VALUE,
                            DaliCommandType.Query,
                "YAAAAAA1:11111010", false, true)
        {
        }
    }
    /// <summary>
    /// QUERY_RGBWAF_CONTROL uses 11111011 (251), fourteen above the 237 of
    /// SET_TEMPORARY_RGBWAF_CONTROL. It is also the byte of QUERY_CURRENT_PROTECTOR_ENABLED for
    /// device type 6.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_QUERY_RGBWAF_CONTROL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_RGBWAF_CONTROL() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_RGBWAF_CONTROL,
                            DaliCommandType.Query,
                "YAAAAAA1:11111011", false, true)
        {
        }
    }
    /// <summary>
    /// 11111100 (252) is also QUERY_OPERATING_MODE for device type 6.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_QUERY_ASSIGNED_COLOUR : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_ASSIGNED_COLOUR() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_ASSIGNED_COLOUR,
                            DaliCommandType.Query,
                "YAAAAAA1:11111100", false, true)
        {
        }
    }
    /// <summary>
    /// 11111111 (255), the largest eight-bit value, ends the Query run here as in the device type 6
    /// and 7 files.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER() :
            base(DaliCommands.DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER,
                            DaliCommandType.Query,
                "YAAAAAA1:11111111", false, true)
        {
        }
    }
    /// <summary>
    /// The enable pattern keeps 11000001 (193) as its first byte, like the type 6 and 7 enable
    /// classes, and changes only the second byte to 00001000, which is 8.
    /// </summary>
    public class Dali_DEVICE_TYPE_8_ENABLE_DEVICE_TYPE_8 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_8_ENABLE_DEVICE_TYPE_8() :
            base(DaliCommands.DEVICE_TYPE_8_ENABLE_DEVICE_TYPE_8,
                            DaliCommandType.Special,
                "11000001:00001000", false, false)
        {
        }
    }
}
