/*
 * Defines one parameterless DaliObjectBase subclass per DALI command, each passing five fixed
 * constructor arguments: a command identifier from DaliCommands or DaliCommands103, a
 * DaliCommandType category, a frame pattern string and two boolean flags. Each pattern is
 * colon-separated groups of eight characters, where 0 and 1 are fixed bits and letters such as Y,
 * A and X mark positions the pattern leaves open. Device-type classes use two groups and the
 * Dali103 classes use three. No class adds state or behaviour, so an instance does only what
 * DaliObjectBase does with these arguments. The second flag is true on exactly the Query,
 * DeviceQuery and InstanceQuery entries, the first only on Configuration, DeviceControl,
 * DeviceConfiguration and InstanceConfiguration entries, and no class sets both.
 */
namespace DraviRix.Dali
{
    /// <summary>
    /// This is the only device type 9 entry in the Configuration category and the only one passing
    /// true as its first flag. The sequencer control commands below pass false. Changing this
    /// category or this flag would break the pairing between the first flag and the configuration
    /// categories that holds across the file.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_RESET_SEQUENCER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_RESET_SEQUENCER() : base(DaliCommands.DEVICE_TYPE_9_RESET_SEQUENCER, DaliCommandType.Configuration, "YAAAAAA1:11100111", true, false)
        {
        }
    }

    /// <summary>
    /// Starts a run of six Control commands that share the YAAAAAA1 first group. Their last group
    /// counts up by one in binary, from 11101000 here to 11101101 at STOP_AT_NEXT_POINT. Both flags
    /// are false because these are neither configuration nor query entries.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_GO_TO_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_GO_TO_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_GO_TO_POINT_N, DaliCommandType.Control, "YAAAAAA1:11101000", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_GO_TO_NEXT_POINT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_GO_TO_NEXT_POINT() : base(DaliCommands.DEVICE_TYPE_9_GO_TO_NEXT_POINT, DaliCommandType.Control, "YAAAAAA1:11101001", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_GO_TO_PREVIOUS_POINT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_GO_TO_PREVIOUS_POINT() : base(DaliCommands.DEVICE_TYPE_9_GO_TO_PREVIOUS_POINT, DaliCommandType.Control, "YAAAAAA1:11101010", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_START_AT_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_START_AT_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_START_AT_POINT_N, DaliCommandType.Control, "YAAAAAA1:11101011", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_STOP_AT_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STOP_AT_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_STOP_AT_POINT_N, DaliCommandType.Control, "YAAAAAA1:11101100", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_STOP_AT_NEXT_POINT : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STOP_AT_NEXT_POINT() : base(DaliCommands.DEVICE_TYPE_9_STOP_AT_NEXT_POINT, DaliCommandType.Control, "YAAAAAA1:11101101", false, false)
        {
        }
    }

    /// <summary>
    /// Starts the device type 9 queries. Each uses the Query category and passes false then true.
    /// Their last groups rise by one from 11110000 to 11111011, and QUERY_EXTENDED_VERSION_NUMBER
    /// then takes 11111111.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_QUERY_FEATURES : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_FEATURES() : base(DaliCommands.DEVICE_TYPE_9_QUERY_FEATURES, DaliCommandType.Query, "YAAAAAA1:11110000", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_SEQUENCER_STATUS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_SEQUENCER_STATUS() : base(DaliCommands.DEVICE_TYPE_9_QUERY_SEQUENCER_STATUS, DaliCommandType.Query, "YAAAAAA1:11110001", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_HIGHEST_POSSIBLE_POINT_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_HIGHEST_POSSIBLE_POINT_NUMBER() : base(DaliCommands.DEVICE_TYPE_9_QUERY_HIGHEST_POSSIBLE_POINT_NUMBER, DaliCommandType.Query, "YAAAAAA1:11110010", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_SUPPORTED_CHANNELS : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_SUPPORTED_CHANNELS() : base(DaliCommands.DEVICE_TYPE_9_QUERY_SUPPORTED_CHANNELS, DaliCommandType.Query, "YAAAAAA1:11110011", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_ACTUAL_POINT_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_ACTUAL_POINT_NUMBER() : base(DaliCommands.DEVICE_TYPE_9_QUERY_ACTUAL_POINT_NUMBER, DaliCommandType.Query, "YAAAAAA1:11110100", false, true)
        {
        }
    }

    /// <summary>
    /// This query and the HOLD_TIME and SEQUENCER_FADE_TIME queries after it are per point N by
    /// name. Yet the pattern holds only the address letters and a fixed last group, so nothing in
    /// it varies with N.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_QUERY_LEVEL_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_LEVEL_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_QUERY_LEVEL_POINT_N, DaliCommandType.Query, "YAAAAAA1:11110101", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_HOLD_TIME_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_HOLD_TIME_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_QUERY_HOLD_TIME_POINT_N, DaliCommandType.Query, "YAAAAAA1:11110110", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_SEQUENCER_FADE_TIME_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_SEQUENCER_FADE_TIME_POINT_N() : base(DaliCommands.DEVICE_TYPE_9_QUERY_SEQUENCER_FADE_TIME_POINT_N, DaliCommandType.Query, "YAAAAAA1:11110111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_MIN_SEQUENCER_FADE_TIME : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_MIN_SEQUENCER_FADE_TIME() : base(DaliCommands.DEVICE_TYPE_9_QUERY_MIN_SEQUENCER_FADE_TIME, DaliCommandType.Query, "YAAAAAA1:11111000", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_FAULTY_CHANNEL : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_FAULTY_CHANNEL() : base(DaliCommands.DEVICE_TYPE_9_QUERY_FAULTY_CHANNEL, DaliCommandType.Query, "YAAAAAA1:11111001", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_CONTROL_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_CONTROL_N() : base(DaliCommands.DEVICE_TYPE_9_QUERY_CONTROL_N, DaliCommandType.Query, "YAAAAAA1:11111010", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_9_QUERY_CHANNEL_SELECTION : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_CHANNEL_SELECTION() : base(DaliCommands.DEVICE_TYPE_9_QUERY_CHANNEL_SELECTION, DaliCommandType.Query, "YAAAAAA1:11111011", false, true)
        {
        }
    }

    /// <summary>
    /// Its pattern YAAAAAA1:11111111 is identical to the extended-version patterns for device types
    /// 49, 50, 51 and 52 below. The pattern string alone therefore cannot tell these five classes
    /// apart: a lookup by pattern would find five matches, and only the DaliCommands identifier
    /// separates them.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_9_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        {
        }
    }

    /// <summary>
    /// Uses the Special category and a pattern with no letters at all. The first group, 11000001,
    /// is shared by every enable class here. The second group, 00001001, is 9 in binary, matching
    /// the number in the class name. The entries for 49 to 52 follow the same rule: 49 is 00110001,
    /// 50 is 00110010, 51 is 00110011 and 52 is 00110100.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_ENABLE_DEVICE_TYPE_9 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_ENABLE_DEVICE_TYPE_9() : base(DaliCommands.DEVICE_TYPE_9_ENABLE_DEVICE_TYPE_9, DaliCommandType.Special, "11000001:00001001", false, false)
        {
        }
    }

    /// <summary>
    /// This is the only device type 49 entry whose last group is not 11111111. Its 11111110 is one
    /// below the shared extended-version value.
    /// </summary>
    public class Dali_DEVICE_TYPE_49_QUERY_ACTIVE_POWER_SUPPLY : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_49_QUERY_ACTIVE_POWER_SUPPLY() : base(DaliCommands.DEVICE_TYPE_49_QUERY_ACTIVE_POWER_SUPPLY, DaliCommandType.Query, "YAAAAAA1:11111110", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_49_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_49_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_49_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        {
        }
    }

    /// <summary>
    /// Follows the enable rule given for device type 9: a fixed first group 11000001, the type
    /// number in binary as the second group, the Special category and both flags false.
    /// </summary>
    public class Dali_DEVICE_TYPE_49_ENABLE_DEVICE_TYPE_49 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_49_ENABLE_DEVICE_TYPE_49() : base(DaliCommands.DEVICE_TYPE_49_ENABLE_DEVICE_TYPE_49, DaliCommandType.Special, "11000001:00110001", false, false)
        {
        }
    }

    /// <summary>
    /// Device types 50, 51 and 52 each get only this pair of classes. One is an extended-version
    /// query sharing the 11111111 pattern, and the other is an enable command whose second group is
    /// the type number in binary.
    /// </summary>
    public class Dali_DEVICE_TYPE_50_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_50_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_50_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_50_ENABLE_DEVICE_TYPE_50 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_50_ENABLE_DEVICE_TYPE_50() : base(DaliCommands.DEVICE_TYPE_50_ENABLE_DEVICE_TYPE_50, DaliCommandType.Special, "11000001:00110010", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_51_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_51_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_51_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_51_ENABLE_DEVICE_TYPE_51 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_51_ENABLE_DEVICE_TYPE_51() : base(DaliCommands.DEVICE_TYPE_51_ENABLE_DEVICE_TYPE_51, DaliCommandType.Special, "11000001:00110011", false, false)
        {
        }
    }

    public class Dali_DEVICE_TYPE_52_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_52_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_52_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        {
        }
    }

    public class Dali_DEVICE_TYPE_52_ENABLE_DEVICE_TYPE_52 : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_52_ENABLE_DEVICE_TYPE_52() : base(DaliCommands.DEVICE_TYPE_52_ENABLE_DEVICE_TYPE_52, DaliCommandType.Special, "11000001:00110100", false, false)
        {
        }
    }

    /// <summary>
    /// First of the Dali103 classes, which take identifiers from DaliCommands103 instead of
    /// DaliCommands and use three groups. In this event message the only fixed position is the last
    /// one of the first group. It is 0, as in the other event message, whereas every non-event
    /// class in the file has a 1 there.
    /// </summary>
    public class Dali103_INPUT_NOTIFICATION : DaliObjectBase
    {
        public Dali103_INPUT_NOTIFICATION() : base(DaliCommands103.INPUT_NOTIFICATION, DaliCommandType.EventMessage, "XXXXXXX0:XXXXXXXX:XXXXXXXX", false, false)
        {
        }
    }

    /// <summary>
    /// Unlike the input notification, this pattern fixes the first group to 11111110 and the top
    /// three positions of the second group to 111. It places six A positions at the end of the
    /// third group rather than the first. Both EventMessage classes pass false for both flags.
    /// </summary>
    public class Dali103_POWER_NOTIFICATION : DaliObjectBase
    {
        public Dali103_POWER_NOTIFICATION() : base(DaliCommands103.POWER_NOTIFICATION, DaliCommandType.EventMessage, "11111110:111XXXXX:XXAAAAAA", false, false)
        {
        }
    }

    /// <summary>
    /// The Dali103 device commands share the fixed middle group 11111110 and differ only in the
    /// third group. The two DeviceControl entries here and the DeviceConfiguration entries that
    /// follow all pass true, then false.
    /// </summary>
    public class Dali103_IDENTIFY_DEVICE : DaliObjectBase
    {
        public Dali103_IDENTIFY_DEVICE() : base(DaliCommands103.IDENTIFY_DEVICE, DaliCommandType.DeviceControl, "YAAAAAA1:11111110:00000000", true, false)
        {
        }
    }

    public class Dali103_RESET_POWER_CYCLE_SEEN : DaliObjectBase
    {
        public Dali103_RESET_POWER_CYCLE_SEEN() : base(DaliCommands103.RESET_POWER_CYCLE_SEEN, DaliCommandType.DeviceControl, "YAAAAAA1:11111110:00000001", true, false)
        {
        }
    }

    /// <summary>
    /// The DeviceConfiguration third groups run from 00010000 here to 00100001 at
    /// SAVE_PERSISTENT_VARIABLES, each higher than the one before, with no value repeated. The
    /// first two groups are the same for all of them, so a new entry in this range is told apart
    /// only by an unused third group.
    /// </summary>
    public class Dali103_RESET : DaliObjectBase
    {
        public Dali103_RESET() : base(DaliCommands103.RESET, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010000", true, false)
        {
        }
    }

    public class Dali103_RESET_MEMORY_BANK : DaliObjectBase
    {
        public Dali103_RESET_MEMORY_BANK() : base(DaliCommands103.RESET_MEMORY_BANK, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010001", true, false)
        {
        }
    }

    public class Dali103_SET_SHORT_ADDRESS : DaliObjectBase
    {
        public Dali103_SET_SHORT_ADDRESS() : base(DaliCommands103.SET_SHORT_ADDRESS, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010100", true, false)
        {
        }
    }

    public class Dali103_ENABLE_WRITE_MEMORY : DaliObjectBase
    {
        public Dali103_ENABLE_WRITE_MEMORY() : base(DaliCommands103.ENABLE_WRITE_MEMORY, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010101", true, false)
        {
        }
    }

    public class Dali103_ENABLE_APPLICATION_CONTROLLER : DaliObjectBase
    {
        public Dali103_ENABLE_APPLICATION_CONTROLLER() : base(DaliCommands103.ENABLE_APPLICATION_CONTROLLER, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010110", true, false)
        {
        }
    }

    public class Dali103_DISABLE_APPLICATION_CONTROLLER : DaliObjectBase
    {
        public Dali103_DISABLE_APPLICATION_CONTROLLER() : base(DaliCommands103.DISABLE_APPLICATION_CONTROLLER, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00010111", true, false)
        {
        }
    }

    public class Dali103_SET_OPERATING_MODE : DaliObjectBase
    {
        public Dali103_SET_OPERATING_MODE() : base(DaliCommands103.SET_OPERATING_MODE, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011000", true, false)
        {
        }
    }

    /// <summary>
    /// The add and remove classes split the 32 groups into two ranges by name, 0 to 15 and 16 to
    /// 31, and each range gets its own third group. The device-group queries further down split the
    /// same groups into four ranges of eight.
    /// </summary>
    public class Dali103_ADD_TO_DEVICE_GROUPS_0_15 : DaliObjectBase
    {
        public Dali103_ADD_TO_DEVICE_GROUPS_0_15() : base(DaliCommands103.ADD_TO_DEVICE_GROUPS_0_15, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011001", true, false)
        {
        }
    }

    public class Dali103_ADD_TO_DEVICE_GROUPS_16_31 : DaliObjectBase
    {
        public Dali103_ADD_TO_DEVICE_GROUPS_16_31() : base(DaliCommands103.ADD_TO_DEVICE_GROUPS_16_31, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011010", true, false)
        {
        }
    }

    public class Dali103_REMOVE_FROM_DEVICE_GROUPS_0_15 : DaliObjectBase
    {
        public Dali103_REMOVE_FROM_DEVICE_GROUPS_0_15() : base(DaliCommands103.REMOVE_FROM_DEVICE_GROUPS_0_15, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011011", true, false)
        {
        }
    }

    public class Dali103_REMOVE_FROM_DEVICE_GROUPS_16_31 : DaliObjectBase
    {
        public Dali103_REMOVE_FROM_DEVICE_GROUPS_16_31() : base(DaliCommands103.REMOVE_FROM_DEVICE_GROUPS_16_31, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011100", true, false)
        {
        }
    }

    public class Dali103_START_QUIESCENT_MODE : DaliObjectBase
    {
        public Dali103_START_QUIESCENT_MODE() : base(DaliCommands103.START_QUIESCENT_MODE, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011101", true, false)
        {
        }
    }

    public class Dali103_STOP_QUIESCENT_MODE : DaliObjectBase
    {
        public Dali103_STOP_QUIESCENT_MODE() : base(DaliCommands103.STOP_QUIESCENT_MODE, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011110", true, false)
        {
        }
    }

    public class Dali103_ENABLE_POWER_CYCLE_NOTIFICATION : DaliObjectBase
    {
        public Dali103_ENABLE_POWER_CYCLE_NOTIFICATION() : base(DaliCommands103.ENABLE_POWER_CYCLE_NOTIFICATION, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00011111", true, false)
        {
        }
    }

    public class Dali103_DISABLE_POWER_CYCLE_NOTIFICATION : DaliObjectBase
    {
        public Dali103_DISABLE_POWER_CYCLE_NOTIFICATION() : base(DaliCommands103.DISABLE_POWER_CYCLE_NOTIFICATION, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00100000", true, false)
        {
        }
    }

    public class Dali103_SAVE_PERSISTENT_VARIABLES : DaliObjectBase
    {
        public Dali103_SAVE_PERSISTENT_VARIABLES() : base(DaliCommands103.SAVE_PERSISTENT_VARIABLES, DaliCommandType.DeviceConfiguration, "YAAAAAA1:11111110:00100001", true, false)
        {
        }
    }

    /// <summary>
    /// The DeviceQuery entries keep the 11111110 middle group and pass false, then true. Their
    /// third groups run from 00110000 up to 01001000, above every DeviceConfiguration value, so the
    /// third group alone separates configuration entries from queries.
    /// </summary>
    public class Dali103_QUERY_DEVICE_STATUS : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_STATUS() : base(DaliCommands103.QUERY_DEVICE_STATUS, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110000", false, true)
        {
        }
    }

    public class Dali103_QUERY_APPLICATION_CONTROLLER_ERROR : DaliObjectBase
    {
        public Dali103_QUERY_APPLICATION_CONTROLLER_ERROR() : base(DaliCommands103.QUERY_APPLICATION_CONTROLLER_ERROR, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110001", false, true)
        {
        }
    }

    public class Dali103_QUERY_INPUT_DEVICE_ERROR : DaliObjectBase
    {
        public Dali103_QUERY_INPUT_DEVICE_ERROR() : base(DaliCommands103.QUERY_INPUT_DEVICE_ERROR, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110010", false, true)
        {
        }
    }

    public class Dali103_QUERY_MISSING_SHORT_ADDRESS : DaliObjectBase
    {
        public Dali103_QUERY_MISSING_SHORT_ADDRESS() : base(DaliCommands103.QUERY_MISSING_SHORT_ADDRESS, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110011", false, true)
        {
        }
    }

    public class Dali103_QUERY_VERSION_NUMBER : DaliObjectBase
    {
        public Dali103_QUERY_VERSION_NUMBER() : base(DaliCommands103.QUERY_VERSION_NUMBER, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110100", false, true)
        {
        }
    }

    public class Dali103_QUERY_NUMBER_OF_INSTANCES : DaliObjectBase
    {
        public Dali103_QUERY_NUMBER_OF_INSTANCES() : base(DaliCommands103.QUERY_NUMBER_OF_INSTANCES, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110101", false, true)
        {
        }
    }

    /// <summary>
    /// The three DTR content queries take consecutive third groups, 00110110, 00110111 and
    /// 00111000, in the order DTR0, DTR1, DTR2.
    /// </summary>
    public class Dali103_QUERY_CONTENT_DTR0 : DaliObjectBase
    {
        public Dali103_QUERY_CONTENT_DTR0() : base(DaliCommands103.QUERY_CONTENT_DTR0, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110110", false, true)
        {
        }
    }

    public class Dali103_QUERY_CONTENT_DTR1 : DaliObjectBase
    {
        public Dali103_QUERY_CONTENT_DTR1() : base(DaliCommands103.QUERY_CONTENT_DTR1, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00110111", false, true)
        {
        }
    }

    public class Dali103_QUERY_CONTENT_DTR2 : DaliObjectBase
    {
        public Dali103_QUERY_CONTENT_DTR2() : base(DaliCommands103.QUERY_CONTENT_DTR2, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111000", false, true)
        {
        }
    }

    /// <summary>
    /// The H, M and L random-address queries likewise take three consecutive third groups, 00111001
    /// to 00111011.
    /// </summary>
    public class Dali103_QUERY_RANDOM_ADDRESS_H : DaliObjectBase
    {
        public Dali103_QUERY_RANDOM_ADDRESS_H() : base(DaliCommands103.QUERY_RANDOM_ADDRESS_H, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111001", false, true)
        {
        }
    }

    public class Dali103_QUERY_RANDOM_ADDRESS_M : DaliObjectBase
    {
        public Dali103_QUERY_RANDOM_ADDRESS_M() : base(DaliCommands103.QUERY_RANDOM_ADDRESS_M, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111010", false, true)
        {
        }
    }

    public class Dali103_QUERY_RANDOM_ADDRESS_L : DaliObjectBase
    {
        public Dali103_QUERY_RANDOM_ADDRESS_L() : base(DaliCommands103.QUERY_RANDOM_ADDRESS_L, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111011", false, true)
        {
        }
    }

    public class Dali103_READ_MEMORY_LOCATION : DaliObjectBase
    {
        public Dali103_READ_MEMORY_LOCATION() : base(DaliCommands103.READ_MEMORY_LOCATION, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111100", false, true)
        {
        }
    }

    public class Dali103_QUERY_APPLICATION_CONTROLLER_ENABLED : DaliObjectBase
    {
        public Dali103_QUERY_APPLICATION_CONTROLLER_ENABLED() : base(DaliCommands103.QUERY_APPLICATION_CONTROLLER_ENABLED, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111101", false, true)
        {
        }
    }

    public class Dali103_QUERY_OPERATING_MODE : DaliObjectBase
    {
        public Dali103_QUERY_OPERATING_MODE() : base(DaliCommands103.QUERY_OPERATING_MODE, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111110", false, true)
        {
        }
    }

    public class Dali103_QUERY_MANUFACTURER_SPECIFIC_MODE : DaliObjectBase
    {
        public Dali103_QUERY_MANUFACTURER_SPECIFIC_MODE() : base(DaliCommands103.QUERY_MANUFACTURER_SPECIFIC_MODE, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:00111111", false, true)
        {
        }
    }

    public class Dali103_QUERY_QUIESCENT_MODE : DaliObjectBase
    {
        public Dali103_QUERY_QUIESCENT_MODE() : base(DaliCommands103.QUERY_QUIESCENT_MODE, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000000", false, true)
        {
        }
    }

    public class Dali103_QUERY_DEVICE_GROUPS_0_7 : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_GROUPS_0_7() : base(DaliCommands103.QUERY_DEVICE_GROUPS_0_7, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000001", false, true)
        {
        }
    }

    public class Dali103_QUERY_DEVICE_GROUPS_8_15 : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_GROUPS_8_15() : base(DaliCommands103.QUERY_DEVICE_GROUPS_8_15, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000010", false, true)
        {
        }
    }

    public class Dali103_QUERY_DEVICE_GROUPS_16_23 : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_GROUPS_16_23() : base(DaliCommands103.QUERY_DEVICE_GROUPS_16_23, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000011", false, true)
        {
        }
    }

    public class Dali103_QUERY_DEVICE_GROUPS_24_31 : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_GROUPS_24_31() : base(DaliCommands103.QUERY_DEVICE_GROUPS_24_31, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000100", false, true)
        {
        }
    }

    public class Dali103_QUERY_POWER_CYCLE_NOTIFICATION : DaliObjectBase
    {
        public Dali103_QUERY_POWER_CYCLE_NOTIFICATION() : base(DaliCommands103.QUERY_POWER_CYCLE_NOTIFICATION, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000101", false, true)
        {
        }
    }

    public class Dali103_QUERY_DEVICE_CAPABILITIES : DaliObjectBase
    {
        public Dali103_QUERY_DEVICE_CAPABILITIES() : base(DaliCommands103.QUERY_DEVICE_CAPABILITIES, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000110", false, true)
        {
        }
    }

    /// <summary>
    /// Unlike the device-type extended-version queries, which all share YAAAAAA1:11111111, this one
    /// has a three-group pattern and a DaliCommands103 identifier. So neither its pattern nor its
    /// identifier matches theirs.
    /// </summary>
    public class Dali103_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        public Dali103_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands103.QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01000111", false, true)
        {
        }
    }

    public class Dali103_QUERY_RESET_STATE : DaliObjectBase
    {
        public Dali103_QUERY_RESET_STATE() : base(DaliCommands103.QUERY_RESET_STATE, DaliCommandType.DeviceQuery, "YAAAAAA1:11111110:01001000", false, true)
        {
        }
    }

    /// <summary>
    /// The instance configuration entries replace the fixed 11111110 middle group with eight X
    /// positions, so the pattern leaves that group open. Their third groups start at 01100001,
    /// above every device query value. They pass true, then false, like the device configuration
    /// entries.
    /// </summary>
    public class Dali103_SET_EVENT_PRIORITY : DaliObjectBase
    {
        public Dali103_SET_EVENT_PRIORITY() : base(DaliCommands103.SET_EVENT_PRIORITY, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100001", true, false)
        {
        }
    }

    public class Dali103_ENABLE_INSTANCE : DaliObjectBase
    {
        public Dali103_ENABLE_INSTANCE() : base(DaliCommands103.ENABLE_INSTANCE, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100010", true, false)
        {
        }
    }

    public class Dali103_DISABLE_INSTANCE : DaliObjectBase
    {
        public Dali103_DISABLE_INSTANCE() : base(DaliCommands103.DISABLE_INSTANCE, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100011", true, false)
        {
        }
    }

    public class Dali103_SET_PRIMARY_INSTANCE_GROUP : DaliObjectBase
    {
        public Dali103_SET_PRIMARY_INSTANCE_GROUP() : base(DaliCommands103.SET_PRIMARY_INSTANCE_GROUP, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100100", true, false)
        {
        }
    }

    public class Dali103_SET_INSTANCE_GROUP_1 : DaliObjectBase
    {
        public Dali103_SET_INSTANCE_GROUP_1() : base(DaliCommands103.SET_INSTANCE_GROUP_1, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100101", true, false)
        {
        }
    }

    public class Dali103_SET_INSTANCE_GROUP_2 : DaliObjectBase
    {
        public Dali103_SET_INSTANCE_GROUP_2() : base(DaliCommands103.SET_INSTANCE_GROUP_2, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100110", true, false)
        {
        }
    }

    public class Dali103_SET_EVENT_SCHEME : DaliObjectBase
    {
        public Dali103_SET_EVENT_SCHEME() : base(DaliCommands103.SET_EVENT_SCHEME, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01100111", true, false)
        {
        }
    }

    public class Dali103_SET_EVENT_FILTER : DaliObjectBase
    {
        public Dali103_SET_EVENT_FILTER() : base(DaliCommands103.SET_EVENT_FILTER, DaliCommandType.InstanceConfiguration, "YAAAAAA1:XXXXXXXX:01101000", true, false)
        {
        }
    }

    /// <summary>
    /// The instance queries share the open X middle group with instance configuration, but they use
    /// the InstanceQuery category, pass false, then true, and take third groups from 10000000
    /// upward.
    /// </summary>
    public class Dali103_QUERY_INSTANCE_TYPE : DaliObjectBase
    {
        public Dali103_QUERY_INSTANCE_TYPE() : base(DaliCommands103.QUERY_INSTANCE_TYPE, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000000", false, true)
        {
        }
    }

    public class Dali103_QUERY_RESOLUTION : DaliObjectBase
    {
        public Dali103_QUERY_RESOLUTION() : base(DaliCommands103.QUERY_RESOLUTION, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000001", false, true)
        {
        }
    }

    public class Dali103_QUERY_INSTANCE_ERROR : DaliObjectBase
    {
        public Dali103_QUERY_INSTANCE_ERROR() : base(DaliCommands103.QUERY_INSTANCE_ERROR, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000010", false, true)
        {
        }
    }

    public class Dali103_QUERY_INSTANCE_STATUS : DaliObjectBase
    {
        public Dali103_QUERY_INSTANCE_STATUS() : base(DaliCommands103.QUERY_INSTANCE_STATUS, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000011", false, true)
        {
        }
    }

    public class Dali103_QUERY_EVENT_PRIORITY : DaliObjectBase
    {
        public Dali103_QUERY_EVENT_PRIORITY() : base(DaliCommands103.QUERY_EVENT_PRIORITY, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000100", false, true)
        {
        }
    }

    /// <summary>
    /// From IDENTIFY_DEVICE onward, the Dali103 third groups rise without repeating, from 00000000
    /// up to 10000110 here. Each Dali103 command is therefore told apart by its third group
    /// together with whether its middle group is fixed or open.
    /// </summary>
    public class Dali103_QUERY_INSTANCE_ENABLED : DaliObjectBase
    {
        public Dali103_QUERY_INSTANCE_ENABLED() : base(DaliCommands103.QUERY_INSTANCE_ENABLED, DaliCommandType.InstanceQuery, "YAAAAAA1:XXXXXXXX:10000110", false, true)
        {
        }
    }
}
