namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Register names of the tester's object dictionary as the I/O helpers use them (a register is
    /// an interface id of ObjectDictionary, a resource an object id inside it). The buffered sense
    /// inputs and the mirrored outputs are objects of the diagnostics interface, the latch is the
    /// relay interface.
    /// </summary>
    public class DaliBuster2CommStackBase
    {
        public enum RegBase
        {
            PI32Reg_Bufferd_R = ObjectDictionary.IID_SERVICE_DIAG,
            PI32Reg_Mirror_W = ObjectDictionary.IID_SERVICE_DIAG,
            PI32Reg_PDataH_R = ObjectDictionary.IID_SERVICE_DIAG,
            PI32Reg_Latch_W = ObjectDictionary.IID_IRELAY,
            PI32Reg_AsyncADCLow_R = ObjectDictionary.IID_REMOTE_SERVICE,
            PI32Reg_AsyncADCRate_W = ObjectDictionary.IID_REMOTE_SERVICE,
            PI55Reg_ADC_Ctrl_R = ObjectDictionary.IID_LOWCURRENTMEASURE_ADC,
            PI55Reg_ADC_QData_R = ObjectDictionary.IID_LOWCURRENTMEASURE_ADC,
        }

        /// <summary>
        /// The sampling-rate object takes the channel code; the low-bits object gives one sample,
        /// big-endian in its first two bytes.
        /// </summary>
        public enum ResourceName_AsynADC_Resource_t
        {
            ADCSamplingRate_Asynchronous = ObjectDictionary.OID_REMOTE_ADC_CHANNELNumber,
            ADCBitNumLow_Asynchronous = ObjectDictionary.OID_REMOTE_ADC_DIAGNOSTIC,
        }

        public enum ResourceName_PI32Reg_Buffered_Resource_t
        {
            GPA0_SENSE = ObjectDictionary.OID_READ_ZCD_DUT_VALUE,
            GPA3_SENSE = ObjectDictionary.OID_TEST_RUNNING_LED_ON_OFF,
            GPA4_SENSE = ObjectDictionary.OID_LIGHTSENSOR_OVERFEED,
            GPA5_SENSE = ObjectDictionary.OID_DUT_LIVE_READ,
            GPA7_SENSE = ObjectDictionary.OID_READ_ZCD_DALI_VALUE,
        }

        public enum ResourceName_PI32Reg_Mirror_Resource_t
        {
            GPF1 = ObjectDictionary.OID_TRIGGER,
            GPF3 = ObjectDictionary.OID_DUT_RESET_ENABLE,
            GPF4 = ObjectDictionary.OID_DUT_SSR_ENABLE,
            GPF6 = ObjectDictionary.OID_CHANGE_DALI_TX_TO_FAST_NORMAL,
            GPF7 = ObjectDictionary.OID_CHANGE_DALI_INVERTED_PIN,
            GPF9 = ObjectDictionary.OID_ENABLE_ZCD_SYNCHED_SSR_ON_OFF,
        }

        public enum ResourceName_PI32Reg_Bus_Latch_Resource_t
        {
            GPB1_2ndIOExpander = ObjectDictionary.OID_IRELAY_RELAYS_2_B1,
            GPB2_2ndIOExpander = ObjectDictionary.OID_IRELAY_RELAYS_2_B2,
            GPB3_2ndIOExpander = ObjectDictionary.OID_IRELAY_RELAYS_2_B3,
        }

        public enum ResourceName_SpA_SLOW_ADC_Resource_t
        {
            SLOWADC_Control = ObjectDictionary.OID_LOWCURRENTMEASURE_SET_CHANNEL_ON_CONFIGURATION_REGISTER,
        }
    }

    /// <summary>
    /// Interface ids the DALI adaptors address, named by what they drive.
    /// </summary>
    public static class DaliBuster2Device
    {
        public const byte FirmwareVersion = ObjectDictionary.IID_SERVICE;
        public const byte DALI_DCX = ObjectDictionary.IID_IDALI;
        public const byte DALI_DCX_STATUS = ObjectDictionary.IID_IDALI;
        public const byte DAC_SAMPLES = ObjectDictionary.IID_AWG;
        public const byte DAC_Config = ObjectDictionary.IID_ADC_DAC;
        public const byte Dali = ObjectDictionary.IID_REMOTE_SERVICE;
    }

    /// <summary>
    /// The channel byte of every address; the tester has only its local one.
    /// </summary>
    public static class DaliBuster2Channel
    {
        public const byte Local = 0;
    }

    /// <summary>
    /// Object ids the DALI adaptors use, each inside the DaliBuster2Device interface it goes with.
    /// The IDALI interface sends a raw frame at SEND_RAW_VALUE and answers at DALI_RESULT.
    /// AWG_START written to Dali starts the waveform generator at once; read from DAC_Config it is
    /// the generator's output-done flag (OID_TRIGGER_DAC_OUTPUT_DONE), as the freestyle injector
    /// polls it.
    /// </summary>
    public enum DaliBuster2OBJ
    {
        HardwareType_identification = ObjectDictionary.OID_APPLICATION,
        ExternalPower_status = ObjectDictionary.OID_DALIBUSTER_LITE,
        SEND_RAW_VALUE = 0x00,
        DALI_RESULT = 0x01,
        DALI_DCX_STATUS_ERROR = 0x02,
        AWG_SAMPLES = ObjectDictionary.OID_AWG,
        AWG_PATTERNS = ObjectDictionary.OID_AWG_WRITE_INDEX,
        AWG_CYCLES = ObjectDictionary.OID_AWG_READ_INDEX,
        AWG_CONTROL = ObjectDictionary.OID_TRIGER_GET_DAC_TIMESTAMP,
        AWG_REPEAT = ObjectDictionary.OID_TRIGGER_ADC_TRIGGER,
        CloseLoopStatus = ObjectDictionary.OID_AWG_AS_IDALI,
        AWG_START = 0x01,
        DALI_BLANK_VALUE = ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC,
        AWG_TRIGGER_ENABLE = ObjectDictionary.OID_REMOTE_FREESTYLETRIGGER_DAC_ENABLE,
    }

    /// <summary>
    /// The waveform generator's state, read at IID_ADC_DAC object OID_TRIGGER_DAC_OUTPUT_DONE.
    /// </summary>
    public enum AWGStatus
    {
        Idle = 0,
        IdleWaitingForOutput = 1,
    }
}
