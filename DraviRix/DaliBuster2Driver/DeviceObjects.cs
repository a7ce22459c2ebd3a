using System.Runtime.InteropServices;
using DraviRix.Generic;

namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// The records written to and read from the tester's objects. Like ObjDaliFrame_t they are
    /// packed to the byte, in field order, and Serialize gives that wire layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjAction_t
    {
        public byte ActionSpec;
        public uint ActionParam;
        public uint ActionDeferTime;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// Action holds up to three action ids, 0xFF for an empty slot. Arm is 1 while the trigger
    /// waits for its frame; it fires once and then stays disarmed until armed again.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjTrigger_t
    {
        public byte ErrorCode;
        public byte NumberOfBits;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Bits;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] BitMask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Action;
        public byte Arm;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjTriggerEnable_t
    {
        public byte Enable;

        public ObjTriggerEnable_t(bool enable)
        {
            Enable = (byte)(enable ? 1 : 0);
        }

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// Data holds numBits bi-phase half-bit levels, most significant first and 1 for high (see
    /// DaliBuster2Utils.CreateBiPhaseArray), each timeTE clock ticks long; the tester sends the
    /// start bit before them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjInjector_t
    {
        public ushort timeTE;
        public uint startDelay;
        public uint repeat;
        public uint inter_inj_time;
        public byte numBits;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public byte[] Data;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjInjectorStart_t
    {
        public byte InjectorId;

        public ObjInjectorStart_t(byte injectorId)
        {
            InjectorId = injectorId;
        }

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjFreestyleInjectorParams_t
    {
        public ushort numBytes;
        public uint inter_inj_time;
        public uint repeat;
        public uint startDelay;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// One packet of freestyle elements: bit 7 of each byte is the level, the rest its length in
    /// clock ticks. Packet n holds elements 50n onward.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjFreestyleInjectorData_t
    {
        public byte packetNumber;
        public byte NumberOfBytes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] Data;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// A chunk of DAC samples, one per microsecond, appended at the waveform's write index.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AWG_t
    {
        public byte sample_number;
        public byte number_of_samples;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public ushort[] samples;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// The sample range of a waveform that a StartFreeStyleInjectorWithAWG action plays as a
    /// backward frame; frames 1 to 5 each have their own object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MarkBackWardFrame1_t
    {
        public uint StartOfFrame;
        public uint EndOfFrame;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MarkBackWardFrame2_t
    {
        public uint StartOfFrame;
        public uint EndOfFrame;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MarkBackWardFrame3_t
    {
        public uint StartOfFrame;
        public uint EndOfFrame;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MarkBackWardFrame4_t
    {
        public uint StartOfFrame;
        public uint EndOfFrame;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MarkBackWardFrame5_t
    {
        public uint StartOfFrame;
        public uint EndOfFrame;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// A raw frame for the IDALI interface: count half-bit levels, most significant bit first,
    /// 1 for high, starting with the start bit and ending on idle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjIDaliWriteRequest
    {
        public byte count;
        public ushort wait_for_answer_time;
        public byte send_twice;
        public uint send_twice_time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] data;

        public byte[] Serialize() { return Serialization.Serialize(this); }
    }

    /// <summary>
    /// result: 0 waiting, 1 answered (answer holds the byte), 2 no reply, 3 framing error, 4 wrong
    /// number of bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjIDaliResultRequest
    {
        public byte result;
        public byte answer;
    }

    /// <summary>
    /// One bitscope record: the time of an edge in microseconds and the level after it, 1 high.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjEdge_t
    {
        public ulong Timestamp;
        public byte Edge;
    }

    /// <summary>
    /// Calibration memory location of one calibrated value (see Segment01_NonCriticalParameters_t).
    /// </summary>
    public struct addressesOnEepromForCalibratedComponents
    {
        public AddressSegmentOnEEPROM_t Address;
    }
}
