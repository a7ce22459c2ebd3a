/*
 * Gives names to integer command codes for DALI lighting control in one int-backed enum, laid out
 * in separate value ranges. One-byte codes 0x00 to 0xFF hold the general gear commands, special
 * commands sit at 0x100 to 0x114, and device-type commands put the type number in bits 16 and up
 * over a low part between 0xE0 and 0x110. DAPC alone sits outside these ranges, at 1000. Negative
 * members are second names carrying the negated value of a command code, so an alias never shares
 * a value with the name beside it. Long runs get their values from implicit increments, so
 * declaration order is part of the numbering.
 */
namespace DraviRix.Dali
{
    /// <summary>
    /// A member without an explicit value takes the previous member's value plus one. Inserting,
    /// removing or reordering a member inside such a run therefore shifts every later member of
    /// that run up to the next explicit value.
    /// </summary>
    public enum DaliCommands
    {
        /// <summary>
        /// 1000 is 0x3E8, which lies above the one-byte range and beyond the special range that
        /// ends at 0x114, so no other positive member can collide with it.
        /// </summary>
        DAPC = 1000,
        /// <summary>
        /// The negation pattern starts here: -1000 is the second name for DAPC's 1000. Getting from
        /// one name to the other takes only a sign change.
        /// </summary>
        DIRECT_ARC_POWER_CONTROL = -1000,
        /// <summary>
        /// OFF is 0, which is also default(DaliCommands) and the value of any field of this type
        /// that is never assigned, so an unset command reads as OFF.
        /// </summary>
        OFF = 0,
        /// <summary>
        /// UP through GO_TO_LAST_ACTIVE_LEVEL count on implicitly from OFF, giving 1 to 10;
        /// GO_TO_LAST_ACTIVE_LEVEL is 0x0A, and 0x0B to 0x0F have no member.
        /// </summary>
        UP,
        DOWN,
        STEP_UP,
        STEP_DOWN,
        RECALL_MAX_LEVEL,
        RECALL_MIN_LEVEL,
        STEP_DOWN_AND_OFF,
        ON_AND_STEP_UP,
        ENABLE_DAPC_SEQUENCE,
        GO_TO_LAST_ACTIVE_LEVEL,
        /// <summary>
        /// Numbering restarts at 0x10, so scene n is 0x10 + n with the scene number in the low
        /// nibble, for example GO_TO_SCENE_5 = 0x15.
        /// </summary>
        GO_TO_SCENE_0 = 0x10,
        GO_TO_SCENE_1,
        GO_TO_SCENE_2,
        GO_TO_SCENE_3,
        GO_TO_SCENE_4,
        GO_TO_SCENE_5,
        GO_TO_SCENE_6,
        GO_TO_SCENE_7,
        GO_TO_SCENE_8,
        GO_TO_SCENE_9,
        GO_TO_SCENE_10,
        GO_TO_SCENE_11,
        GO_TO_SCENE_12,
        GO_TO_SCENE_13,
        GO_TO_SCENE_14,
        GO_TO_SCENE_15,
        /// <summary>
        /// RESET to IDENTIFY_DEVICE are each set explicitly, so the negative aliases mixed in
        /// between cannot shift them; 0x26 to 0x29 have no member.
        /// </summary>
        RESET = 0x20,
        STORE_ACTUAL_LEVEL_IN_DTR0 = 0x21,
        /// <summary>
        /// -33 is the negation of STORE_ACTUAL_LEVEL_IN_DTR0 (0x21).
        /// </summary>
        STORE_ACTUAL_LEVEL_IN_DTR = -33,
        SAVE_PERSISTENT_VARIABLES = 0x22,
        SET_OPERATING_MODE = 0x23,
        /// <summary>
        /// -35 is the negation of SET_OPERATING_MODE (0x23).
        /// </summary>
        FORCE_DALI_MODE = -35,
        RESET_MEMORY_BANK = 0x24,
        IDENTIFY_DEVICE = 0x25,

        /// <summary>
        /// SET_MAX_LEVEL is 0x2A (42) and the run continues implicitly to SET_EXTENDED_FADE_TIME at
        /// 0x30 (48); the STORE_DTR_AS_* names further down reuse these numbers negated.
        /// </summary>
        SET_MAX_LEVEL = 0x2A,
        SET_MIN_LEVEL,
        SET_SYSTEM_FAILURE_LEVEL,
        SET_POWER_ON_LEVEL,
        SET_FADE_TIME,
        SET_FADE_RATE,
        SET_EXTENDED_FADE_TIME,

        /// <summary>
        /// SET_SCENE_n is 0x40 + n, for example SET_SCENE_3 = 0x43 = 67, which pairs with
        /// STORE_DTR_AS_SCENE_3 = -67.
        /// </summary>
        SET_SCENE_0 = 0x40,
        SET_SCENE_1,
        SET_SCENE_2,
        SET_SCENE_3,
        SET_SCENE_4,
        SET_SCENE_5,
        SET_SCENE_6,
        SET_SCENE_7,
        SET_SCENE_8,
        SET_SCENE_9,
        SET_SCENE_10,
        SET_SCENE_11,
        SET_SCENE_12,
        SET_SCENE_13,
        SET_SCENE_14,
        SET_SCENE_15,

        /// <summary>
        /// -42 to -47 negate SET_MAX_LEVEL through SET_FADE_RATE in order, and
        /// RECALL_LAST_LIGHT_LEVEL's -48 negates SET_EXTENDED_FADE_TIME (0x30).
        /// </summary>
        STORE_DTR_AS_MAX_LEVEL = -42,
        STORE_DTR_AS_MIN_LEVEL = -43,
        STORE_DTR_AS_SYSTEM_FAILURE_LEVEL = -44,
        STORE_DTR_AS_POWER_ON_LEVEL = -45,
        STORE_DTR_AS_FADE_TIME = -46,
        STORE_DTR_AS_FADE_RATE = -47,
        RECALL_LAST_LIGHT_LEVEL = -48,

        /// <summary>
        /// Each STORE_DTR_AS_SCENE_n is -(0x40 + n), written out explicitly because implicit
        /// increments from a negative value would count upward (-64, -63, ...) instead of matching
        /// the scenes.
        /// </summary>
        STORE_DTR_AS_SCENE_0 = -64,
        STORE_DTR_AS_SCENE_1 = -65,
        STORE_DTR_AS_SCENE_2 = -66,
        STORE_DTR_AS_SCENE_3 = -67,
        STORE_DTR_AS_SCENE_4 = -68,
        STORE_DTR_AS_SCENE_5 = -69,
        STORE_DTR_AS_SCENE_6 = -70,
        STORE_DTR_AS_SCENE_7 = -71,
        STORE_DTR_AS_SCENE_8 = -72,
        STORE_DTR_AS_SCENE_9 = -73,
        STORE_DTR_AS_SCENE_10 = -74,
        STORE_DTR_AS_SCENE_11 = -75,
        STORE_DTR_AS_SCENE_12 = -76,
        STORE_DTR_AS_SCENE_13 = -77,
        STORE_DTR_AS_SCENE_14 = -78,
        STORE_DTR_AS_SCENE_15 = -79,
        /// <summary>
        /// This explicit 0x50 is required. Without it, the member would take -79 + 1 = -78, the
        /// same value as STORE_DTR_AS_SCENE_14, and the rest of the run would follow from there.
        /// </summary>
        REMOVE_FROM_SCENE_0 = 0x50,
        REMOVE_FROM_SCENE_1,
        REMOVE_FROM_SCENE_2,
        REMOVE_FROM_SCENE_3,
        REMOVE_FROM_SCENE_4,
        REMOVE_FROM_SCENE_5,
        REMOVE_FROM_SCENE_6,
        REMOVE_FROM_SCENE_7,
        REMOVE_FROM_SCENE_8,
        REMOVE_FROM_SCENE_9,
        REMOVE_FROM_SCENE_10,
        REMOVE_FROM_SCENE_11,
        REMOVE_FROM_SCENE_12,
        REMOVE_FROM_SCENE_13,
        REMOVE_FROM_SCENE_14,
        REMOVE_FROM_SCENE_15,
        /// <summary>
        /// Group runs put the group index in the low nibble: ADD_TO_GROUP_n is 0x60 + n and
        /// REMOVE_FROM_GROUP_n is 0x70 + n, for example ADD_TO_GROUP_12 = 0x6C.
        /// </summary>
        ADD_TO_GROUP_0 = 0x60,
        ADD_TO_GROUP_1,
        ADD_TO_GROUP_2,
        ADD_TO_GROUP_3,
        ADD_TO_GROUP_4,
        ADD_TO_GROUP_5,
        ADD_TO_GROUP_6,
        ADD_TO_GROUP_7,
        ADD_TO_GROUP_8,
        ADD_TO_GROUP_9,
        ADD_TO_GROUP_10,
        ADD_TO_GROUP_11,
        ADD_TO_GROUP_12,
        ADD_TO_GROUP_13,
        ADD_TO_GROUP_14,
        ADD_TO_GROUP_15,
        REMOVE_FROM_GROUP_0 = 0x70,
        REMOVE_FROM_GROUP_1,
        REMOVE_FROM_GROUP_2,
        REMOVE_FROM_GROUP_3,
        REMOVE_FROM_GROUP_4,
        REMOVE_FROM_GROUP_5,
        REMOVE_FROM_GROUP_6,
        REMOVE_FROM_GROUP_7,
        REMOVE_FROM_GROUP_8,
        REMOVE_FROM_GROUP_9,
        REMOVE_FROM_GROUP_10,
        REMOVE_FROM_GROUP_11,
        REMOVE_FROM_GROUP_12,
        REMOVE_FROM_GROUP_13,
        REMOVE_FROM_GROUP_14,
        REMOVE_FROM_GROUP_15,
        /// <summary>
        /// 0x80 is 128, negated by STORE_DTR_AS_SHORT_ADDRESS; codes 0x82 to 0x8F after
        /// ENABLE_WRITE_MEMORY have no member.
        /// </summary>
        SET_SHORT_ADDRESS = 0x80,
        STORE_DTR_AS_SHORT_ADDRESS = -128,
        ENABLE_WRITE_MEMORY = 0x81,
        /// <summary>
        /// The 0x90 to 0x9F queries are each explicit, so the aliases -145 (0x91), -152 (0x98) and
        /// -154 (0x9A) interleaved among them do not disturb their values.
        /// </summary>
        QUERY_STATUS = 0x90,
        QUERY_CONTROL_GEAR_PRESENT = 0x91,
        QUERY_CONTROL_GEAR = -145,
        QUERY_LAMP_FAILURE = 0x92,
        QUERY_LAMP_POWER_ON = 0x93,
        QUERY_LIMIT_ERROR = 0x94,
        QUERY_RESET_STATE = 0x95,
        QUERY_MISSING_SHORT_ADDRESS = 0x96,
        QUERY_VERSION_NUMBER = 0x97,
        QUERY_CONTENT_DTR0 = 0x98,
        QUERY_CONTENT_DTR = -152,
        QUERY_DEVICE_TYPE = 0x99,
        QUERY_PHYSICAL_MINIMUM = 0x9A,
        QUERY_PHYSICAL_MINIMUM_LEVEL = -154,
        QUERY_POWER_FAILURE = 0x9B,
        QUERY_CONTENT_DTR1 = 0x9C,
        QUERY_CONTENT_DTR2 = 0x9D,
        QUERY_OPERATING_MODE = 0x9E,
        QUERY_LIGHT_SOURCE_TYPE = 0x9F,
        /// <summary>
        /// 160 is 0xA0 written in decimal. The implicit run gives QUERY_MANUFACTURER_SPECIFIC_MODE
        /// 166 (0xA6), which QUERY_LOAD_SHED_CONDITION negates, and the explicit 0xA7 that follows
        /// continues the same sequence.
        /// </summary>
        QUERY_ACTUAL_LEVEL = 160,
        QUERY_MAX_LEVEL,
        QUERY_MIN_LEVEL,
        QUERY_POWER_ON_LEVEL,
        QUERY_SYSTEM_FAILURE_LEVEL,
        QUERY_FADE_TIME_FADE_RATE,
        QUERY_MANUFACTURER_SPECIFIC_MODE,
        QUERY_LOAD_SHED_CONDITION = -166,
        QUERY_NEXT_DEVICE_TYPE = 0xA7,
        /// <summary>
        /// QUERY_EXTENDED_FADE_TIME becomes 0xA8; 0xA9 has no member before the explicit 0xAA.
        /// </summary>
        QUERY_EXTENDED_FADE_TIME,
        QUERY_CONTROL_GEAR_FAILURE = 0xAA,
        /// <summary>
        /// QUERY_SCENE_LEVEL_n is 0xB0 + n, so QUERY_SCENE_LEVEL_15 is 0xBF.
        /// </summary>
        QUERY_SCENE_LEVEL_0 = 0xB0,
        QUERY_SCENE_LEVEL_1,
        QUERY_SCENE_LEVEL_2,
        QUERY_SCENE_LEVEL_3,
        QUERY_SCENE_LEVEL_4,
        QUERY_SCENE_LEVEL_5,
        QUERY_SCENE_LEVEL_6,
        QUERY_SCENE_LEVEL_7,
        QUERY_SCENE_LEVEL_8,
        QUERY_SCENE_LEVEL_9,
        QUERY_SCENE_LEVEL_10,
        QUERY_SCENE_LEVEL_11,
        QUERY_SCENE_LEVEL_12,
        QUERY_SCENE_LEVEL_13,
        QUERY_SCENE_LEVEL_14,
        QUERY_SCENE_LEVEL_15,
        /// <summary>
        /// 0xC0 to 0xC5 end the contiguous one-byte codes; 0xC6 to 0xFE have no member, and the
        /// only higher one-byte member is QUERY_EXTENDED_VERSION_NUMBER at 0xFF.
        /// </summary>
        QUERY_GROUPS_0_7 = 0xC0,
        QUERY_GROUPS_8_15 = 0xC1,
        QUERY_RANDOM_ADDRESS_H = 0xC2,
        QUERY_RANDOM_ADDRESS_M = 0xC3,
        QUERY_RANDOM_ADDRESS_L = 0xC4,
        READ_MEMORY_LOCATION = 0xc5,

        //special
        TERMINATE = 0x100,
        /// <summary>
        /// Special codes set bit 8 (0x100): DTR0's low byte 0x01 equals UP's value, and only the
        /// 0x100 bit tells them apart. -257 negates DTR0.
        /// </summary>
        DTR0 = 0x101,
        DATA_TRANSFER_REGISTER = -257,
        /// <summary>
        /// INITIALISE through PING run implicitly from 0x102 to 0x106; 0x107 has no member.
        /// </summary>
        INITIALISE = 0x102,
        RANDOMISE,
        COMPARE,
        WITHDRAW,
        PING,
        /// <summary>
        /// SEARCHADDRH, M and L are 0x108 to 0x10A (264 to 266), and the SEARCH_ADDRESS_* names
        /// below are their negations.
        /// </summary>
        SEARCHADDRH = 0x108,
        SEARCHADDRM,
        SEARCHADDRL,
        SEARCH_ADDRESS_H = -264,
        SEARCH_ADDRESS_M = -265,
        SEARCH_ADDRESS_L = -266,
        /// <summary>
        /// Runs 0x10B to 0x10D; PHYSICAL_SELECTION's -270 negates 0x10E, a code that no positive
        /// member holds.
        /// </summary>
        PROGRAM_SHORT_ADDRESS = 0x10B,
        VERIFY_SHORT_ADDRESS,
        QUERY_SHORT_ADDRESS,
        PHYSICAL_SELECTION = -270,
        /// <summary>
        /// 0x110 is also the low 16 bits of every DEVICE_TYPE_n_ENABLE_DEVICE_TYPE_n member, for
        /// example 0x80110 for type 8.
        /// </summary>
        ENABLE_DEVICE_TYPE_X = 0x110,
        /// <summary>
        /// DTR1 is 0x111 and DTR2 0x112 (273 and 274), negated by DATA_TRANSFER_REGISTER_1 and _2.
        /// </summary>
        DTR1 = 0x111,
        DTR2,
        DATA_TRANSFER_REGISTER_1 = -273,
        DATA_TRANSFER_REGISTER_2 = -274,
        /// <summary>
        /// WRITE_MEMORY_LOCATION is 0x113 and the no-reply form 0x114, the top of the special
        /// range.
        /// </summary>
        WRITE_MEMORY_LOCATION = 0x113,
        WRITE_MEMORY_LOCATION_NO_REPLY,

        /// <summary>
        /// Although it is declared among the special codes, 0xFF is a one-byte value; its explicit
        /// value makes its position irrelevant. It is also the low 16 bits of every
        /// DEVICE_TYPE_n_QUERY_EXTENDED_VERSION_NUMBER member.
        /// </summary>
        QUERY_EXTENDED_VERSION_NUMBER = 0xFF,



        //  Device Type 1 - Emergency Lighting       Ang. 39 - Pag.117

        //commands for Emergency Lighting Type 1 - control commands
        DEVICE_TYPE_1_REST = 0x100E0,
        /// <summary>
        /// Device-type members are (type &lt;&lt; 16) | code: DEVICE_TYPE_1_REST is (1 &lt;&lt; 16)
        /// | 0xE0, so value &gt;&gt; 16 gives 1 and value &amp; 0xFFFF gives 0xE0. This run counts
        /// implicitly to 0x100E5, and the explicit values from 0x100E6 on carry on the same
        /// sequence.
        /// </summary>
        DEVICE_TYPE_1_INHIBIT,
        DEVICE_TYPE_1_RE_LIGHT_RESET_INHIBIT,
        DEVICE_TYPE_1_START_FUNCTION_TEST,
        DEVICE_TYPE_1_START_DURATION_TEST,
        DEVICE_TYPE_1_STOP_TEST,
        DEVICE_TYPE_1_RESET_FUNCTION_TEST_DONE_FLAG 	= 0x100E6,
        DEVICE_TYPE_1_RESET_DURATION_TEST_DONE_FLAG 	= 0x100E7,
        DEVICE_TYPE_1_RESET_LAMP_TIME 					= 0x100E8,
        DEVICE_TYPE_1_STORE_DTR_AS_EMERGENCY_LEVEL 		= 0x100E9,
        DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_HIGH_BYTE 	= 0x100EA,
        DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_LOW_BYTE 	= 0x100EB,
        DEVICE_TYPE_1_STORE_FUNCTION_TEST_INTERVAL 		= 0x100EC,
        DEVICE_TYPE_1_STORE_DURATION_TEST_INTERVAL 		= 0x100ED,
        DEVICE_TYPE_1_STORE_TEST_EXECUTION_TIMEOUT 		= 0x100EE,
        DEVICE_TYPE_1_STORE_PROLONG_TIME 				= 0x100EF,
        DEVICE_TYPE_1_START_IDENTIFICATION 				= 0x100F0,

        //commands for Emergency Lighting Type 1 - query commands
        DEVICE_TYPE_1_QUERY_BATTERY_CHARGE 					= 0x100F1,
        /// <summary>
        /// Type 1 queries fill 0x100F1 to 0x100FD without gaps, and 0x100FE and 0x100FF complete
        /// the 0xF0 to 0xFF low range.
        /// </summary>
        DEVICE_TYPE_1_QUERY_TEST_TIMING 					= 0x100F2,
        DEVICE_TYPE_1_QUERY_DURATION_TEST_RESULT 			= 0x100F3,
        DEVICE_TYPE_1_QUERY_LAMP_EMERGENCY_TIME 			= 0x100F4,
        DEVICE_TYPE_1_QUERY_LAMP_TOTAL_OPERATION_TIME 		= 0x100F5,
        DEVICE_TYPE_1_QUERY_EMERGENCY_LEVEL 				= 0x100F6,
        DEVICE_TYPE_1_QUERY_EMERGENCY_MIN_LEVEL 			= 0x100F7,
        DEVICE_TYPE_1_QUERY_EMERGENCY_MAX_LEVEL 			= 0x100F8,
        DEVICE_TYPE_1_QUERY_RATED_DURATION 					= 0x100F9,
        DEVICE_TYPE_1_QUERY_EMERGENCY_MODE 					= 0x100FA,
        DEVICE_TYPE_1_QUERY_FEATURES 						= 0x100FB,
        DEVICE_TYPE_1_QUERY_FAILURE_STATUS 					= 0x100FC,
        DEVICE_TYPE_1_QUERY_EMERGENCY_STATUS 				= 0x100FD,
        DEVICE_TYPE_1_PERFORM_DTR_SELECTED_FUNCTION 		= 0x100FE,
        DEVICE_TYPE_1_QUERY_EXTENDED_VERSION_NUMBER 		= 0x100FF,
        /// <summary>
        /// 0x10110 combines type 1 with the 0x110 of ENABLE_DEVICE_TYPE_X.
        /// </summary>
        DEVICE_TYPE_1_ENABLE_DEVICE_TYPE_1 					= 0x10110,

        //********************** Device Type 2 - Discharge Lamps ***********
        DEVICE_TYPE_2_RESET_STORED_HID_FAILURE = 0x200E0,
        /// <summary>
        /// Type 2 uses 0x200F0 to 0x200F3 and 0x200FA to 0x200FD; low codes 0xF4 to 0xF9 have no
        /// member.
        /// </summary>
        DEVICE_TYPE_2_START_IDENTIFICATION = 0x200F0,
        DEVICE_TYPE_2_QUERY_THERMAL_LOAD,
        DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_HB,
        DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_LB,
        DEVICE_TYPE_2_QUERY_HID_FEATURES = 0x200FA,
        DEVICE_TYPE_2_QUERY_ACTUAL_HID_FAILURE,
        DEVICE_TYPE_2_QUERY_STORED_HID_FAILURE,
        DEVICE_TYPE_2_QUERY_HID_STATUS,
        DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER = 0x200FF,
        DEVICE_TYPE_2_ENABLE_DEVICE_TYPE_2 = 0x20110,

        //********************** Device Type 3 - Low voltage halogen lamps ***********
        DEVICE_TYPE_3_REFERENCE_SYSTEM_POWER = 0x300E0,
        /// <summary>
        /// Type 3 runs 0x300E0 to 0x300E2 and 0x300F0 to 0x300FB, ending with the same 0xFF and
        /// 0x110 low codes as the other types.
        /// </summary>
        DEVICE_TYPE_3_ENABLE_CURRENT_PROTECTOR,
        DEVICE_TYPE_3_DISABLE_CURRENT_PROTECTOR,
        DEVICE_TYPE_3_QUERY_FEATURES = 0x300F0,
        DEVICE_TYPE_3_QUERY_FAILURE_STATUS,
        DEVICE_TYPE_3_QUERY_SHORT_CIRCUIT,
        DEVICE_TYPE_3_QUERY_OPEN_CIRCUIT,
        DEVICE_TYPE_3_QUERY_LOAD_DECREASE,
        DEVICE_TYPE_3_QUERY_LOAD_INCREASE,
        DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ACTIVE,
        DEVICE_TYPE_3_QUERY_THERMAL_SHUT_DOWN,
        DEVICE_TYPE_3_QUERY_THERMAL_OVERLOAD,
        DEVICE_TYPE_3_QUERY_REFERENCE_RUNNING,
        DEVICE_TYPE_3_QUERY_REFERENCE_MEASUREMENT_FAILED,
        DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ENABLED,
        DEVICE_TYPE_3_QUERY_EXTENDED_VERSION_NUMBER = 0x300FF,
        DEVICE_TYPE_3_ENABLE_DEVICE_TYPE_3 = 0x30110,

        //********************** Device Type 4 - Supply dimming devices ***********
        DEVICE_TYPE_4_REFERENCE_SYSTEM_POWER = 0x400E0,
        /// <summary>
        /// Type 4 gives SELECT_DIMMING_CURVE 0x400E1, and its query run climbs from 0x400EE to
        /// 0x400FA.
        /// </summary>
        DEVICE_TYPE_4_SELECT_DIMMING_CURVE,
        DEVICE_TYPE_4_QUERY_DIMMING_CURVE = 0x400EE,
        DEVICE_TYPE_4_QUERY_DIMMER_STATUS,
        DEVICE_TYPE_4_QUERY_FEATURES,
        DEVICE_TYPE_4_QUERY_FAILURE_STATUS,
        DEVICE_TYPE_4_QUERY_DIMMER_TEMPERATURE,
        DEVICE_TYPE_4_QUERY_RMS_SUPPLY_VOLTAGE,
        DEVICE_TYPE_4_QUERY_SUPPLY_FREQUENCY,
        DEVICE_TYPE_4_QUERY_RMS_LOAD_VOLTAGE,
        DEVICE_TYPE_4_QUERY_RMS_LOAD_CURRENT,
        DEVICE_TYPE_4_QUERY_REAL_LOAD_POWER,
        DEVICE_TYPE_4_QUERY_LOAD_RATING,
        DEVICE_TYPE_4_QUERY_REFERENCE_RUNNING,
        DEVICE_TYPE_4_QUERY_REFERENCE_MEASUREMENT_FAILED,
        DEVICE_TYPE_4_QUERY_EXTENDED_VERSION_NUMBER = 0x400FF,
        DEVICE_TYPE_4_ENABLE_DEVICE_TYPE_4 = 0x40110,

        //********************** Device Type 5 - Conversion from digital signal into analog lighting control voltage ***********
        DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_1V_10V = 0x500E0,
        /// <summary>
        /// Type 5 runs 0x500E0 to 0x500E6 and 0x500EE to 0x500F2.
        /// </summary>
        DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_0_10V,
        DEVICE_TYPE_5_SWITCH_ON_INTERNAL_PULL_UP,
        DEVICE_TYPE_5_SWITCH_OFF_INTERNAL_PULL_UP,
        DEVICE_TYPE_5_STORE_DTR_AS_PHYSICAL_MINIMUM,
        DEVICE_TYPE_5_SELECT_DIMMING_CURVE,
        DEVICE_TYPE_5_RESET_CONVERTER_SETTINGS,
        DEVICE_TYPE_5_QUERY_DIMMING_CURVE = 0x500EE,
        DEVICE_TYPE_5_QUERY_OUTPUT_LEVEL,
        DEVICE_TYPE_5_QUERY_CONVERTER_FEATURES,
        DEVICE_TYPE_5_QUERY_FAILURE_STATUS,
        DEVICE_TYPE_5_QUERY_CONVERTER_STATUS,
        DEVICE_TYPE_5_QUERY_EXTENDED_VERSION_NUMBER = 0x500FF,
        DEVICE_TYPE_5_ENABLE_DEVICE_TYPE_5 = 0x50110,

        //********************** Device Type 6 - LED modules ***********
        DEVICE_TYPE_6_REFERENCE_SYSTEM_POWER = 0x600E0,
        /// <summary>
        /// In type 6 the implicit query run ends with QUERY_MIN_FAST_FADE_TIME at 0x600FE. One more
        /// implicit member after it would land on 0x600FF and share that value with
        /// DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER.
        /// </summary>
        DEVICE_TYPE_6_ENABLE_CURRENT_PROTECTOR,
        DEVICE_TYPE_6_DISABLE_CURRENT_PROTECTOR,
        DEVICE_TYPE_6_SELECT_DIMMING_CURVE,
        DEVICE_TYPE_6_STORE_DTR_AS_FAST_FADE_TIME,
        DEVICE_TYPE_6_QUERY_GEAR_TYPE = 0x600ED,
        DEVICE_TYPE_6_QUERY_DIMMING_CURVE,
        DEVICE_TYPE_6_QUERY_POSSIBLE_OPERATING_MODES,
        DEVICE_TYPE_6_QUERY_FEATURES,
        DEVICE_TYPE_6_QUERY_FAILURE_STATUS,
        DEVICE_TYPE_6_QUERY_SHORT_CIRCUIT,
        DEVICE_TYPE_6_QUERY_OPEN_CIRCUIT,
        DEVICE_TYPE_6_QUERY_LOAD_DECREASE,
        DEVICE_TYPE_6_QUERY_LOAD_INCREASE,
        DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ACTIVE,
        DEVICE_TYPE_6_QUERY_THERMAL_SHUT_DOWN,
        DEVICE_TYPE_6_QUERY_THERMAL_OVERLOAD,
        DEVICE_TYPE_6_QUERY_REFERENCE_RUNNING,
        DEVICE_TYPE_6_QUERY_REFERENCE_MEASUREMENT_FAILED,
        DEVICE_TYPE_6_QUERY_CURRENT_PROTECTOR_ENABLED,
        DEVICE_TYPE_6_QUERY_OPERATING_MODE,
        DEVICE_TYPE_6_QUERY_FAST_FADE_TIME,
        DEVICE_TYPE_6_QUERY_MIN_FAST_FADE_TIME,
        DEVICE_TYPE_6_QUERY_EXTENDED_VERSION_NUMBER = 0x600FF,
        DEVICE_TYPE_6_ENABLE_DEVICE_TYPE_6 = 0x60110,

        //********************** Device Type 7 - Switching function ***********
        DEVICE_TYPE_7_REFERENCE_SYSTEM_POWER = 0x700E0,
        /// <summary>
        /// Type 7 runs 0x700E0 to 0x700E5 and 0x700F0 to 0x700F7, then restarts at 0x700F9, leaving
        /// 0x700F8 without a member.
        /// </summary>
        DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_ON_THRESHOLD,
        DEVICE_TYPE_7_STORE_DTR_AS_UP_SWITCH_OFF_THRESHOLD,
        DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_ON_THRESHOLD,
        DEVICE_TYPE_7_STORE_DTR_AS_DOWN_SWITCH_OFF_THRESHOLD,
        DEVICE_TYPE_7_STORE_DTR_AS_ERROR_HOLD_OFF_TIME,
        DEVICE_TYPE_7_QUERY_FEATURES = 0x700F0,
        DEVICE_TYPE_7_QUERY_SWITCH_STATUS,
        DEVICE_TYPE_7_QUERY_UP_SWITCH_ON_THRESHOLD,
        DEVICE_TYPE_7_QUERY_UP_SWITCH_OFF_THRESHOLD,
        DEVICE_TYPE_7_QUERY_DOWN_SWITCH_ON_THRESHOLD,
        DEVICE_TYPE_7_QUERY_DOWN_SWITCH_OFF_THRESHOLD,
        DEVICE_TYPE_7_QUERY_ERROR_HOLD_OFF_TIME,
        DEVICE_TYPE_7_QUERY_GEAR_TYPE,
        DEVICE_TYPE_7_QUERY_REFERENCE_RUNNING = 0x700F9,
        DEVICE_TYPE_7_QUERY_REFERENCE_MEASUREMENT_FAILED,
        DEVICE_TYPE_7_QUERY_EXTENDED_VERSION_NUMBER = 0x700FF,
        DEVICE_TYPE_7_ENABLE_DEVICE_TYPE_7 = 0x70110,

        //********************** Device Type 8 - Colour control ***********
        DEVICE_TYPE_8_SET_TEMPORARY_x_COORDINATE = 0x800E0,
        /// <summary>
        /// Type 8 counts implicitly from 0x800E0 to 0x800F3, skips 0x800F4, and runs again from
        /// 0x800F5 to 0x800FC.
        /// </summary>
        DEVICE_TYPE_8_SET_TEMPORARY_y_COORDINATE,
        DEVICE_TYPE_8_ACTIVATE,
        DEVICE_TYPE_8_x_COORDINATE_STEP_UP,
        DEVICE_TYPE_8_x_COORDINATE_STEP_DOWN,
        DEVICE_TYPE_8_y_COORDINATE_STEP_UP,
        DEVICE_TYPE_8_y_COORDINATE_STEP_DOWN,
        DEVICE_TYPE_8_SET_TEMPORARY_COLOUR_TEMPERATURE_Tc,
        DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_COOLER,
        DEVICE_TYPE_8_COLOUR_TEMPERATURE_Tc_STEP_WARMER,
        DEVICE_TYPE_8_SET_TEMPORARY_PRIMARY_N_DIMLEVEL,
        DEVICE_TYPE_8_SET_TEMPORARY_RGB_DIMLEVEL,
        DEVICE_TYPE_8_SET_TEMPORARY_WAF_DIMLEVEL,
        DEVICE_TYPE_8_SET_TEMPORARY_RGBWAF_CONTROL,
        DEVICE_TYPE_8_COPY_REPORT_TO_TEMPORARY,
        DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_STEP_INCREMENT,
        DEVICE_TYPE_8_STORE_TY_PRIMARY_N,
        DEVICE_TYPE_8_STORE_xy_COORDINATE_PRIMARY_N,
        DEVICE_TYPE_8_STORE_COLOUR_TEMPERATURE_TC_LIMIT,
        DEVICE_TYPE_8_STORE_GEAR_FEATURES_STATUS,
        DEVICE_TYPE_8_ASSIGN_COLOUR_TO_LINKED_CHANNEL = 0x800F5,
        DEVICE_TYPE_8_START_AUTO_CALIBRATION,
        DEVICE_TYPE_8_QUERY_GEAR_FEATURES_STATUS,
        DEVICE_TYPE_8_QUERY_COLOUR_STATUS,
        DEVICE_TYPE_8_QUERY_COLOUR_TYPE_FEATURES,
        DEVICE_TYPE_8_QUERY_COLOUR_VALUE,
        DEVICE_TYPE_8_QUERY_RGBWAF_CONTROL,
        DEVICE_TYPE_8_QUERY_ASSIGNED_COLOUR,
        DEVICE_TYPE_8_QUERY_EXTENDED_VERSION_NUMBER = 0x800FF,
        DEVICE_TYPE_8_ENABLE_DEVICE_TYPE_8 = 0x80110,

        //********************** Device Type 9 - Sequencer ***********
        DEVICE_TYPE_9_STORE_DTR_AS_LEVEL_POINT_N = 0x900E0,
        /// <summary>
        /// Type 9 runs 0x900E0 to 0x900ED and 0x900F0 to 0x900FB.
        /// </summary>
        DEVICE_TYPE_9_STORE_DTR_AS_HOLD_TIME_POINT_N,
        DEVICE_TYPE_9_STORE_DTR_AS_SEQUENCER_FADE_TIME_POINT_N,
        DEVICE_TYPE_9_COPY_LEVEL_TO_POINT_N,
        DEVICE_TYPE_9_COPY_TO_POINT_N,
        DEVICE_TYPE_9_STORE_DTR_AS_CONTROL_N,
        DEVICE_TYPE_9_STORE_DTR_AS_CHANNEL_SELECTION,
        DEVICE_TYPE_9_RESET_SEQUENCER,
        DEVICE_TYPE_9_GO_TO_POINT_N,
        DEVICE_TYPE_9_GO_TO_NEXT_POINT,
        DEVICE_TYPE_9_GO_TO_PREVIOUS_POINT,
        DEVICE_TYPE_9_START_AT_POINT_N,
        DEVICE_TYPE_9_STOP_AT_POINT_N,
        DEVICE_TYPE_9_STOP_AT_NEXT_POINT,
        DEVICE_TYPE_9_QUERY_FEATURES = 0x900F0,
        DEVICE_TYPE_9_QUERY_SEQUENCER_STATUS,
        DEVICE_TYPE_9_QUERY_HIGHEST_POSSIBLE_POINT_NUMBER,
        DEVICE_TYPE_9_QUERY_SUPPORTED_CHANNELS,
        DEVICE_TYPE_9_QUERY_ACTUAL_POINT_NUMBER,
        DEVICE_TYPE_9_QUERY_LEVEL_POINT_N,
        DEVICE_TYPE_9_QUERY_HOLD_TIME_POINT_N,
        DEVICE_TYPE_9_QUERY_SEQUENCER_FADE_TIME_POINT_N,
        DEVICE_TYPE_9_QUERY_MIN_SEQUENCER_FADE_TIME,
        DEVICE_TYPE_9_QUERY_FAULTY_CHANNEL,
        DEVICE_TYPE_9_QUERY_CONTROL_N,
        DEVICE_TYPE_9_QUERY_CHANNEL_SELECTION,
        DEVICE_TYPE_9_QUERY_EXTENDED_VERSION_NUMBER = 0x900FF,
        DEVICE_TYPE_9_ENABLE_DEVICE_TYPE_9 = 0x90110,

        //********************** Device Type 49 - Active power supply ***********
        DEVICE_TYPE_49_QUERY_ACTIVE_POWER_SUPPLY = 0x3100FE,
        /// <summary>
        /// Type 49 is 0x31, so its values start at 0x31 &lt;&lt; 16 = 0x310000, and the low part
        /// 0xFE gives 0x3100FE.
        /// </summary>
        DEVICE_TYPE_49_QUERY_EXTENDED_VERSION_NUMBER = 0x3100FF,
        DEVICE_TYPE_49_ENABLE_DEVICE_TYPE_49 = 0x310110,

        //********************** Device Type 50 - Temperature sensor ***********
        DEVICE_TYPE_50_QUERY_EXTENDED_VERSION_NUMBER = 0x3200FF,
        /// <summary>
        /// Type 50 is 0x32, so it uses the 0x320000 block with the shared 0xFF and 0x110 low codes.
        /// </summary>
        DEVICE_TYPE_50_ENABLE_DEVICE_TYPE_50 = 0x320110,


        //********************** Device Type 51 - Occupancy Sensor ***********
        DEVICE_TYPE_51_QUERY_EXTENDED_VERSION_NUMBER = 0x3300FF,
        /// <summary>
        /// Type 51 is 0x33, so it uses the 0x330000 block.
        /// </summary>
        DEVICE_TYPE_51_ENABLE_DEVICE_TYPE_51 = 0x330110,

        //********************** Device Type 52 - Ambient light sensors ***********
        DEVICE_TYPE_52_QUERY_EXTENDED_VERSION_NUMBER = 0x3400FF,
        /// <summary>
        /// Type 52 is 0x34. Its 0x340110 is the largest member value and fits well inside the int
        /// range.
        /// </summary>
        DEVICE_TYPE_52_ENABLE_DEVICE_TYPE_52 = 0x340110,
    }

}
