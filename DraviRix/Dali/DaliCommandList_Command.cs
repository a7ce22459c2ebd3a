/*
 * Each class here is a constructor-only subclass of DaliObjectBase that passes five fixed
 * arguments: a DaliCommands member, a DaliCommandType category, a bit-pattern string, and two
 * booleans. No class adds fields or methods, and the constructors take no parameters, so a class's
 * values are fixed once written. Addressed commands share the "YAAAAAA1" text before the colon and
 * differ in the eight bits after it. Special commands instead use a fixed first byte followed by
 * either eight zeros or "XXXXXXXX". The flag pairs fall into clear groups: Configuration and
 * device type 1 entries pass true,false, Query entries pass false,true, and most Special entries
 * pass false,false.
 */
using System.Linq;

namespace DraviRix.Dali
{
    #region Control gear configuration

    /// <summary>
    /// Remove from group 10
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_10 : DaliObjectBase
    {
        /// <summary>
        /// Group-removal opcodes are 0111 followed by the group number in four bits: group 10 is
        /// 1010, giving 01111010 (0x7A, 122). Groups 10 to 15 therefore run from 122 to 127, and
        /// retargeting a group only changes the low four bits.
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_10()
            : base(DaliCommands.REMOVE_FROM_GROUP_10, DaliCommandType.Configuration, "YAAAAAA1:01111010", true, false)
        { }
    }


    /// <summary>
    /// Remove from group 11
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_11 : DaliObjectBase
    {
        /// <summary>
        /// Group 11 is 1011 in the low bits, giving 01111011 (0x7B, 123), one above group 10. The
        /// true,false flag pair matches every other Configuration entry in this region.
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_11()
            : base(DaliCommands.REMOVE_FROM_GROUP_11, DaliCommandType.Configuration, "YAAAAAA1:01111011", true, false)
        { }
    }


    /// <summary>
    /// Remove from group 12
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_12 : DaliObjectBase
    {
        /// <summary>
        /// Group 12 is 1100, giving 01111100 (0x7C, 124).
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_12()
            : base(DaliCommands.REMOVE_FROM_GROUP_12, DaliCommandType.Configuration, "YAAAAAA1:01111100", true, false)
        { }
    }


    /// <summary>
    /// Remove from group 13
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_13 : DaliObjectBase
    {
        /// <summary>
        /// Group 13 is 1101, giving 01111101 (0x7D, 125).
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_13()
            : base(DaliCommands.REMOVE_FROM_GROUP_13, DaliCommandType.Configuration, "YAAAAAA1:01111101", true, false)
        { }
    }


    /// <summary>
    /// Remove from group 14
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_14 : DaliObjectBase
    {
        /// <summary>
        /// Group 14 is 1110, giving 01111110 (0x7E, 126).
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_14()
            : base(DaliCommands.REMOVE_FROM_GROUP_14, DaliCommandType.Configuration, "YAAAAAA1:01111110", true, false)
        { }
    }

    /// <summary>
    /// Remove from group 15
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_15 : DaliObjectBase
    {
        /// <summary>
        /// Group 15 is 1111, giving 01111111 (0x7F, 127), the largest value a four-bit group number
        /// can reach, so the group-removal run ends here.
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_15()
            : base(DaliCommands.REMOVE_FROM_GROUP_15, DaliCommandType.Configuration, "YAAAAAA1:01111111", true, false)
        { }
    }


    /// <summary>
    /// Store the DTR as short address
    /// </summary>
    public class Dali_STORE_DTR_AS_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10000000 (0x80, 128) follows directly after the last group-removal value at 127.
        /// </summary>
        public Dali_STORE_DTR_AS_SHORT_ADDRESS()
            : base(DaliCommands.STORE_DTR_AS_SHORT_ADDRESS, DaliCommandType.Configuration, "YAAAAAA1:10000000", true, false)
        { }
    }

    /// <summary>
    /// Set short address
    /// </summary>
    public class Dali_SET_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// Pattern, category and flags are identical to Dali_STORE_DTR_AS_SHORT_ADDRESS. Only the
        /// DaliCommands member differs, so the two objects are told apart solely by the enum value
        /// they carry.
        /// </summary>
        public Dali_SET_SHORT_ADDRESS()
            : base(DaliCommands.SET_SHORT_ADDRESS, DaliCommandType.Configuration, "YAAAAAA1:10000000", true, false)
        { }
    }

    /// <summary>
    /// Enable write memory
    /// </summary>
    public class Dali_ENABLE_WRITE_MEMORY : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10000001 (0x81, 129) is the last Configuration opcode in this region and, like
        /// the rest, passes true then false.
        /// </summary>
        public Dali_ENABLE_WRITE_MEMORY()
            : base(DaliCommands.ENABLE_WRITE_MEMORY, DaliCommandType.Configuration, "YAAAAAA1:10000001", true, false)
        { }
    }

    #endregion

    #region Control gear query

    /// <summary>
    /// Query Status
    /// </summary>
    public class Dali_QUERY_STATUS : DaliObjectBase
    {
        /// <summary>
        /// Query opcodes in this region start at 10010000 (0x90, 144). They pass false,true, the
        /// reverse of the Configuration pair above, so code that switches on these booleans treats
        /// the two regions oppositely.
        /// </summary>
        public Dali_QUERY_STATUS()
            : base(DaliCommands.QUERY_STATUS, DaliCommandType.Query, "YAAAAAA1:10010000", false, true)
        { }
    }

    /// <summary>
    /// Query control gear
    /// </summary>
    public class Dali_QUERY_CONTROL_GEAR : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010001 (0x91, 145) is also used, with the same category and flags, by
        /// Dali_QUERY_CONTROL_GEAR_PRESENT.
        /// </summary>
        public Dali_QUERY_CONTROL_GEAR()
            : base(DaliCommands.QUERY_CONTROL_GEAR, DaliCommandType.Query, "YAAAAAA1:10010001", false, true)
        { }
    }

    /// <summary>
    /// Query control gear present
    /// </summary>
    public class Dali_QUERY_CONTROL_GEAR_PRESENT : DaliObjectBase
    {
        /// <summary>
        /// Apart from the DaliCommands member, the arguments match Dali_QUERY_CONTROL_GEAR exactly,
        /// so both names lead to the same bit pattern.
        /// </summary>
        public Dali_QUERY_CONTROL_GEAR_PRESENT()
            : base(DaliCommands.QUERY_CONTROL_GEAR_PRESENT, DaliCommandType.Query, "YAAAAAA1:10010001", false, true)
        { }
    }

    /// <summary>
    /// Query lamp failure
    /// </summary>
    public class Dali_QUERY_LAMP_FAILURE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010010 is 0x92 (146).
        /// </summary>
        public Dali_QUERY_LAMP_FAILURE()
            : base(DaliCommands.QUERY_LAMP_FAILURE, DaliCommandType.Query, "YAAAAAA1:10010010", false, true)
        { }
    }

    /// <summary>
    /// Query lamp power on
    /// </summary>
    public class Dali_QUERY_LAMP_POWER_ON : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010011 is 0x93 (147).
        /// </summary>
        public Dali_QUERY_LAMP_POWER_ON()
            : base(DaliCommands.QUERY_LAMP_POWER_ON, DaliCommandType.Query, "YAAAAAA1:10010011", false, true)
        { }
    }

    /// <summary>
    /// Query limit error
    /// </summary>
    public class Dali_QUERY_LIMIT_ERROR : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010100 is 0x94 (148).
        /// </summary>
        public Dali_QUERY_LIMIT_ERROR()
            : base(DaliCommands.QUERY_LIMIT_ERROR, DaliCommandType.Query, "YAAAAAA1:10010100", false, true)
        { }
    }

    /// <summary>
    /// Query reset state
    /// </summary>
    public class Dali_QUERY_RESET_STATE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010101 is 0x95 (149).
        /// </summary>
        public Dali_QUERY_RESET_STATE()
            : base(DaliCommands.QUERY_RESET_STATE, DaliCommandType.Query, "YAAAAAA1:10010101", false, true)
        { }
    }

    /// <summary>
    /// Query missing short address
    /// </summary>
    public class Dali_QUERY_MISSING_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010110 is 0x96 (150).
        /// </summary>
        public Dali_QUERY_MISSING_SHORT_ADDRESS()
            : base(DaliCommands.QUERY_MISSING_SHORT_ADDRESS, DaliCommandType.Query, "YAAAAAA1:10010110", false, true)
        { }
    }

    /// <summary>
    /// Query version number
    /// </summary>
    public class Dali_QUERY_VERSION_NUMBER : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10010111 is 0x97 (151).
        /// </summary>
        public Dali_QUERY_VERSION_NUMBER()
            : base(DaliCommands.QUERY_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:10010111", false, true)
        { }
    }

    /// <summary>
    /// Query content of the DTR
    /// </summary>
    public class Dali_QUERY_CONTENT_DTR : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011000 (0x98, 152) is shared with Dali_QUERY_CONTENT_DTR0, which passes the
        /// same category and flags.
        /// </summary>
        public Dali_QUERY_CONTENT_DTR()
            : base(DaliCommands.QUERY_CONTENT_DTR, DaliCommandType.Query, "YAAAAAA1:10011000", false, true)
        { }
    }

    /// <summary>
    /// Query content of the DTR
    /// </summary>
    public class Dali_QUERY_CONTENT_DTR0 : DaliObjectBase
    {
        /// <summary>
        /// The arguments equal those of Dali_QUERY_CONTENT_DTR except the DaliCommands member, so
        /// DTR and DTR0 content queries produce the same pattern.
        /// </summary>
        public Dali_QUERY_CONTENT_DTR0()
            : base(DaliCommands.QUERY_CONTENT_DTR0, DaliCommandType.Query, "YAAAAAA1:10011000", false, true)
        { }
    }

    /// <summary>
    /// Query device type
    /// </summary>
    public class Dali_QUERY_DEVICE_TYPE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011001 is 0x99 (153).
        /// </summary>
        public Dali_QUERY_DEVICE_TYPE()
            : base(DaliCommands.QUERY_DEVICE_TYPE, DaliCommandType.Query, "YAAAAAA1:10011001", false, true)
        { }
    }

    /// <summary>
    /// Query physical minimum level
    /// </summary>
    public class Dali_QUERY_PHYSICAL_MINIMUM_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011010 (0x9A, 154) is shared with Dali_QUERY_PHYSICAL_MINIMUM.
        /// </summary>
        public Dali_QUERY_PHYSICAL_MINIMUM_LEVEL()
            : base(DaliCommands.QUERY_PHYSICAL_MINIMUM_LEVEL, DaliCommandType.Query, "YAAAAAA1:10011010", false, true)
        { }
    }

    /// <summary>
    /// Query physical minimum
    /// </summary>
    public class Dali_QUERY_PHYSICAL_MINIMUM : DaliObjectBase
    {
        /// <summary>
        /// Only the DaliCommands member separates this from Dali_QUERY_PHYSICAL_MINIMUM_LEVEL; the
        /// pattern, type and flags are the same.
        /// </summary>
        public Dali_QUERY_PHYSICAL_MINIMUM()
            : base(DaliCommands.QUERY_PHYSICAL_MINIMUM, DaliCommandType.Query, "YAAAAAA1:10011010", false, true)
        { }
    }

    /// <summary>
    /// Query power failure
    /// </summary>
    public class Dali_QUERY_POWER_FAILURE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011011 is 0x9B (155).
        /// </summary>
        public Dali_QUERY_POWER_FAILURE()
            : base(DaliCommands.QUERY_POWER_FAILURE, DaliCommandType.Query, "YAAAAAA1:10011011", false, true)
        { }
    }

    /// <summary>
    /// Query content of the DTR1
    /// </summary>
    public class Dali_QUERY_CONTENT_DTR1 : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011100 (0x9C, 156) places the DTR1 content query after power failure, four
        /// values above the DTR0 content query at 152.
        /// </summary>
        public Dali_QUERY_CONTENT_DTR1()
            : base(DaliCommands.QUERY_CONTENT_DTR1, DaliCommandType.Query, "YAAAAAA1:10011100", false, true)
        { }
    }

    /// <summary>
    /// Query content of the DTR2
    /// </summary>
    public class Dali_QUERY_CONTENT_DTR2 : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011101 (0x9D, 157) sits one above the DTR1 content query.
        /// </summary>
        public Dali_QUERY_CONTENT_DTR2()
            : base(DaliCommands.QUERY_CONTENT_DTR2, DaliCommandType.Query, "YAAAAAA1:10011101", false, true)
        { }
    }

    /// <summary>
    /// Query operating mode
    /// </summary>
    public class Dali_QUERY_OPERATING_MODE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011110 is 0x9E (158).
        /// </summary>
        public Dali_QUERY_OPERATING_MODE()
            : base(DaliCommands.QUERY_OPERATING_MODE, DaliCommandType.Query, "YAAAAAA1:10011110", false, true)
        { }
    }

    /// <summary>
    /// Query light source type
    /// </summary>
    public class Dali_QUERY_LIGHT_SOURCE_TYPE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10011111 (0x9F, 159) completes the sixteen-value 1001xxxx run that began at 144.
        /// </summary>
        public Dali_QUERY_LIGHT_SOURCE_TYPE()
            : base(DaliCommands.QUERY_LIGHT_SOURCE_TYPE, DaliCommandType.Query, "YAAAAAA1:10011111", false, true)
        { }
    }

    /// <summary>
    /// Query actual level
    /// </summary>
    public class Dali_QUERY_ACTUAL_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100000 (0xA0, 160) starts the 1010xxxx run of level and setting queries.
        /// </summary>
        public Dali_QUERY_ACTUAL_LEVEL()
            : base(DaliCommands.QUERY_ACTUAL_LEVEL, DaliCommandType.Query, "YAAAAAA1:10100000", false, true)
        { }
    }

    /// <summary>
    /// Query max level
    /// </summary>
    public class Dali_QUERY_MAX_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100001 is 0xA1 (161).
        /// </summary>
        public Dali_QUERY_MAX_LEVEL()
            : base(DaliCommands.QUERY_MAX_LEVEL, DaliCommandType.Query, "YAAAAAA1:10100001", false, true)
        { }
    }

    /// <summary>
    /// Query min level
    /// </summary>
    public class Dali_QUERY_MIN_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100010 is 0xA2 (162).
        /// </summary>
        public Dali_QUERY_MIN_LEVEL()
            : base(DaliCommands.QUERY_MIN_LEVEL, DaliCommandType.Query, "YAAAAAA1:10100010", false, true)
        { }
    }

    /// <summary>
    /// Query power on level
    /// </summary>
    public class Dali_QUERY_POWER_ON_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100011 is 0xA3 (163).
        /// </summary>
        public Dali_QUERY_POWER_ON_LEVEL()
            : base(DaliCommands.QUERY_POWER_ON_LEVEL, DaliCommandType.Query, "YAAAAAA1:10100011", false, true)
        { }
    }

    /// <summary>
    /// Query system failure level
    /// </summary>
    public class Dali_QUERY_SYSTEM_FAILURE_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100100 is 0xA4 (164).
        /// </summary>
        public Dali_QUERY_SYSTEM_FAILURE_LEVEL()
            : base(DaliCommands.QUERY_SYSTEM_FAILURE_LEVEL, DaliCommandType.Query, "YAAAAAA1:10100100", false, true)
        { }
    }

    /// <summary>
    /// Query fade time fade rate
    /// </summary>
    public class Dali_QUERY_FADE_TIME_FADE_RATE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100101 is 0xA5 (165).
        /// </summary>
        public Dali_QUERY_FADE_TIME_FADE_RATE()
            : base(DaliCommands.QUERY_FADE_TIME_FADE_RATE, DaliCommandType.Query, "YAAAAAA1:10100101", false, true)
        { }
    }

    /// <summary>
    /// Query manufacturer specific mode
    /// </summary>
    public class Dali_QUERY_MANUFACTURER_SPECIFIC_MODE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100110 is 0xA6 (166).
        /// </summary>
        public Dali_QUERY_MANUFACTURER_SPECIFIC_MODE()
            : base(DaliCommands.QUERY_MANUFACTURER_SPECIFIC_MODE, DaliCommandType.Query, "YAAAAAA1:10100110", false, true)
        { }
    }


    /// <summary>
    /// Query next device type
    /// </summary>
    public class Dali_QUERY_NEXT_DEVICE_TYPE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10100111 is 0xA7 (167).
        /// </summary>
        public Dali_QUERY_NEXT_DEVICE_TYPE()
            : base(DaliCommands.QUERY_NEXT_DEVICE_TYPE, DaliCommandType.Query, "YAAAAAA1:10100111", false, true)
        { }
    }

    /// <summary>
    /// Query extended fade time
    /// </summary>
    public class Dali_QUERY_EXTENDED_FADE_TIME : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10101000 is 0xA8 (168).
        /// </summary>
        public Dali_QUERY_EXTENDED_FADE_TIME()
            : base(DaliCommands.QUERY_EXTENDED_FADE_TIME, DaliCommandType.Query, "YAAAAAA1:10101000", false, true)
        { }
    }

    /// <summary>
    /// Query load shed condition
    /// </summary>
    public class Dali_QUERY_LOAD_SHED_CONDITION : DaliObjectBase
    {
        public Dali_QUERY_LOAD_SHED_CONDITION()
            : base(DaliCommands.QUERY_LOAD_SHED_CONDITION, DaliCommandType.Query, "YAAAAAA1:10100110", false, true)
        { }
    }

    /// <summary>
    /// Query control gear failure
    /// </summary>
    public class Dali_QUERY_CONTROL_GEAR_FAILURE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 10101010 is 0xAA (170).
        /// </summary>
        public Dali_QUERY_CONTROL_GEAR_FAILURE()
            : base(DaliCommands.QUERY_CONTROL_GEAR_FAILURE, DaliCommandType.Query, "YAAAAAA1:10101010", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 0
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_0 : DaliObjectBase
    {
        /// <summary>
        /// Scene-level queries use 1011 followed by the scene number in four bits. Scene 0 gives
        /// 10110000 (0xB0, 176), so scene n maps to 176 + n.
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_0()
            : base(DaliCommands.QUERY_SCENE_LEVEL_0, DaliCommandType.Query, "YAAAAAA1:10110000", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 1
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_1 : DaliObjectBase
    {
        /// <summary>
        /// Scene 1 gives 10110001, which is 176 + 1 = 177 (0xB1).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_1()
            : base(DaliCommands.QUERY_SCENE_LEVEL_1, DaliCommandType.Query, "YAAAAAA1:10110001", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 2
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_2 : DaliObjectBase
    {
        /// <summary>
        /// Scene 2 gives 10110010, which is 176 + 2 = 178 (0xB2).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_2()
            : base(DaliCommands.QUERY_SCENE_LEVEL_2, DaliCommandType.Query, "YAAAAAA1:10110010", false, true)
        { }
    }

    /// <summary>
    /// Query Scene level 3
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_3 : DaliObjectBase
    {
        /// <summary>
        /// Scene 3 gives 10110011, which is 179 (0xB3).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_3()
            : base(DaliCommands.QUERY_SCENE_LEVEL_3, DaliCommandType.Query, "YAAAAAA1:10110011", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 4 
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_4 : DaliObjectBase
    {
        /// <summary>
        /// Scene 4 gives 10110100, which is 180 (0xB4).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_4()
            : base(DaliCommands.QUERY_SCENE_LEVEL_4, DaliCommandType.Query, "YAAAAAA1:10110100", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 5 
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_5 : DaliObjectBase
    {
        /// <summary>
        /// Scene 5 gives 10110101, which is 181 (0xB5).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_5()
            : base(DaliCommands.QUERY_SCENE_LEVEL_5, DaliCommandType.Query, "YAAAAAA1:10110101", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 6
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_6 : DaliObjectBase
    {
        /// <summary>
        /// Scene 6 gives 10110110, which is 182 (0xB6).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_6()
            : base(DaliCommands.QUERY_SCENE_LEVEL_6, DaliCommandType.Query, "YAAAAAA1:10110110", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 7
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_7 : DaliObjectBase
    {
        /// <summary>
        /// Scene 7 gives 10110111, which is 183 (0xB7).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_7()
            : base(DaliCommands.QUERY_SCENE_LEVEL_7, DaliCommandType.Query, "YAAAAAA1:10110111", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 8
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_8 : DaliObjectBase
    {
        /// <summary>
        /// Scene 8 sets the high bit of the four-bit field, giving 10111000, which is 184 (0xB8).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_8()
            : base(DaliCommands.QUERY_SCENE_LEVEL_8, DaliCommandType.Query, "YAAAAAA1:10111000", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 9
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_9 : DaliObjectBase
    {
        /// <summary>
        /// Scene 9 gives 10111001, which is 185 (0xB9).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_9()
            : base(DaliCommands.QUERY_SCENE_LEVEL_9, DaliCommandType.Query, "YAAAAAA1:10111001", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 10
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_10 : DaliObjectBase
    {
        /// <summary>
        /// Scene 10 gives 10111010, which is 186 (0xBA).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_10()
            : base(DaliCommands.QUERY_SCENE_LEVEL_10, DaliCommandType.Query, "YAAAAAA1:10111010", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 11
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_11 : DaliObjectBase
    {
        /// <summary>
        /// Scene 11 gives 10111011, which is 187 (0xBB).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_11()
            : base(DaliCommands.QUERY_SCENE_LEVEL_11, DaliCommandType.Query, "YAAAAAA1:10111011", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 12
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_12 : DaliObjectBase
    {
        /// <summary>
        /// Scene 12 gives 10111100, which is 188 (0xBC).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_12()
            : base(DaliCommands.QUERY_SCENE_LEVEL_12, DaliCommandType.Query, "YAAAAAA1:10111100", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 13
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_13 : DaliObjectBase
    {
        /// <summary>
        /// Scene 13 gives 10111101, which is 189 (0xBD).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_13()
            : base(DaliCommands.QUERY_SCENE_LEVEL_13, DaliCommandType.Query, "YAAAAAA1:10111101", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 14
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_14 : DaliObjectBase
    {
        /// <summary>
        /// Scene 14 gives 10111110, which is 190 (0xBE).
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_14()
            : base(DaliCommands.QUERY_SCENE_LEVEL_14, DaliCommandType.Query, "YAAAAAA1:10111110", false, true)
        { }
    }

    /// <summary>
    /// Query scene level 15
    /// </summary>
    public class Dali_QUERY_SCENE_LEVEL_15 : DaliObjectBase
    {
        /// <summary>
        /// Scene 15 gives 10111111 (0xBF, 191), the top of the four-bit field, so no further scene
        /// fits this layout.
        /// </summary>
        public Dali_QUERY_SCENE_LEVEL_15()
            : base(DaliCommands.QUERY_SCENE_LEVEL_15, DaliCommandType.Query, "YAAAAAA1:10111111", false, true)
        { }
    }

    /// <summary>
    /// Query extended version number
    /// </summary>
    public class Dali_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11111111 (0xFF, 255) is the largest eight-bit value. It appears before the group
        /// queries in the file but is numerically above every other opcode here.
        /// </summary>
        public Dali_QUERY_EXTENDED_VERSION_NUMBER()
            : base(DaliCommands.QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true)
        { }
    }

    /// <summary>
    /// Query groups 0-7
    /// </summary>
    public class Dali_QUERY_GROUPS_0_7 : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11000000 (0xC0, 192) is used for groups 0-7; the groups 8-15 query differs only
        /// in its last bit.
        /// </summary>
        public Dali_QUERY_GROUPS_0_7()
            : base(DaliCommands.QUERY_GROUPS_0_7, DaliCommandType.Query, "YAAAAAA1:11000000", false, true)
        { }
    }

    /// <summary>
    /// Query groups 8-15
    /// </summary>
    public class Dali_QUERY_GROUPS_8_15 : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11000001 (0xC1, 193) sets the final bit that separates this query from the groups
        /// 0-7 query at 192.
        /// </summary>
        public Dali_QUERY_GROUPS_8_15()
            : base(DaliCommands.QUERY_GROUPS_8_15, DaliCommandType.Query, "YAAAAAA1:11000001", false, true)
        { }
    }

    /// <summary>
    /// Query random ADDRESS (H)
    /// </summary>
    public class Dali_QUERY_RANDOM_ADDRESS_H : DaliObjectBase
    {
        /// <summary>
        /// The random-address queries take three consecutive opcodes, high part first: H is
        /// 11000010 (0xC2, 194).
        /// </summary>
        public Dali_QUERY_RANDOM_ADDRESS_H()
            : base(DaliCommands.QUERY_RANDOM_ADDRESS_H, DaliCommandType.Query, "YAAAAAA1:11000010", false, true)
        { }
    }

    /// <summary>
    /// Query random ADDRESS (M)
    /// </summary>
    public class Dali_QUERY_RANDOM_ADDRESS_M : DaliObjectBase
    {
        /// <summary>
        /// The middle part is 11000011 (0xC3, 195), between H at 194 and L at 196.
        /// </summary>
        public Dali_QUERY_RANDOM_ADDRESS_M()
            : base(DaliCommands.QUERY_RANDOM_ADDRESS_M, DaliCommandType.Query, "YAAAAAA1:11000011", false, true)
        { }
    }

    /// <summary>
    /// Query random ADDRESS (L)
    /// </summary>
    public class Dali_QUERY_RANDOM_ADDRESS_L : DaliObjectBase
    {
        /// <summary>
        /// The low part is 11000100 (0xC4, 196), the last of the three random-address queries.
        /// </summary>
        public Dali_QUERY_RANDOM_ADDRESS_L()
            : base(DaliCommands.QUERY_RANDOM_ADDRESS_L, DaliCommandType.Query, "YAAAAAA1:11000100", false, true)
        { }
    }

    /// <summary>
    /// Read memory location
    /// </summary>
    public class Dali_READ_MEMORY_LOCATION : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11000101 (0xC5, 197) is categorised as Query with the false,true pair, even
        /// though its name says read rather than query.
        /// </summary>
        public Dali_READ_MEMORY_LOCATION()
            : base(DaliCommands.READ_MEMORY_LOCATION, DaliCommandType.Query, "YAAAAAA1:11000101", false, true)
        { }
    }

    #endregion

    #region Control gear special commands

    /// <summary>
    /// Terminate
    /// </summary>
    public class Dali_TERMINATE : DaliObjectBase
    {
        /// <summary>
        /// Special commands have no "YAAAAAA1" prefix: the first byte is fixed, here 10100001
        /// (0xA1, 161). The second byte is eight zeros, not X placeholders.
        /// </summary>
        public Dali_TERMINATE()
            : base(DaliCommands.TERMINATE, DaliCommandType.Special, "10100001:00000000", false, false)
        { }
    }

    /// <summary>
    /// Data transfer register
    /// </summary>
    public class Dali_DATA_TRANSFER_REGISTER : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10100011 (0xA3, 163), followed by "XXXXXXXX" where TERMINATE has
        /// zeros. Dali_DTR0 passes the same arguments apart from the enum member.
        /// </summary>
        public Dali_DATA_TRANSFER_REGISTER()
            : base(DaliCommands.DATA_TRANSFER_REGISTER, DaliCommandType.Special, "10100011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// DTR0
    /// </summary>
    public class Dali_DTR0 : DaliObjectBase
    {
        /// <summary>
        /// This matches Dali_DATA_TRANSFER_REGISTER in every argument except the DaliCommands
        /// member.
        /// </summary>
        public Dali_DTR0()
            : base(DaliCommands.DTR0, DaliCommandType.Special, "10100011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Initialise 
    /// </summary>
    public class Dali_INITIALISE : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10100101 (0xA5, 165). This is one of only two Special entries passing
        /// true,false, the same pair the Configuration entries use.
        /// </summary>
        public Dali_INITIALISE()
            : base(DaliCommands.INITIALISE, DaliCommandType.Special, "10100101:XXXXXXXX", true, false)
        { }
    }

    /// <summary>
    /// Randomise 
    /// </summary>
    public class Dali_RANDOMISE : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10100111 (0xA7, 167) with a zero second byte. Like INITIALISE, it
        /// passes true,false rather than the false,false most Special entries use.
        /// </summary>
        public Dali_RANDOMISE()
            : base(DaliCommands.RANDOMISE, DaliCommandType.Special, "10100111:00000000", true, false)
        { }
    }

    /// <summary>
    /// Compare
    /// </summary>
    public class Dali_COMPARE : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10101001 (0xA9, 169) with a zero second byte. It passes false,true,
        /// the pair the Query entries use.
        /// </summary>
        public Dali_COMPARE()
            : base(DaliCommands.COMPARE, DaliCommandType.Special, "10101001:00000000", false, true)
        { }
    }

    /// <summary>
    /// Withdraw
    /// </summary>
    public class Dali_WITHDRAW : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10101011 (0xAB, 171), with a zero second byte and the false,false
        /// pair.
        /// </summary>
        public Dali_WITHDRAW()
            : base(DaliCommands.WITHDRAW, DaliCommandType.Special, "10101011:00000000", false, false)
        { }
    }

    /// <summary>
    /// Ping
    /// </summary>
    public class Dali_PING : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10101101 (0xAD, 173), with a zero second byte and false,false.
        /// </summary>
        public Dali_PING()
            : base(DaliCommands.PING, DaliCommandType.Special, "10101101:00000000", false, false)
        { }
    }

    /// <summary>
    /// Search address H
    /// </summary>
    public class Dali_SEARCH_ADDRESS_H : DaliObjectBase
    {
        /// <summary>
        /// The H, M and L search entries use first bytes 10110001, 10110011 and 10110101 (177, 179,
        /// 181), each followed by "XXXXXXXX". Each has a second class with identical arguments
        /// apart from the enum member.
        /// </summary>
        public Dali_SEARCH_ADDRESS_H()
            : base(DaliCommands.SEARCH_ADDRESS_H, DaliCommandType.Special, "10110001:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Search address H
    /// </summary>
    public class Dali_SEARCHADDRH : DaliObjectBase
    {
        /// <summary>
        /// This has the same arguments as Dali_SEARCH_ADDRESS_H apart from the DaliCommands member.
        /// </summary>
        public Dali_SEARCHADDRH()
            : base(DaliCommands.SEARCHADDRH, DaliCommandType.Special, "10110001:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Search address M
    /// </summary>
    public class Dali_SEARCH_ADDRESS_M : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10110011 (0xB3, 179), two above the H search entry.
        /// </summary>
        public Dali_SEARCH_ADDRESS_M()
            : base(DaliCommands.SEARCH_ADDRESS_M, DaliCommandType.Special, "10110011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Search address M
    /// </summary>
    public class Dali_SEARCHADDRM : DaliObjectBase
    {
        /// <summary>
        /// This has the same arguments as Dali_SEARCH_ADDRESS_M apart from the DaliCommands member.
        /// </summary>
        public Dali_SEARCHADDRM()
            : base(DaliCommands.SEARCHADDRM, DaliCommandType.Special, "10110011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Search address L
    /// </summary>
    public class Dali_SEARCH_ADDRESS_L : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10110101 (0xB5, 181), two above the M search entry.
        /// </summary>
        public Dali_SEARCH_ADDRESS_L()
            : base(DaliCommands.SEARCH_ADDRESS_L, DaliCommandType.Special, "10110101:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Search address L
    /// </summary>
    public class Dali_SEARCHADDRL : DaliObjectBase
    {
        /// <summary>
        /// This has the same arguments as Dali_SEARCH_ADDRESS_L apart from the DaliCommands member.
        /// </summary>
        public Dali_SEARCHADDRL()
            : base(DaliCommands.SEARCHADDRL, DaliCommandType.Special, "10110101:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Program short address
    /// </summary>
    public class Dali_PROGRAM_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10110111 (0xB7, 183), followed by an X second byte with the
        /// false,false pair.
        /// </summary>
        public Dali_PROGRAM_SHORT_ADDRESS()
            : base(DaliCommands.PROGRAM_SHORT_ADDRESS, DaliCommandType.Special, "10110111:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Verify short address
    /// </summary>
    public class Dali_VERIFY_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10111001 (0xB9, 185). It combines an X second byte with the false,true
        /// pair, which no earlier Special entry does.
        /// </summary>
        public Dali_VERIFY_SHORT_ADDRESS()
            : base(DaliCommands.VERIFY_SHORT_ADDRESS, DaliCommandType.Special, "10111001:XXXXXXXX", false, true)
        { }
    }

    /// <summary>
    /// Query short address
    /// </summary>
    public class Dali_QUERY_SHORT_ADDRESS : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10111011 (0xBB, 187) with a zero second byte and false,true. Despite
        /// its name, it is categorised as Special rather than Query.
        /// </summary>
        public Dali_QUERY_SHORT_ADDRESS()
            : base(DaliCommands.QUERY_SHORT_ADDRESS, DaliCommandType.Special, "10111011:00000000", false, true)
        { }
    }

    /// <summary>
    /// Physical selection
    /// </summary>
    public class Dali_PHYSICAL_SELECTION : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 10111101 (0xBD, 189), with a zero second byte and false,false.
        /// </summary>
        public Dali_PHYSICAL_SELECTION()
            : base(DaliCommands.PHYSICAL_SELECTION, DaliCommandType.Special, "10111101:00000000", false, false)
        { }
    }

    /// <summary>
    /// Enable device type X
    /// </summary>
    public class Dali_ENABLE_DEVICE_TYPE_X : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 11000001 (0xC1, 193). The same eight bits appear after the colon in
        /// Dali_QUERY_GROUPS_8_15, but there they follow the addressed prefix, while here they are
        /// the first byte.
        /// </summary>
        public Dali_ENABLE_DEVICE_TYPE_X()
            : base(DaliCommands.ENABLE_DEVICE_TYPE_X, DaliCommandType.Special, "11000001:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Data transfer register 1
    /// </summary>
    public class Dali_DATA_TRANSFER_REGISTER_1 : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 11000011 (0xC3, 195), followed by "XXXXXXXX". Dali_DTR1 passes the
        /// same arguments apart from the enum member.
        /// </summary>
        public Dali_DATA_TRANSFER_REGISTER_1()
            : base(DaliCommands.DATA_TRANSFER_REGISTER_1, DaliCommandType.Special, "11000011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// DTR1
    /// </summary>
    public class Dali_DTR1 : DaliObjectBase
    {
        /// <summary>
        /// This matches Dali_DATA_TRANSFER_REGISTER_1 except for the DaliCommands member.
        /// </summary>
        public Dali_DTR1()
            : base(DaliCommands.DTR1, DaliCommandType.Special, "11000011:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Data transfer register 2
    /// </summary>
    public class Dali_DATA_TRANSFER_REGISTER_2 : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 11000101 (0xC5, 197), two above DTR1. Dali_DTR2 passes the same
        /// arguments apart from the enum member.
        /// </summary>
        public Dali_DATA_TRANSFER_REGISTER_2()
            : base(DaliCommands.DATA_TRANSFER_REGISTER_2, DaliCommandType.Special, "11000101:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// DTR2
    /// </summary>
    public class Dali_DTR2 : DaliObjectBase
    {
        /// <summary>
        /// This matches Dali_DATA_TRANSFER_REGISTER_2 except for the DaliCommands member.
        /// </summary>
        public Dali_DTR2()
            : base(DaliCommands.DTR2, DaliCommandType.Special, "11000101:XXXXXXXX", false, false)
        { }
    }

    /// <summary>
    /// Write memory location 
    /// </summary>
    public class Dali_WRITE_MEMORY_LOCATION : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 11000111 (0xC7, 199) with an X second byte. Like VERIFY_SHORT_ADDRESS,
        /// it passes false,true.
        /// </summary>
        public Dali_WRITE_MEMORY_LOCATION()
            : base(DaliCommands.WRITE_MEMORY_LOCATION, DaliCommandType.Special, "11000111:XXXXXXXX", false, true)
        { }
    }

    /// <summary>
    /// Write memory location without reply
    /// </summary>
    public class Dali_WRITE_MEMORY_LOCATION_NO_REPLY : DaliObjectBase
    {
        /// <summary>
        /// The first byte is 11001001 (0xC9, 201), two above WRITE_MEMORY_LOCATION. It passes
        /// false,false, so its flags differ from that entry only in the fifth argument.
        /// </summary>
        public Dali_WRITE_MEMORY_LOCATION_NO_REPLY()
            : base(DaliCommands.WRITE_MEMORY_LOCATION_NO_REPLY, DaliCommandType.Special, "11001001:XXXXXXXX", false, false)
        { }
    }


    #endregion

    #region Device type 1
    /// <summary>
    /// Reset
    /// </summary>
    public class Dali_DEVICE_TYPE_1_REST : DaliObjectBase
    {
        /// <summary>
        /// Device type 1 entries return to the "YAAAAAA1" prefix, with opcodes starting at 11100000
        /// (0xE0, 224). They are typed Control yet pass true,false, the same pair as Configuration.
        /// </summary>
        public Dali_DEVICE_TYPE_1_REST()
            : base(DaliCommands.DEVICE_TYPE_1_REST, DaliCommandType.Control, "YAAAAAA1:11100000", true, false)
        { }
    }

    /// <summary>
    /// Inhibit
    /// </summary>
    public class Dali_DEVICE_TYPE_1_INHIBIT : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100001 is 0xE1 (225).
        /// </summary>
        public Dali_DEVICE_TYPE_1_INHIBIT()
            : base(DaliCommands.DEVICE_TYPE_1_INHIBIT, DaliCommandType.Control, "YAAAAAA1:11100001", true, false)
        { }
    }

    /// <summary>
    /// Re-light reset inhibit
    /// </summary>
    public class Dali_DEVICE_TYPE_1_RE_LIGHT_RESET_INHIBIT : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100010 is 0xE2 (226).
        /// </summary>
        public Dali_DEVICE_TYPE_1_RE_LIGHT_RESET_INHIBIT()
            : base(DaliCommands.DEVICE_TYPE_1_RE_LIGHT_RESET_INHIBIT, DaliCommandType.Control, "YAAAAAA1:11100010", true, false)
        { }
    }

    /// <summary>
    /// Start function test
    /// </summary>
    public class Dali_DEVICE_TYPE_1_START_FUNCTION_TEST : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100011 is 0xE3 (227).
        /// </summary>
        public Dali_DEVICE_TYPE_1_START_FUNCTION_TEST()
            : base(DaliCommands.DEVICE_TYPE_1_START_FUNCTION_TEST, DaliCommandType.Control, "YAAAAAA1:11100011", true, false)
        { }
    }

    /// <summary>
    /// Start Duration test
    /// </summary>
    public class Dali_DEVICE_TYPE_1_START_DURATION_TEST : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100100 is 0xE4 (228).
        /// </summary>
        public Dali_DEVICE_TYPE_1_START_DURATION_TEST()
            : base(DaliCommands.DEVICE_TYPE_1_START_DURATION_TEST, DaliCommandType.Control, "YAAAAAA1:11100100", true, false)
        { }
    }

    /// <summary>
    /// Stop test
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STOP_TEST : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100101 is 0xE5 (229).
        /// </summary>
        public Dali_DEVICE_TYPE_1_STOP_TEST()
            : base(DaliCommands.DEVICE_TYPE_1_STOP_TEST, DaliCommandType.Control, "YAAAAAA1:11100101", true, false)
        { }
    }

    /// <summary>
    /// Reset function test done flag
    /// </summary>
    public class Dali_DEVICE_TYPE_1_RESET_FUNCTION_TEST_DONE_FLAG : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100110 (0xE6, 230) is one below its duration-test counterpart.
        /// </summary>
        public Dali_DEVICE_TYPE_1_RESET_FUNCTION_TEST_DONE_FLAG()
            : base(DaliCommands.DEVICE_TYPE_1_RESET_FUNCTION_TEST_DONE_FLAG, DaliCommandType.Control, "YAAAAAA1:11100110", true, false)
        { }
    }

    /// <summary>
    /// Reset duration test done flag
    /// </summary>
    public class Dali_DEVICE_TYPE_1_RESET_DURATION_TEST_DONE_FLAG : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11100111 (0xE7, 231) is one above the function-test flag reset.
        /// </summary>
        public Dali_DEVICE_TYPE_1_RESET_DURATION_TEST_DONE_FLAG()
            : base(DaliCommands.DEVICE_TYPE_1_RESET_DURATION_TEST_DONE_FLAG, DaliCommandType.Control, "YAAAAAA1:11100111", true, false)
        { }
    }


    /// <summary>
    /// Reset lamp time
    /// </summary>
    public class Dali_DEVICE_TYPE_1_RESET_LAMP_TIME : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101000 (0xE8, 232) is the last Control entry in the E0-EF run.
        /// </summary>
        public Dali_DEVICE_TYPE_1_RESET_LAMP_TIME()
            : base(DaliCommands.DEVICE_TYPE_1_RESET_LAMP_TIME, DaliCommandType.Control, "YAAAAAA1:11101000", true, false)
        { }
    }

    /// <summary>
    /// Perform DTR selected function
    /// </summary>
    public class Dali_DEVICE_TYPE_1_PERFORM_DTR_SELECTED_FUNCTION : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11111110 (0xFE, 254) lies outside the E0-EF run, one below the extended version
        /// query at 255.
        /// </summary>
        public Dali_DEVICE_TYPE_1_PERFORM_DTR_SELECTED_FUNCTION()
            : base(DaliCommands.DEVICE_TYPE_1_PERFORM_DTR_SELECTED_FUNCTION, DaliCommandType.Control, "YAAAAAA1:11111110", true, false)
        { }
    }

    /// <summary>
    /// Store the DTR as emergency level
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_DTR_AS_EMERGENCY_LEVEL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101001 (0xE9, 233) continues directly after reset lamp time at 232 but is typed
        /// Configuration. The flags stay true,false, so only the DaliCommandType value separates
        /// these entries from the Control ones.
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_DTR_AS_EMERGENCY_LEVEL()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_DTR_AS_EMERGENCY_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:11101001", true, false)
        { }
    }

    /// <summary>
    /// Store test delay time high byte
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_HIGH_BYTE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101010 (0xEA, 234); the high and low delay-time bytes take adjacent opcodes,
        /// high first.
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_HIGH_BYTE()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_HIGH_BYTE, DaliCommandType.Configuration, "YAAAAAA1:11101010", true, false)
        { }
    }

    /// <summary>
    /// Store test delay time low byte
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_LOW_BYTE : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101011 (0xEB, 235) is one above the high-byte entry.
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_LOW_BYTE()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_TEST_DELAY_TIME_LOW_BYTE, DaliCommandType.Configuration, "YAAAAAA1:11101011", true, false)
        { }
    }

    /// <summary>
    /// Store function test interval
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_FUNCTION_TEST_INTERVAL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101100 is 0xEC (236).
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_FUNCTION_TEST_INTERVAL()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_FUNCTION_TEST_INTERVAL, DaliCommandType.Configuration, "YAAAAAA1:11101100", true, false)
        { }
    }

    /// <summary>
    /// Store duration test interval
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_DURATION_TEST_INTERVAL : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101101 is 0xED (237).
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_DURATION_TEST_INTERVAL()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_DURATION_TEST_INTERVAL, DaliCommandType.Configuration, "YAAAAAA1:11101101", true, false)
        { }
    }

    /// <summary>
    /// Store test execution timeout
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_TEST_EXECUTION_TIMEOUT : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101110 is 0xEE (238).
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_TEST_EXECUTION_TIMEOUT()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_TEST_EXECUTION_TIMEOUT, DaliCommandType.Configuration, "YAAAAAA1:11101110", true, false)
        { }
    }

    /// <summary>
    /// Store prolong time
    /// </summary>
    public class Dali_DEVICE_TYPE_1_STORE_PROLONG_TIME : DaliObjectBase
    {
        /// <summary>
        /// Opcode 11101111 (0xEF, 239) fills the last slot of the sixteen-value run that began at
        /// 224.
        /// </summary>
        public Dali_DEVICE_TYPE_1_STORE_PROLONG_TIME()
            : base(DaliCommands.DEVICE_TYPE_1_STORE_PROLONG_TIME, DaliCommandType.Configuration, "YAAAAAA1:11101111", true, false)
        { }
    }
    #endregion

}
