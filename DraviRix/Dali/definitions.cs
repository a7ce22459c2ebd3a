/*
 * Names the DALI address bytes and sorts DALI commands into categories. DaliAddress lays out 64
 * short addresses, 32 group addresses and two broadcast forms within one byte. DaliCommandType
 * gives the command categories as plain sequential integers.
 */
namespace DraviRix.Dali
{
    /// <summary>
    /// Each short address n is n shifted left by one, so SHORT_5 = 5 &lt;&lt; 1 = 0x0a. Group n is
    /// 0x80 plus 2n, so GROUP_3 = 0x80 + 6 = 0x86. The lowest bit is zero in every member except
    /// MASK.
    /// </summary>
    public enum DaliAddress : int
    {
        BROADCAST = 0xfe,
        /// <summary>
        /// Differs from BROADCAST (0xfe) only in bit 1.
        /// </summary>
        BROADCAST_UNADDRESSED = 0xfc,
        GROUP_0 = 0x80,
        GROUP_1 = 0x82,
        GROUP_2 = 0x84,
        GROUP_3 = 0x86,
        GROUP_4 = 0x88,
        GROUP_5 = 0x8a,
        GROUP_6 = 0x8c,
        GROUP_7 = 0x8e,
        GROUP_8 = 0x90,
        GROUP_9 = 0x92,
        GROUP_10 = 0x94,
        GROUP_11 = 0x96,
        GROUP_12 = 0x98,
        GROUP_13 = 0x9a,
        GROUP_14 = 0x9c,
        GROUP_15 = 0x9e,
        GROUP_16 = 0xa0,
        GROUP_17 = 0xa2,
        GROUP_18 = 0xa4,
        GROUP_19 = 0xa6,
        GROUP_20 = 0xa8,
        GROUP_21 = 0xaa,
        GROUP_22 = 0xac,
        GROUP_23 = 0xae,
        GROUP_24 = 0xb0,
        GROUP_25 = 0xb2,
        GROUP_26 = 0xb4,
        GROUP_27 = 0xb6,
        GROUP_28 = 0xb8,
        GROUP_29 = 0xba,
        GROUP_30 = 0xbc,
        GROUP_31 = 0xbe,
        SHORT_0 = 0x00,
        SHORT_1 = 0x02,
        SHORT_2 = 0x04,
        SHORT_3 = 0x06,
        SHORT_4 = 0x08,
        SHORT_5 = 0x0a,
        SHORT_6 = 0x0c,
        SHORT_7 = 0x0e,
        SHORT_8 = 0x10,
        SHORT_9 = 0x12,
        SHORT_10 = 0x14,
        SHORT_11 = 0x16,
        SHORT_12 = 0x18,
        SHORT_13 = 0x1a,
        SHORT_14 = 0x1c,
        SHORT_15 = 0x1e,
        SHORT_16 = 0x20,
        SHORT_17 = 0x22,
        SHORT_18 = 0x24,
        SHORT_19 = 0x26,
        SHORT_20 = 0x28,
        SHORT_21 = 0x2a,
        SHORT_22 = 0x2c,
        SHORT_23 = 0x2e,
        SHORT_24 = 0x30,
        SHORT_25 = 0x32,
        SHORT_26 = 0x34,
        SHORT_27 = 0x36,
        SHORT_28 = 0x38,
        SHORT_29 = 0x3a,
        SHORT_30 = 0x3c,
        SHORT_31 = 0x3e,
        SHORT_32 = 0x40,
        SHORT_33 = 0x42,
        SHORT_34 = 0x44,
        SHORT_35 = 0x46,
        SHORT_36 = 0x48,
        SHORT_37 = 0x4a,
        SHORT_38 = 0x4c,
        SHORT_39 = 0x4e,
        SHORT_40 = 0x50,
        SHORT_41 = 0x52,
        SHORT_42 = 0x54,
        SHORT_43 = 0x56,
        SHORT_44 = 0x58,
        SHORT_45 = 0x5a,
        SHORT_46 = 0x5c,
        SHORT_47 = 0x5e,
        SHORT_48 = 0x60,
        SHORT_49 = 0x62,
        SHORT_50 = 0x64,
        SHORT_51 = 0x66,
        SHORT_52 = 0x68,
        SHORT_53 = 0x6a,
        SHORT_54 = 0x6c,
        SHORT_55 = 0x6e,
        SHORT_56 = 0x70,
        SHORT_57 = 0x72,
        SHORT_58 = 0x74,
        SHORT_59 = 0x76,
        SHORT_60 = 0x78,
        SHORT_61 = 0x7a,
        SHORT_62 = 0x7c,
        SHORT_63 = 0x7e,
        /// <summary>
        /// Sets all eight bits, so unlike the address members its lowest bit is one.
        /// </summary>
        MASK = 0xff,
    }

    /// <summary>
    /// Members have no explicit values, so they number 0 to 11 in declaration order. Inserting or
    /// reordering members shifts the integer value of every member after the change.
    /// </summary>
    public enum DaliCommandType : int
    {
        ArcPowerControl,
        Configuration,
        Query,
        Control,
        EventMessage,
        DeviceControl,
        DeviceConfiguration,
        DeviceQuery,
        InstanceControl,
        InstanceConfiguration,
        InstanceQuery,
        Special,
    }
}
