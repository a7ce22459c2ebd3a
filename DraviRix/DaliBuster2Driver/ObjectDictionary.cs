/*
 * Holds the numeric identifiers that a caller pairs to address an operation on the device. Each
 * IID_ constant opens a group, and the OID_ constants listed after it until the next IID_ are
 * numbered from 0x00 within that group. Because OID values repeat across groups, an OID means
 * nothing without the IID it is sent with. All members are public const int, so their values are
 * copied into calling code at compile time, and changing one requires rebuilding every assembly
 * that uses it.
 */
namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Constants used to request an operation from the device.
    /// </summary>
    public static class ObjectDictionary
    {
        /// <summary>
        /// General service 
        /// </summary>
        public const int IID_SERVICE = 0x10;
        /// <summary>
        /// Fixed code indicating that this is DaliBuster. 
        /// </summary>
        public const int OID_APPLICATION = 0x00;
        /// <summary>
        /// A constant indicating the version of the firmware
        /// </summary>
        /// <remarks> Revision major : 5 bits, Revision minor :3 bits</remarks>
        public const int OID_VERSION = 0x01;
        /// <summary>
        /// Date of the build in unix format (epoch), little endian
        /// </summary>
        public const int OID_BUILD_DATE = 0x02;
        /// <summary>
        /// Locally modified includes modified files, and revisions without the tag.
        /// "unmodified"=0x00 and "modified"=0x01.
        /// </summary>
        public const int OID_LOCALLY_MODIFIED = 0x03;
        /// <summary>
        /// Indicates if debug-version is enabled. 
        /// "debug-version disabled"=0x00 and "debug-version enabled"=0x01.
        /// </summary>
        public const int OID_DEBUG_VERSION = 0x04;
        /// <summary>
        /// Indicates if hardware revision is lite 
        /// "NOT lite"=0x00 and "lite"=0x01.
        /// </summary>
        public const int OID_DALIBUSTER_LITE = 0x05;
        /// <summary>
        /// Hardware revision
        /// Hardware 1.0 is represented by 0x10
        /// Hardware 2.0 is represented by 0x20
        /// </summary>
        public const int OID_HARDWARE_REVISION = 0x06;
        /// <summary>
        /// Last object listed in the general service group; it continues the numbering after
        /// OID_HARDWARE_REVISION at 0x06.
        /// </summary>
        public const int OID_SOFTWARE_REVISION = 0x07;
        /// <summary>
        /// Numbering restarts here, so OID_CLOCKTICKDURATION has the same value, 0x00, as
        /// OID_APPLICATION; only the accompanying IID tells them apart.
        /// </summary>
        public const int IID_SERVICE_CONFIG = 0x11;
        public const int OID_CLOCKTICKDURATION = 0x00;
        public const int OID_DECODERTICKDURATION = 0x01;
        /// <summary>
        /// The plain, minimum and maximum TE values and the 2TE limits are five separate objects,
        /// 0x02 to 0x06, rather than one combined value.
        /// </summary>
        public const int OID_DECODER_TE = 0x02;
        public const int OID_DECODER_MIN_TE = 0x03;
        public const int OID_DECODER_MAX_TE = 0x04;
        public const int OID_DECODER_MIN_2TE = 0x05;
        public const int OID_DECODER_MAX_2TE = 0x06;
        public const int OID_ENCODER_TE = 0x07;
        public const int OID_GLITCH_FILTER = 0x08;
        public const int OID_DECODER_STOP_DETECTION_TE = 0x09;
        /// <summary>
        /// OID_ALL_QUEUES at 0x00 sits beside three single-queue objects whose names match the
        /// bitscope, framescope and log groups at 0x30, 0x50 and 0x60.
        /// </summary>
        public const int IID_SERVICE_QUEUES = 0x12;
        public const int OID_ALL_QUEUES = 0x00;
        public const int OID_BITSCOPE_QUEUE = 0x01;
        public const int OID_FRAMESCOPE_QUEUE = 0x02;
        public const int OID_LOG_QUEUE = 0x03;
        /// <summary>
        /// The diagnostic objects run without gaps from 0x00 to 0x13. The value 0x10 used below for
        /// OID_I2C_DIAGNOSTIC_STATUS equals IID_SERVICE, but the two are different kinds of
        /// identifier and cannot be swapped.
        /// </summary>
        public const int IID_SERVICE_DIAG = 0x13;
        public const int OID_DAC = 0x00;
        public const int OID_TRIGGER = 0x01;
        public const int OID_SLAVE_DAC_ENABLE = 0x02;
        public const int OID_DUT_RESET_ENABLE = 0x03;
        public const int OID_DUT_SSR_ENABLE = 0x04;
        public const int OID_DUT_RELAY_ENABLE = 0x05;
        public const int OID_CHANGE_DALI_TX_TO_FAST_NORMAL = 0x06;
        public const int OID_CHANGE_DALI_INVERTED_PIN = 0x07;
        public const int OID_READ_ZCD_DUT_VALUE = 0x08;
        public const int OID_ENABLE_ZCD_SYNCHED_SSR_ON_OFF =0x09;
        public const int OID_ENABLE_ZCD_MAINS_VALUE = 0x0A;
        public const int OID_TEST_RUNNING_LED_ON_OFF = 0x0B;
        public const int OID_LIGHTSENSOR_OVERFEED = 0x0C;
        public const int OID_DUT_LIVE_READ = 0x0D;
        public const int OID_ADC_CHANNEL_READ = 0x0E;
        public const int OID_READ_ZCD_DALI_VALUE = 0x0F;
        public const int OID_I2C_DIAGNOSTIC_STATUS = 0x10;
        public const int OID_ENABLE_ZCD_TIMER_IN_ZENTEVIKTESTER = 0x11;
        public const int OID_POWER_SWITCH_TICKS = 0x12;
        public const int OID_POWER_DALI_TICKS = 0x13;
        /// <summary>
        /// The firmware upgrade group has two objects, 0x00 and 0x01.
        /// </summary>
        public const int IID_SERVICE_FW_UPGRADE = 0x14;
        public const int OID_ISP_REQUEST = 0x00;
        public const int OID_CRP_LVL1 = 0x01;

        /// <summary>
        /// The power supply objects cover enable, voltage and current as three separate
        /// identifiers, 0x00 to 0x02.
        /// </summary>
        public const int IID_POWER_SUPPLY = 0x15;      
        public const int OID_POWER_SUPPLY_ENABLE = 0x00;   
        public const int OID_POWER_SUPPLY_VOLTAGE = 0x01;
        public const int OID_POWER_SUPPLY_CURRENT = 0x02;
        /// <summary>
        /// AWG Freestyle triggers.
        /// </summary>
        public const int IID_TRIGGER = 0x20;
        /// <summary>
        /// A count object at 0x00 also appears in the injector group (0x40) and the action group
        /// (0x80).
        /// </summary>
        public const int OID_NUMBER_OF_TRIGGERS = 0x00;
        
        /// <summary>
        /// No OID constants follow this IID. The same is true of IID_FREESTYLE_INJECTOR,
        /// IID_INJECTOR_START and IID_IDALI.
        /// </summary>
        public const int IID_TRIGGER_ENABLE = 0x21;
        /// <summary>
        /// Enable at 0x00 and read-queue at 0x01 use the same layout as the framescope and log
        /// groups. The bitscope group also has a sync object at 0x02.
        /// </summary>
        public const int IID_BITSCOPE = 0x30;
        public const int OID_BITSCOPE_ENABLE = 0x00;
        public const int OID_BITSCOPE_READ_QUEUE = 0x01;
        public const int OID_BITSCOPE_SYNC = 0x02;
        public const int IID_INJECTOR = 0x40;
        public const int OID_NUMBER_OF_INJECTORS = 0x00;
        public const int IID_FREESTYLE_INJECTOR = 0x41;
        public const int IID_INJECTOR_START = 0x42;
        public const int IID_FRAMESCOPE = 0x50;
        public const int OID_FRAMESCOPE_ENABLE = 0x00;
        public const int OID_FRAMESCOPE_READ_QUEUE = 0x01;
        public const int IID_LOG = 0x60;
        public const int OID_LOG_ENABLE = 0x00;
        public const int OID_LOG_READ_QUEUE = 0x01;
        public const int IID_IDALI = 0x70;
        /// <summary>
        /// Relays
        /// </summary>
        public const int IID_IRELAY = 0x71;
        /// <summary>
        /// A0 to A7 take 0x00 to 0x07 and B0 to B7 take 0x08 to 0x0F, so B3 is 0x08 + 3 = 0x0B. The
        /// second set lists B0 to B3 first, at 0x10 to 0x13, and then A0 to A7 at 0x14 to 0x1B. P0
        /// and P1 follow at 0x1C and 0x1D.
        /// </summary>
        public const int OID_IRELAY_RELAYS_A0 = 0x00;
        public const int OID_IRELAY_RELAYS_A1 = 0x01;
        public const int OID_IRELAY_RELAYS_A2 = 0x02;
        public const int OID_IRELAY_RELAYS_A3 = 0x03;
        public const int OID_IRELAY_RELAYS_A4 = 0x04;
        public const int OID_IRELAY_RELAYS_A5 = 0x05;
        public const int OID_IRELAY_RELAYS_A6 = 0x06;
        public const int OID_IRELAY_RELAYS_A7 = 0x07;
        public const int OID_IRELAY_RELAYS_B0 = 0x08;
        public const int OID_IRELAY_RELAYS_B1 = 0x09;
        public const int OID_IRELAY_RELAYS_B2 = 0x0A;
        public const int OID_IRELAY_RELAYS_B3 = 0x0B;
        public const int OID_IRELAY_RELAYS_B4 = 0x0C;
        public const int OID_IRELAY_RELAYS_B5 = 0x0D;
        public const int OID_IRELAY_RELAYS_B6 = 0x0E;
        public const int OID_IRELAY_RELAYS_B7 = 0x0F;
        public const int OID_IRELAY_RELAYS_2_B0 = 0x10;
        public const int OID_IRELAY_RELAYS_2_B1 = 0x11;
        public const int OID_IRELAY_RELAYS_2_B2 = 0x12;
        public const int OID_IRELAY_RELAYS_2_B3 = 0x13;
        public const int OID_IRELAY_RELAYS_2_A0 = 0x14;
        public const int OID_IRELAY_RELAYS_2_A1 = 0x15;
        public const int OID_IRELAY_RELAYS_2_A2 = 0x16;
        public const int OID_IRELAY_RELAYS_2_A3 = 0x17;
        public const int OID_IRELAY_RELAYS_2_A4 = 0x18;
        public const int OID_IRELAY_RELAYS_2_A5 = 0x19;
        public const int OID_IRELAY_RELAYS_2_A6 = 0x1A;
        public const int OID_IRELAY_RELAYS_2_A7 = 0x1B;
        public const int OID_IRELAY_RELAY_3_P0 = 0x1C;
        public const int OID_IRELAY_RELAY_3_P1 = 0x1D;
        /// <summary>
        /// Like the trigger and injector groups, the action group exposes a count at 0x00.
        /// </summary>
        public const int IID_ACTION = 0x80;
        public const int OID_NUMBER_OF_ACTIONS = 0x00;
        
        /// <summary>
        /// The drivers group at 0xA0 is declared before the AWG group at 0x90, so the file is not
        /// sorted by IID value.
        /// </summary>
        public const int IID_DRIVERS = 0xA0;  
        public const int OID_MCP23017_0 = 0x00;
        public const int OID_MCP23017_1 = 0x01;
        public const int OID_MCP23017_ADDR_READ = 0x02;
        public const int OID_MCP23017_ADDR_WRITE = 0x03;
        public const int OID_I2C_WRITE = 0x04;
        public const int OID_I2C_READ = 0x05;

    /// <summary>
    /// The five backward-frame marks are contiguous, so mark n uses 0x02 + n; for example, mark 5
    /// gives 0x07.
    /// </summary>
    public const int IID_AWG = 0x90;
        public const int OID_AWG = 0x00;
        public const int OID_AWG_WRITE_INDEX = 0x01;
        public const int OID_AWG_READ_INDEX = 0x02;
        public const int OID_MARK_BACKWARDFRAME1 = 0x03;
        public const int OID_MARK_BACKWARDFRAME2 = 0x04;
        public const int OID_MARK_BACKWARDFRAME3 = 0x05;
        public const int OID_MARK_BACKWARDFRAME4 = 0x06;
        public const int OID_MARK_BACKWARDFRAME5 = 0x07;
        /// <summary>
        /// The EEPROM slope and correction-factor values are each split into separate exponent and
        /// fraction objects, 0x0A to 0x0D, so setting one value takes both identifiers of its pair.
        /// </summary>
        public const int IID_ADC_DAC = 0xB0;
        public const int OID_TRIGGER_DAC_ADC = 0x00;
        public const int OID_TRIGGER_DAC_OUTPUT_DONE = 0x01;
        public const int OID_TRIGGER_ADC_TRIGGER = 0x02;
        public const int OID_TRIGER_GET_DAC_TIMESTAMP = 0x03;
        public const int OID_TRIGER_ADC_SNIFFING_REQUIRED = 0x04;
        public const int OID_TRIGER_ADC_START = 0x05;
        public const int OID_AWG_AS_IDALI = 0x06;
        public const int OID_CORRECT_MEAS_TRIGGER_PIN = 0x07;        
        public const int OID_REMOTE_FLUSHBULKDATA = 0x08;
        public const int OID_RESET_ADC_DATAREADY = 0x09;
        public const int OID_SLOPE_EXPONENT_INTO_EEPROM = 0x0A;        
        public const int OID_SLOPE_FRACTION_INTO_EEPROM = 0x0B;
        public const int OID_CORRECTIONFACTOR_EXPONENT_INTO_EEPROM = 0x0C;
        public const int OID_CORRECTIONFACTOR_FRACTION_INTO_EEPROM = 0x0D;
        public const int OID_CALIBRATED_FOR_ADC = 0x0E;
        public const int OID_CHANGE_EEPROM_ADDRESS = 0x0F;
        public const int OID_READ_MEAS_TRIGGER_PIN_STATUS = 0x10;
        public const int OID_READ_MEAS_DONE_PIN_STATUS = 0x11;

        /// <summary>
        /// Several names here echo the general service group, but the numbers do not match.
        /// OID_REMOTE_DALIBUSTER_LITE is 0x04 where OID_DALIBUSTER_LITE is 0x05, and the hardware
        /// revision is 0x05 here versus 0x06 there. A local OID therefore cannot be reused with
        /// this IID.
        /// </summary>
        public const int IID_REMOTE_SERVICE = 0xC0;
        public const int OID_REMOTE_APPLICATION = 0x00;
        public const int OID_REMOTE_VERSION = 0x01;
        public const int OID_REMOTE_BUILD_DATE = 0x02;
        public const int OID_REMOTE_LOCALLY_MODIFIED = 0x03;        
        public const int OID_REMOTE_DALIBUSTER_LITE = 0x04;
        public const int OID_REMOTE_HARDWARE_REVISION = 0x05;
        public const int OID_REMOTE_ADC_CHANNELNumber = 0x06;
        public const int OID_REMOTE_ADC_NUMBEROFSAMPLES = 0x07;
        public const int OID_REMOTE_ADC_SAMPLETIME = 0x08;
        public const int OID_REMOTE_DAC_ENABLE = 0x09;
        public const int OID_REMOTE_ADC_ENABLE = 0x0A;
        public const int OID_REMOTE_ADC_DIAGNOSTIC = 0x0B;
        public const int OID_REMOTE_DAC_DIAGNOSTIC = 0x0C;
        public const int OID_REMOTE_CORRECTTRIGGERPINS = 0x0D;        
        public const int OID_REMOTE_FREESTYLETRIGGER_DAC_ENABLE = 0x0E;
        /// <summary>
        /// The five freestyle trigger numbers are contiguous, so number n maps to 0x0E + n; for
        /// example, number 3 is 0x11.
        /// </summary>
        public const int OID_REMOTE_FREESTYLETRIGGER_NUMBER1 = 0x0F;
        public const int OID_REMOTE_FREESTYLETRIGGER_NUMBER2 = 0x10;
        public const int OID_REMOTE_FREESTYLETRIGGER_NUMBER3 = 0x11;
        public const int OID_REMOTE_FREESTYLETRIGGER_NUMBER4 = 0x12;
        public const int OID_REMOTE_FREESTYLETRIGGER_NUMBER5 = 0x13;

        /// <summary>
        /// The last group holds two objects, 0x00 and 0x01, both addressed under 0xD0.
        /// </summary>
        public const int IID_LOWCURRENTMEASURE_ADC = 0xD0;
        public const int OID_LOWCURRENTMEASURE_SET_CHANNEL_ON_CONFIGURATION_REGISTER = 0x00;
        public const int OID_READ_ON_CONVERSION_REGISTER = 0x01;
    }

}
