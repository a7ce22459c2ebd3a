/*
 * Defines one parameterless subclass of DaliObjectBase for each DALI command, and each constructor
 * forwards fixed values to the base: a DaliCommands value, a DaliCommandType category and a
 * two-byte bit-pattern string. Nothing in these classes adds fields, methods or logic, so all
 * behaviour comes from DaliObjectBase and the values chosen here. The scene-recall classes are
 * tagged ArcPowerControl and pass three arguments. Every other class is tagged Configuration and
 * also passes a trailing true. Several pairs of classes share the same bit pattern and differ only
 * in their DaliCommands value.
 */
namespace DraviRix.Dali
{
    /// <summary>
    /// Scene-recall command with an opcode of the form 0001nnnn, where the low four bits hold the
    /// scene number; scene 1 gives 00010001, which is 17 decimal or 0x11.
    /// </summary>
    public class Dali_GO_TO_SCENE_1 : DaliObjectBase
    {
        /// <summary>
        /// Only three arguments are passed here, so whatever DaliObjectBase uses for its fourth
        /// parameter applies to every ArcPowerControl entry in this file.
        /// </summary>
        public Dali_GO_TO_SCENE_1() : base(DaliCommands.GO_TO_SCENE_1, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010001") { }
    }

    public class Dali_GO_TO_SCENE_2 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_2() : base(DaliCommands.GO_TO_SCENE_2, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010010") { }
    }

    public class Dali_GO_TO_SCENE_3 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_3() : base(DaliCommands.GO_TO_SCENE_3, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010011") { }
    }

    public class Dali_GO_TO_SCENE_4 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_4() : base(DaliCommands.GO_TO_SCENE_4, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010100") { }
    }

    /// <summary>
    /// The same layout gives scene 5 as 0001 followed by 0101, so the pattern is 00010101, or 21
    /// decimal.
    /// </summary>
    public class Dali_GO_TO_SCENE_5 : DaliObjectBase
    {
        /// <summary>
        /// The text before the colon stays as letters in every entry. In the DALI frame layout, Y
        /// selects short or group addressing, the six A positions carry the address, and the final
        /// 1 marks the second byte as a command rather than a direct level.
        /// </summary>
        public Dali_GO_TO_SCENE_5() : base(DaliCommands.GO_TO_SCENE_5, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010101") { }
    }

    public class Dali_GO_TO_SCENE_6 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_6() : base(DaliCommands.GO_TO_SCENE_6, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010110") { }
    }

    public class Dali_GO_TO_SCENE_7 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_7() : base(DaliCommands.GO_TO_SCENE_7, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010111") { }
    }

    public class Dali_GO_TO_SCENE_8 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_8() : base(DaliCommands.GO_TO_SCENE_8, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011000") { }
    }

    public class Dali_GO_TO_SCENE_9 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_9() : base(DaliCommands.GO_TO_SCENE_9, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011001") { }
    }

    public class Dali_GO_TO_SCENE_10 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_10() : base(DaliCommands.GO_TO_SCENE_10, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011010") { }
    }

    public class Dali_GO_TO_SCENE_11 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_11() : base(DaliCommands.GO_TO_SCENE_11, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011011") { }
    }

    /// <summary>
    /// Scene 12 is 1100 in four bits, so the opcode is 00011100, which is 28 decimal or 0x1C.
    /// </summary>
    public class Dali_GO_TO_SCENE_12 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_12() : base(DaliCommands.GO_TO_SCENE_12, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011100") { }
    }

    public class Dali_GO_TO_SCENE_13 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_13() : base(DaliCommands.GO_TO_SCENE_13, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011101") { }
    }

    public class Dali_GO_TO_SCENE_14 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_14() : base(DaliCommands.GO_TO_SCENE_14, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011110") { }
    }

    /// <summary>
    /// Scene 15 uses the largest four-bit value, so its opcode 00011111 (31 decimal) closes the
    /// recall range that starts at 0001.
    /// </summary>
    public class Dali_GO_TO_SCENE_15 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_15() : base(DaliCommands.GO_TO_SCENE_15, DaliCommandType.ArcPowerControl, "YAAAAAA1:00011111") { }
    }

    /// <summary>
    /// First Configuration entry. From here on, every constructor passes true as a fourth argument,
    /// and none of the ArcPowerControl entries above do.
    /// </summary>
    public class Dali_RESET : DaliObjectBase
    {
        /// <summary>
        /// The opcode 00100000 is 32 decimal, or 0x20, and is one above the highest scene-recall
        /// opcode.
        /// </summary>
        public Dali_RESET() : base(DaliCommands.RESET, DaliCommandType.Configuration, "YAAAAAA1:00100000", true) { }
    }

    /// <summary>
    /// This class and the next one both send 00100001 (33 decimal), so the frame alone cannot tell
    /// them apart and only the DaliCommands value differs.
    /// </summary>
    public class Dali_STORE_ACTUAL_LEVEL_IN_DTR : DaliObjectBase
    {
        public Dali_STORE_ACTUAL_LEVEL_IN_DTR() : base(DaliCommands.STORE_ACTUAL_LEVEL_IN_DTR, DaliCommandType.Configuration, "YAAAAAA1:00100001", true) { }
    }

    public class Dali_STORE_ACTUAL_LEVEL_IN_DTR0 : DaliObjectBase
    {
        /// <summary>
        /// The constructor is split over three lines, but the arguments keep the same order and
        /// meaning as the one-line constructors elsewhere in the file.
        /// </summary>
        public Dali_STORE_ACTUAL_LEVEL_IN_DTR0()
            : base(DaliCommands.STORE_ACTUAL_LEVEL_IN_DTR0, DaliCommandType.Configuration, "YAAAAAA1:00100001", true)
        { }
    }

    /// <summary>
    /// The opcode 00100010 is 34 decimal. Codes from 32 up to 37 run consecutively through RESET,
    /// DTR store, save, mode, memory-bank reset and identify.
    /// </summary>
    public class Dali_SAVE_PERSISTENT_VARIABLES : DaliObjectBase
    {
        public Dali_SAVE_PERSISTENT_VARIABLES() : base(DaliCommands.SAVE_PERSISTENT_VARIABLES, DaliCommandType.Configuration, "YAAAAAA1:00100010", true) { }
    }

    /// <summary>
    /// This class and Dali_SET_OPERATING_MODE below share 00100011 (35 decimal), so anything that
    /// distinguishes them has to use the DaliCommands value.
    /// </summary>
    public class Dali_FORCE_DALI_MODE : DaliObjectBase
    {
        public Dali_FORCE_DALI_MODE() : base(DaliCommands.FORCE_DALI_MODE, DaliCommandType.Configuration, "YAAAAAA1:00100011", true) { }
    }

    public class Dali_SET_OPERATING_MODE : DaliObjectBase
    {
        public Dali_SET_OPERATING_MODE() : base(DaliCommands.SET_OPERATING_MODE, DaliCommandType.Configuration, "YAAAAAA1:00100011", true) { }
    }

    /// <summary>
    /// The opcode 00100100 is 36 decimal, one step above the shared mode opcode.
    /// </summary>
    public class Dali_RESET_MEMORY_BANK : DaliObjectBase
    {
        public Dali_RESET_MEMORY_BANK() : base(DaliCommands.RESET_MEMORY_BANK, DaliCommandType.Configuration, "YAAAAAA1:00100100", true) { }
    }

    /// <summary>
    /// The opcode 00100101 is 37 decimal, and it is the last code in the consecutive run that
    /// started at RESET.
    /// </summary>
    public class Dali_IDENTIFY_DEVICE : DaliObjectBase
    {
        public Dali_IDENTIFY_DEVICE() : base(DaliCommands.IDENTIFY_DEVICE, DaliCommandType.Configuration, "YAAAAAA1:00100101", true) { }
    }

    /// <summary>
    /// The opcode 00101010 is 42 decimal. Codes 38 to 41 are not used in this file, and the
    /// numbering jumps from identify straight to the level-setting commands.
    /// </summary>
    public class Dali_STORE_DTR_AS_MAX_LEVEL : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_MAX_LEVEL() : base(DaliCommands.STORE_DTR_AS_MAX_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101010", true) { }
    }

    /// <summary>
    /// This class reuses the pattern of Dali_STORE_DTR_AS_MAX_LEVEL. From here through the
    /// fade-rate pair, each STORE_DTR_AS and SET pair shares one opcode.
    /// </summary>
    public class Dali_SET_MAX_LEVEL : DaliObjectBase
    {
        public Dali_SET_MAX_LEVEL() : base(DaliCommands.SET_MAX_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101010", true) { }
    }

    /// <summary>
    /// The level pairs continue one opcode apart: min level is 00101011 (43), system failure 44,
    /// power on 45, fade time 46 and fade rate 47.
    /// </summary>
    public class Dali_STORE_DTR_AS_MIN_LEVEL : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_MIN_LEVEL() : base(DaliCommands.STORE_DTR_AS_MIN_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101011", true) { }
    }

    public class Dali_SET_MIN_LEVEL : DaliObjectBase
    {
        public Dali_SET_MIN_LEVEL() : base(DaliCommands.SET_MIN_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101011", true) { }
    }

    /// <summary>
    /// The opcode 00101100 is 44 decimal, and both classes in this pair use it.
    /// </summary>
    public class Dali_STORE_DTR_AS_SYSTEM_FAILURE_LEVEL : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SYSTEM_FAILURE_LEVEL() : base(DaliCommands.STORE_DTR_AS_SYSTEM_FAILURE_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101100", true) { }
    }

    public class Dali_SET_SYSTEM_FAILURE_LEVEL : DaliObjectBase
    {
        public Dali_SET_SYSTEM_FAILURE_LEVEL() : base(DaliCommands.SET_SYSTEM_FAILURE_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101100", true) { }
    }

    /// <summary>
    /// The opcode 00101101 is 45 decimal, and both classes in this pair use it.
    /// </summary>
    public class Dali_STORE_DTR_AS_POWER_ON_LEVEL : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_POWER_ON_LEVEL() : base(DaliCommands.STORE_DTR_AS_POWER_ON_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101101", true) { }
    }

    public class Dali_SET_POWER_ON_LEVEL : DaliObjectBase
    {
        public Dali_SET_POWER_ON_LEVEL() : base(DaliCommands.SET_POWER_ON_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00101101", true) { }
    }

    /// <summary>
    /// The opcode 00101110 is 46 decimal, and both classes in this pair use it.
    /// </summary>
    public class Dali_STORE_DTR_AS_FADE_TIME : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_FADE_TIME() : base(DaliCommands.STORE_DTR_AS_FADE_TIME, DaliCommandType.Configuration, "YAAAAAA1:00101110", true) { }
    }

    public class Dali_SET_FADE_TIME : DaliObjectBase
    {
        public Dali_SET_FADE_TIME() : base(DaliCommands.SET_FADE_TIME, DaliCommandType.Configuration, "YAAAAAA1:00101110", true) { }
    }

    /// <summary>
    /// The opcode 00101111 is 47 decimal, the last of the 0010 block, so the next opcode moves into
    /// the 0011 block.
    /// </summary>
    public class Dali_STORE_DTR_AS_FADE_RATE : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_FADE_RATE() : base(DaliCommands.STORE_DTR_AS_FADE_RATE, DaliCommandType.Configuration, "YAAAAAA1:00101111", true) { }
    }

    public class Dali_SET_FADE_RATE : DaliObjectBase
    {
        public Dali_SET_FADE_RATE() : base(DaliCommands.SET_FADE_RATE, DaliCommandType.Configuration, "YAAAAAA1:00101111", true) { }
    }

    /// <summary>
    /// This class and Dali_SET_EXTENDED_FADE_TIME both send 00110000 (48 decimal). A change to one
    /// pattern does not reach the other, so edit both if they must stay equal.
    /// </summary>
    public class Dali_RECALL_LAST_LIGHT_LEVEL : DaliObjectBase
    {
        public Dali_RECALL_LAST_LIGHT_LEVEL() : base(DaliCommands.RECALL_LAST_LIGHT_LEVEL, DaliCommandType.Configuration, "YAAAAAA1:00110000", true) { }
    }

    public class Dali_SET_EXTENDED_FADE_TIME : DaliObjectBase
    {
        public Dali_SET_EXTENDED_FADE_TIME() : base(DaliCommands.SET_EXTENDED_FADE_TIME, DaliCommandType.Configuration, "YAAAAAA1:00110000", true) { }
    }

    /// <summary>
    /// The scene-store opcode has the form 0100nnnn, where the low four bits hold the scene number.
    /// Scene 0 gives 01000000, which is 64 decimal.
    /// </summary>
    public class Dali_STORE_DTR_AS_SCENE_0 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_0() : base(DaliCommands.STORE_DTR_AS_SCENE_0, DaliCommandType.Configuration, "YAAAAAA1:01000000", true) { }
    }

    /// <summary>
    /// Each SET_SCENE class repeats the pattern of the STORE_DTR_AS_SCENE class just before it, so
    /// every scene from 0 to 15 has two classes for one opcode.
    /// </summary>
    public class Dali_SET_SCENE_0 : DaliObjectBase
    {
        public Dali_SET_SCENE_0() : base(DaliCommands.SET_SCENE_0, DaliCommandType.Configuration, "YAAAAAA1:01000000", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_1 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_1() : base(DaliCommands.STORE_DTR_AS_SCENE_1, DaliCommandType.Configuration, "YAAAAAA1:01000001", true) { }
    }

    public class Dali_SET_SCENE_1 : DaliObjectBase
    {
        public Dali_SET_SCENE_1() : base(DaliCommands.SET_SCENE_1, DaliCommandType.Configuration, "YAAAAAA1:01000001", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_2 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_2() : base(DaliCommands.STORE_DTR_AS_SCENE_2, DaliCommandType.Configuration, "YAAAAAA1:01000010", true) { }
    }

    public class Dali_SET_SCENE_2 : DaliObjectBase
    {
        public Dali_SET_SCENE_2() : base(DaliCommands.SET_SCENE_2, DaliCommandType.Configuration, "YAAAAAA1:01000010", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_3 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_3() : base(DaliCommands.STORE_DTR_AS_SCENE_3, DaliCommandType.Configuration, "YAAAAAA1:01000011", true) { }
    }

    public class Dali_SET_SCENE_3 : DaliObjectBase
    {
        public Dali_SET_SCENE_3() : base(DaliCommands.SET_SCENE_3, DaliCommandType.Configuration, "YAAAAAA1:01000011", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_4 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_4() : base(DaliCommands.STORE_DTR_AS_SCENE_4, DaliCommandType.Configuration, "YAAAAAA1:01000100", true) { }
    }

    public class Dali_SET_SCENE_4 : DaliObjectBase
    {
        public Dali_SET_SCENE_4() : base(DaliCommands.SET_SCENE_4, DaliCommandType.Configuration, "YAAAAAA1:01000100", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_5 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_5() : base(DaliCommands.STORE_DTR_AS_SCENE_5, DaliCommandType.Configuration, "YAAAAAA1:01000101", true) { }
    }

    public class Dali_SET_SCENE_5 : DaliObjectBase
    {
        public Dali_SET_SCENE_5() : base(DaliCommands.SET_SCENE_5, DaliCommandType.Configuration, "YAAAAAA1:01000101", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_6 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_6() : base(DaliCommands.STORE_DTR_AS_SCENE_6, DaliCommandType.Configuration, "YAAAAAA1:01000110", true) { }
    }

    public class Dali_SET_SCENE_6 : DaliObjectBase
    {
        public Dali_SET_SCENE_6() : base(DaliCommands.SET_SCENE_6, DaliCommandType.Configuration, "YAAAAAA1:01000110", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_7 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_7() : base(DaliCommands.STORE_DTR_AS_SCENE_7, DaliCommandType.Configuration, "YAAAAAA1:01000111", true) { }
    }

    public class Dali_SET_SCENE_7 : DaliObjectBase
    {
        public Dali_SET_SCENE_7() : base(DaliCommands.SET_SCENE_7, DaliCommandType.Configuration, "YAAAAAA1:01000111", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_8 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_8() : base(DaliCommands.STORE_DTR_AS_SCENE_8, DaliCommandType.Configuration, "YAAAAAA1:01001000", true) { }
    }

    public class Dali_SET_SCENE_8 : DaliObjectBase
    {
        public Dali_SET_SCENE_8() : base(DaliCommands.SET_SCENE_8, DaliCommandType.Configuration, "YAAAAAA1:01001000", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_9 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_9() : base(DaliCommands.STORE_DTR_AS_SCENE_9, DaliCommandType.Configuration, "YAAAAAA1:01001001", true) { }
    }

    public class Dali_SET_SCENE_9 : DaliObjectBase
    {
        public Dali_SET_SCENE_9() : base(DaliCommands.SET_SCENE_9, DaliCommandType.Configuration, "YAAAAAA1:01001001", true) { }
    }

    /// <summary>
    /// Scene 10 is 1010, so this pair sends 01001010, which is 74 decimal or 0x4A.
    /// </summary>
    public class Dali_STORE_DTR_AS_SCENE_10 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_10() : base(DaliCommands.STORE_DTR_AS_SCENE_10, DaliCommandType.Configuration, "YAAAAAA1:01001010", true) { }
    }

    public class Dali_SET_SCENE_10 : DaliObjectBase
    {
        public Dali_SET_SCENE_10() : base(DaliCommands.SET_SCENE_10, DaliCommandType.Configuration, "YAAAAAA1:01001010", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_11 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_11() : base(DaliCommands.STORE_DTR_AS_SCENE_11, DaliCommandType.Configuration, "YAAAAAA1:01001011", true) { }
    }

    public class Dali_SET_SCENE_11 : DaliObjectBase
    {
        public Dali_SET_SCENE_11() : base(DaliCommands.SET_SCENE_11, DaliCommandType.Configuration, "YAAAAAA1:01001011", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_12 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_12() : base(DaliCommands.STORE_DTR_AS_SCENE_12, DaliCommandType.Configuration, "YAAAAAA1:01001100", true) { }
    }

    public class Dali_SET_SCENE_12 : DaliObjectBase
    {
        public Dali_SET_SCENE_12() : base(DaliCommands.SET_SCENE_12, DaliCommandType.Configuration, "YAAAAAA1:01001100", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_13 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_13() : base(DaliCommands.STORE_DTR_AS_SCENE_13, DaliCommandType.Configuration, "YAAAAAA1:01001101", true) { }
    }

    public class Dali_SET_SCENE_13 : DaliObjectBase
    {
        public Dali_SET_SCENE_13() : base(DaliCommands.SET_SCENE_13, DaliCommandType.Configuration, "YAAAAAA1:01001101", true) { }
    }

    public class Dali_STORE_DTR_AS_SCENE_14 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_14() : base(DaliCommands.STORE_DTR_AS_SCENE_14, DaliCommandType.Configuration, "YAAAAAA1:01001110", true) { }
    }

    public class Dali_SET_SCENE_14 : DaliObjectBase
    {
        public Dali_SET_SCENE_14() : base(DaliCommands.SET_SCENE_14, DaliCommandType.Configuration, "YAAAAAA1:01001110", true) { }
    }

    /// <summary>
    /// Scene 15 gives 01001111 (79 decimal), the top of the 0100 block. Removing from a scene then
    /// starts at 0101.
    /// </summary>
    public class Dali_STORE_DTR_AS_SCENE_15 : DaliObjectBase
    {
        public Dali_STORE_DTR_AS_SCENE_15() : base(DaliCommands.STORE_DTR_AS_SCENE_15, DaliCommandType.Configuration, "YAAAAAA1:01001111", true) { }
    }

    public class Dali_SET_SCENE_15 : DaliObjectBase
    {
        public Dali_SET_SCENE_15() : base(DaliCommands.SET_SCENE_15, DaliCommandType.Configuration, "YAAAAAA1:01001111", true) { }
    }

    /// <summary>
    /// The remove-from-scene opcode has the form 0101nnnn, so scene 0 is 01010000 (80 decimal) and
    /// each later scene adds one.
    /// </summary>
    public class Dali_REMOVE_FROM_SCENE_0 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_0() : base(DaliCommands.REMOVE_FROM_SCENE_0, DaliCommandType.Configuration, "YAAAAAA1:01010000", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_1 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_1() : base(DaliCommands.REMOVE_FROM_SCENE_1, DaliCommandType.Configuration, "YAAAAAA1:01010001", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_2 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_2() : base(DaliCommands.REMOVE_FROM_SCENE_2, DaliCommandType.Configuration, "YAAAAAA1:01010010", true) { }
    }

    /// <summary>
    /// Scene 3 gives 0101 followed by 0011, so the pattern is 01010011, or 83 decimal.
    /// </summary>
    public class Dali_REMOVE_FROM_SCENE_3 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_3() : base(DaliCommands.REMOVE_FROM_SCENE_3, DaliCommandType.Configuration, "YAAAAAA1:01010011", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_4 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_4() : base(DaliCommands.REMOVE_FROM_SCENE_4, DaliCommandType.Configuration, "YAAAAAA1:01010100", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_5 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_5() : base(DaliCommands.REMOVE_FROM_SCENE_5, DaliCommandType.Configuration, "YAAAAAA1:01010101", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_6 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_6() : base(DaliCommands.REMOVE_FROM_SCENE_6, DaliCommandType.Configuration, "YAAAAAA1:01010110", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_7 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_7() : base(DaliCommands.REMOVE_FROM_SCENE_7, DaliCommandType.Configuration, "YAAAAAA1:01010111", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_8 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_8() : base(DaliCommands.REMOVE_FROM_SCENE_8, DaliCommandType.Configuration, "YAAAAAA1:01011000", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_9 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_9() : base(DaliCommands.REMOVE_FROM_SCENE_9, DaliCommandType.Configuration, "YAAAAAA1:01011001", true) { }
    }
    /// <summary>
    /// Scene 10 gives 01011010 (90 decimal). Each REMOVE_FROM_SCENE class has its own opcode and
    /// none is shared with another class.
    /// </summary>
    public class Dali_REMOVE_FROM_SCENE_10 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_10() : base(DaliCommands.REMOVE_FROM_SCENE_10, DaliCommandType.Configuration, "YAAAAAA1:01011010", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_11 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_11() : base(DaliCommands.REMOVE_FROM_SCENE_11, DaliCommandType.Configuration, "YAAAAAA1:01011011", true) { }
    }
    public class Dali_REMOVE_FROM_SCENE_12 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_12() : base(DaliCommands.REMOVE_FROM_SCENE_12, DaliCommandType.Configuration, "YAAAAAA1:01011100", true) { }
    }

    public class Dali_REMOVE_FROM_SCENE_13 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_13() : base(DaliCommands.REMOVE_FROM_SCENE_13, DaliCommandType.Configuration, "YAAAAAA1:01011101", true) { }
    }
    public class Dali_REMOVE_FROM_SCENE_14 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_14() : base(DaliCommands.REMOVE_FROM_SCENE_14, DaliCommandType.Configuration, "YAAAAAA1:01011110", true) { }
    }
    /// <summary>
    /// Scene 15 gives 01011111 (95 decimal), the last remove-from-scene code before the group
    /// block.
    /// </summary>
    public class Dali_REMOVE_FROM_SCENE_15 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_SCENE_15() : base(DaliCommands.REMOVE_FROM_SCENE_15, DaliCommandType.Configuration, "YAAAAAA1:01011111", true) { }
    }

    /// <summary>
    /// The add-to-group opcode has the form 0110nnnn, where the low four bits hold the group
    /// number. Group 0 gives 01100000, which is 96 decimal.
    /// </summary>
    public class Dali_ADD_TO_GROUP_0 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_0() : base(DaliCommands.ADD_TO_GROUP_0, DaliCommandType.Configuration, "YAAAAAA1:01100000", true) { }
    }
    public class Dali_ADD_TO_GROUP_1 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_1() : base(DaliCommands.ADD_TO_GROUP_1, DaliCommandType.Configuration, "YAAAAAA1:01100001", true) { }
    }
    public class Dali_ADD_TO_GROUP_2 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_2() : base(DaliCommands.ADD_TO_GROUP_2, DaliCommandType.Configuration, "YAAAAAA1:01100010", true) { }
    }
    public class Dali_ADD_TO_GROUP_3 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_3() : base(DaliCommands.ADD_TO_GROUP_3, DaliCommandType.Configuration, "YAAAAAA1:01100011", true) { }
    }
    public class Dali_ADD_TO_GROUP_4 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_4() : base(DaliCommands.ADD_TO_GROUP_4, DaliCommandType.Configuration, "YAAAAAA1:01100100", true) { }
    }
    public class Dali_ADD_TO_GROUP_5 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_5() : base(DaliCommands.ADD_TO_GROUP_5, DaliCommandType.Configuration, "YAAAAAA1:01100101", true) { }
    }
    public class Dali_ADD_TO_GROUP_6 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_6() : base(DaliCommands.ADD_TO_GROUP_6, DaliCommandType.Configuration, "YAAAAAA1:01100110", true) { }
    }
    /// <summary>
    /// Group 7 gives 0110 followed by 0111, so the pattern is 01100111, or 103 decimal.
    /// </summary>
    public class Dali_ADD_TO_GROUP_7 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_7() : base(DaliCommands.ADD_TO_GROUP_7, DaliCommandType.Configuration, "YAAAAAA1:01100111", true) { }
    }
    public class Dali_ADD_TO_GROUP_8 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_8() : base(DaliCommands.ADD_TO_GROUP_8, DaliCommandType.Configuration, "YAAAAAA1:01101000", true) { }
    }
    public class Dali_ADD_TO_GROUP_9 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_9() : base(DaliCommands.ADD_TO_GROUP_9, DaliCommandType.Configuration, "YAAAAAA1:01101001", true) { }
    }
    public class Dali_ADD_TO_GROUP_10 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_10() : base(DaliCommands.ADD_TO_GROUP_10, DaliCommandType.Configuration, "YAAAAAA1:01101010", true) { }
    }
    public class Dali_ADD_TO_GROUP_11 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_11() : base(DaliCommands.ADD_TO_GROUP_11, DaliCommandType.Configuration, "YAAAAAA1:01101011", true) { }
    }
    public class Dali_ADD_TO_GROUP_12 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_12() : base(DaliCommands.ADD_TO_GROUP_12, DaliCommandType.Configuration, "YAAAAAA1:01101100", true) { }
    }
    public class Dali_ADD_TO_GROUP_13 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_13() : base(DaliCommands.ADD_TO_GROUP_13, DaliCommandType.Configuration, "YAAAAAA1:01101101", true) { }
    }
    public class Dali_ADD_TO_GROUP_14 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_14() : base(DaliCommands.ADD_TO_GROUP_14, DaliCommandType.Configuration, "YAAAAAA1:01101110", true) { }
    }
    /// <summary>
    /// Group 15 gives 01101111 (111 decimal), and the remove-from-group block follows at 0111.
    /// </summary>
    public class Dali_ADD_TO_GROUP_15 : DaliObjectBase
    {
        public Dali_ADD_TO_GROUP_15() : base(DaliCommands.ADD_TO_GROUP_15, DaliCommandType.Configuration, "YAAAAAA1:01101111", true) { }
    }

    /// <summary>
    /// The remove-from-group opcode has the form 0111nnnn, so group 0 is 01110000 (112 decimal).
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_0 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_0() : base(DaliCommands.REMOVE_FROM_GROUP_0, DaliCommandType.Configuration, "YAAAAAA1:01110000", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_1 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_1() : base(DaliCommands.REMOVE_FROM_GROUP_1, DaliCommandType.Configuration, "YAAAAAA1:01110001", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_2 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_2() : base(DaliCommands.REMOVE_FROM_GROUP_2, DaliCommandType.Configuration, "YAAAAAA1:01110010", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_3 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_3() : base(DaliCommands.REMOVE_FROM_GROUP_3, DaliCommandType.Configuration, "YAAAAAA1:01110011", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_4 : DaliObjectBase
    {
        /// <summary>
        /// Group 4 gives 01110100, which is 116 decimal, following the same nibble rule.
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_4() : base(DaliCommands.REMOVE_FROM_GROUP_4, DaliCommandType.Configuration, "YAAAAAA1:01110100", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_5 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_5() : base(DaliCommands.REMOVE_FROM_GROUP_5, DaliCommandType.Configuration, "YAAAAAA1:01110101", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_6 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_6() : base(DaliCommands.REMOVE_FROM_GROUP_6, DaliCommandType.Configuration, "YAAAAAA1:01110110", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_7 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_7() : base(DaliCommands.REMOVE_FROM_GROUP_7, DaliCommandType.Configuration, "YAAAAAA1:01110111", true) { }
    }
    public class Dali_REMOVE_FROM_GROUP_8 : DaliObjectBase
    {
        public Dali_REMOVE_FROM_GROUP_8() : base(DaliCommands.REMOVE_FROM_GROUP_8, DaliCommandType.Configuration, "YAAAAAA1:01111000", true) { }
    }
    /// <summary>
    /// Group 9 gives 0111 followed by 1001, so the pattern is 01111001, or 121 decimal.
    /// </summary>
    public class Dali_REMOVE_FROM_GROUP_9 : DaliObjectBase
    {
        /// <summary>
        /// Like every Configuration entry in this file, this class passes true as its fourth
        /// constructor argument.
        /// </summary>
        public Dali_REMOVE_FROM_GROUP_9() : base(DaliCommands.REMOVE_FROM_GROUP_9, DaliCommandType.Configuration, "YAAAAAA1:01111001", true) { }
    }
}
