/*
 * Windows Forms dialog that calibrates a DaliBuster2 device by switching its supply, polarity,
 * reference and waveform relays, writing DAC codes, reading its fast and slow ADCs and fitting
 * straight lines to operator multimeter readings. When the form loads, every stored slope and
 * correction pair is read from the device EEPROM into static fields. The set and measure helpers
 * convert between physical units and DAC or ADC codes through those fields, so their numbers only
 * mean something after that load succeeds. Picking an entry in the combo box runs the voltage or
 * current routine. Each routine collects value-type points into lists and hands them to
 * least-squares helpers, which empty the list and return one fitted element.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DraviRix.Dali;
using DraviRix.Utilities;
using DraviRix.DaliBuster2;
using DraviRix.Generic;
using DraviRix.DaliBuster2Driver;



namespace DraviRix.UI_Elements
{
    public partial class Dalibuster2Calibration : Form
    {
        /// <summary>
        /// Slope and correction for the voltage DAC, filled by RetriveCalibratedValuesFromEEPROM.
        /// These and all the other pairs below are static, so every instance of the form shares
        /// them. They stay 0 until the EEPROM read reaches their group. SetVoltage and
        /// SetDefaultVoltageAndCurrent turn volts into a code as (volts + correction) / slope.
        /// </summary>
        protected static double slopereadfromEEPROM_DAC_Voltage = 0;
        protected static double CorrectionreadfromEEPROM_DAC_Voltage = 0;
        /// <summary>
        /// Current DAC pair, used by SetCurrent and SetDefaultVoltageAndCurrent as (mA -
        /// correction) / slope. The correction is subtracted here, while the voltage pair above
        /// adds it, so the two conversions are not interchangeable.
        /// </summary>
        protected static double slopereadfromEEPROM_DAC_Current = 0;
        protected static double CorrectionreadfromEEPROM_DAC_Current = 0;
        //IF THE CHANNEL IS POWER SUPPLY USE THIS.
        protected static double slopereadfromEEPROM_ADC_CurrentPowerSupply = 0;
        protected static double CorrectionreadfromEEPROM_ADC_CurrentPowerSupply = 0;
        //IF THE CHANNEL IS AWG USE THIS .
        protected static double slopereadfromEEPROM_ADC_CurrentAWG = 0;
        protected static double CorrectionreadfromEEPROM_ADC_CurrentAWG = 0;
        /// <summary>
        /// Two slow-ADC pairs, one per low-current range. MeasureLowCurrent0_120uAUsingSlowADC uses
        /// the 0_100uA pair and MeasureLowCurrent0_12mAUsingSlowADC uses the 0_12mA pair, each
        /// computing slope * code + correction.
        /// </summary>
        protected static double slopereadfromEEPROM_ADC_LowCurrent_0_100uA = 0;
        protected static double CorrectionreadfromEEPROM_ADC_LowCurrent_0_100uA = 0;
        protected static double slopereadfromEEPROM_ADC_LowCurrent_0_12mA = 0;
        protected static double CorrectionreadfromEEPROM_ADC_LowCurrent_0_12mA = 0;
        /// <summary>
        /// Temperature and light pairs are loaded along with the rest. A missing status on either
        /// group still fails the whole load, so the form closes even though the voltage and current
        /// routines do not read them.
        /// </summary>
        protected static double slopereadfromEEPROM_Temperature_ONboardADC = 0;
        protected static double CorrectionreadfromEEPROM_Temperature_ONboardADC = 0;
        protected static double slopereadfromEEPROM_LightSensor_FastADC = 0;
        protected static double CorrectionreadfromEEPROM_LightSensor_FastADC = 0;
        /// <summary>
        /// Pair for reading DALI bus voltage. MeasureDALIVoltageUsingFastADC computes slope * code
        /// - correction.
        /// </summary>
        protected static double slopereadfromEEPROM_DALI_Voltage_FastADC = 0;
        protected static double CorrectionreadfromEEPROM_DALI_Voltage_FastADC = 0;
        /// <summary>
        /// Pair for the AWG DAC, applied in the opposite direction to the other DAC pairs.
        /// SetDALIVoltageWithAWGCircuit computes volts * slope + correction to get a code instead
        /// of dividing by the slope.
        /// </summary>
        protected static double slopereadfromEEPROM_DALI_Voltage_FastDAC_AWG = 0;
        protected static double CorrectionreadfromEEPROM_DALI_Voltage_FastDAC_AWG = 0;
        /// <summary>
        /// Device identifier shared by all the static helpers. Every register access goes through
        /// DaliBuster2CommStack.Instance(deviceId). The constructor overwrites the initial 255, and
        /// constructing a second form overwrites it again for every instance.
        /// </summary>
        static int deviceId = 255;
        /// <summary>
        /// Driver object created in the constructor and used for the DaliPowerSupply voltage,
        /// current and AWG writes. Like deviceId it is static, so the most recently constructed
        /// form's object is the one every method uses.
        /// </summary>
        public static DraviRix.DaliBuster2.DaliBuster2 buster = null;
        /// <summary>
        /// Register numbers inside the EEPROM module. A read writes an entry ID to
        /// REG_EEPROM_Address (15) and then either checks REG_EEPROM_Status (14) for a group or
        /// reads the address back for an entry. The value is then taken from one of four data
        /// registers: 10 and 11 hold the slope and its decimal index, and 12 and 13 hold the
        /// correction and its decimal index.
        /// </summary>
        private const byte REG_EEPROM_Output = 10;
        private const byte REG_EEPROM_Index = 11;
        private const byte REG_EEPROM_Output_AlternateRegister = 12;
        private const byte REG_EEPROM_Index_AlternateRegister = 13;
        private const byte REG_EEPROM_Status = 14;
        private const byte REG_EEPROM_Address = 15;
        /// <summary>
        /// Each relay number is a register address on the DigitalOutputIC module. ConnectRelay
        /// writes 1 and DisconnectRelay writes 0 to the register with that number. Changing a value
        /// here therefore retargets the hardware write.
        /// </summary>
        public enum DaliBuster2_relays
        {
            RelayMAINS_ON_DALI = 0,
            RelayDALIReference = 1,
            RelayDALIArbitraryWaveformGenerator = 2,
            RelayDALIMeasureVoltage = 3,
            RelayInternalPowerSupply = 4,
            RelayDALIPolarity = 5,
            RelayLampDisconnect = 7,
            RelayLowCurrentMeasure = 28,
            RelayLowCurrentMeasureRange = 29
        }

        /// <summary>
        /// Result codes returned by the set, measure and EEPROM helpers. Success is 0 and every
        /// failure is negative, and callers compare against ALL_OK_SET rather than testing for a
        /// particular failure.
        /// </summary>
        public enum DB2_SpecificErrors
        {
            ALL_OK_SET = 0,
            DB2_NOT_CONNECTED = -1,
            GENERAL_ERROR = -2,
            OUTOFRANGE_INPUT_VALUE = -3,
            NO_MAINS_VOLTAGE = -4
        }

        /// <summary>
        /// Opens the device before the form is shown. dali must implement IDaliBuster2Dali, because
        /// otherwise the as cast yields null and reading DeviceId throws. Calibration values are
        /// not read here but in the Load handler, which runs later.
        /// </summary>
        public Dalibuster2Calibration(IDali dali)
        {
            InitializeComponent();
            deviceId = (dali as IDaliBuster2Dali).DeviceId;
            // A new DaliBuster2 is built for this device on every construction, and it replaces
            // the static buster used by all instances.
            buster = new DraviRix.DaliBuster2.DaliBuster2(deviceId);
            if (buster != null)
            {
                // If Start reports failure, the driver is stopped again and the constructor
                // carries on. Nothing records the failure, so the form still opens and its Load
                // handler still tries the EEPROM read.
                if (buster.Start())
                {

                }
                else
                {
                    buster.Stop();
                }
                
            }
           
        }
        /// <summary>
        /// Blocking delay placed between relay and DAC writes so that each change settles before
        /// the next. The calibration routines run from the combo-box handler, so every Wait also
        /// freezes the form for its full length.
        /// </summary>
        public static void Wait(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
        #region   Digital outputs Function Relays
        /// <summary>
        /// Returns the device to a neutral state. After confirming that the device is a DaliBuster2
        /// speaking protocol 1, it clears the AWG control signal, opens all nine relays one at a
        /// time with 250 ms gaps, and then zeroes the supply voltage, supply current and AWG
        /// voltage. If the identity check fails it returns false without touching any output.
        /// Otherwise it returns true, and the results of the individual writes do not change that.
        /// </summary>
        public static bool DisconnectAllRelays()
        {
            string i_deviceType;
            byte i_Versionrevision;
            // Identity check, part one: the DeviceId string register of the dcb module must read
            // exactly DaliBuster2, compared case-sensitively.
            DaliBuster2CommStack.Instance((byte)deviceId).ReadString((byte)DaliBuster2Driver.ModuleAddresses_t.dcb, (byte)0, (byte)DaliBuster2Driver.DCBRegisterAddress_t.DeviceId, out i_deviceType);
            if ("DaliBuster2" == i_deviceType)
            {
                // A matching name is not enough. The protocol ID byte must also be 1, and a device
                // reporting any other protocol gets the same warning and a false return.
                DaliBuster2CommStack.Instance((byte)deviceId).ReadByte((byte)DaliBuster2Driver.ModuleAddresses_t.dcb, (byte)0, (byte)DaliBuster2Driver.DCBRegisterAddress_t.DB2_protocol_ID, out i_Versionrevision);
                if (i_Versionrevision != 1)
                {
                    MessageBox.Show("This is ONLY for DALIBUSTER-2 and not anyother device !!", "Check what is connected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            else
            {
                MessageBox.Show("This is ONLY for DALIBUSTER-2 and not anyother device !!", "Check what is connected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // The AWG control signal on the ao_dali module is cleared before the AWG relay opens,
            // which is the same order DisconnectRelay uses for that relay.
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.ao_dali, (byte)0, (byte)ArbitraryVoltageGeneratorRegistermap_t.ControlSignalsAddress, (byte)0);
            // Ten 250 ms pauses, one after the control write and one after each relay, add up to
            // 2.5 s before the supply is touched.
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayDALIMeasureVoltage, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayDALIPolarity, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayDALIReference, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayInternalPowerSupply, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayLampDisconnect, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayLowCurrentMeasure, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayLowCurrentMeasureRange, (byte)0);
            Wait(250);
            DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)DaliBuster2_relays.RelayMAINS_ON_DALI, (byte)0);
            Wait(250);
            // The supply outputs are zeroed only after every relay is open. The two 500 ms waits
            // separate the voltage, current and AWG writes, which brings the whole call to about
            // 3.5 s.
            buster.DaliPowerSupply.Voltage = (ushort)0;
            Wait(500);
            buster.DaliPowerSupply.Current = (ushort)0;
            Wait(500);
            buster.DaliPowerSupply.VoltageAWG = 0;


            return true;
        }
        /// <summary>
        /// Opens one relay. For the AWG relay the ao_dali control signal is cleared first, so the
        /// waveform output is off before its path is switched. The return value comes from the
        /// relay write only, not from the control write.
        /// </summary>
        public static bool DisconnectRelay(DaliBuster2_relays relaynumber)
        {
            if (relaynumber == DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator)
            {
                DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.ao_dali, (byte)0, (byte)ArbitraryVoltageGeneratorRegistermap_t.ControlSignalsAddress, (byte)0);//wfg switch
            }
            return DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)relaynumber, (byte)0);//relay farm in digital output section
        }
        /// <summary>
        /// Closes one relay. For the AWG relay the control signal is set to 1 before the relay
        /// register is written, so both are on when the call returns. SetDALIVoltageWithAWGCircuit
        /// depends on this when it connects that relay.
        /// </summary>
        public static bool ConnectRelay(DaliBuster2_relays relaynumber)
        {
            if (relaynumber == DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator)
            {
                DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.ao_dali, (byte)0, (byte)ArbitraryVoltageGeneratorRegistermap_t.ControlSignalsAddress, (byte)1);//wfg switch
            }
            return DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.DigitalOutputIC, (byte)0, (byte)relaynumber, (byte)1);//relay farm in digital output section
        }
        #endregion
        #region Fetching calibration values from the eeprom
        /// <summary>
        /// Loads ten calibration pairs into the static fields, one group at a time in a fixed
        /// order. For each group it writes the group ID and requires the status byte to read 1. It
        /// then fetches four words: slope, slope index, correction and correction index, and stores
        /// each value as word / 10^index. The first group whose status is not 1 ends the call with
        /// GENERAL_ERROR, leaving earlier groups updated and later ones at their previous values.
        /// </summary>
        public static DB2_SpecificErrors RetriveCalibratedValuesFromEEPROM()
        {
            // Seeded with 0xFF. Every read-back below overwrites it before it is compared.
            ushort i_AddressReadBack = 0xFF;
            // One address holder is reused for every group and entry, and only its Address changes
            // between register writes.
            addressesOnEepromForCalibratedComponents i_s_CalibrationAddress = new addressesOnEepromForCalibratedComponents();
            try
            {
                byte i_Status = 0;
                /////////////////////////////////////////////////////////////SLOPES ADDRESSES
                //retriving slope from the EEPROM
                ushort i_CalVal_DAC_StageSlope = 0;
                // These locals start at 0, so a word whose address read-back does not match stays
                // 0. A slope word of 0 gives a stored value of 0. An index of 0 leaves the word
                // unscaled, since 10^0 is 1.
                ushort i_CalVal_DAC_StageIndex = 0;
                ushort i_CalVal_DAC_StageCorrection = 0;
                ushort i_CalVal_DAC_StageCorrectionIndex = 0;
                // Writing the group ID first and then reading REG_EEPROM_Status tells whether the
                // group is present. Only a status of 1 lets the four entry reads go ahead.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurement);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputVoltage);
                    // Each entry read writes the entry ID, reads the address register back, and
                    // reads the data only when the device echoes the same ID. This keeps a value
                    // belonging to a different entry from being taken.
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        // The slope word comes from REG_EEPROM_Output, its index from
                        // REG_EEPROM_Index, and the correction and its index from the two
                        // alternate registers, so each of the four words has its own data
                        // register.
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_DAC_StageSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputVoltage_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_DAC_StageIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputVoltage_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_DAC_StageCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputVoltage_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_DAC_StageCorrectionIndex);
                    }
                    // Example: a slope word of 12345 with index 4 gives 12345 / 10^4 = 1.2345, and
                    // a correction word of 50 with index 2 gives 0.5. All four words are unsigned,
                    // so stored values are never negative. The sign comes from the formula that
                    // uses them: added in SetVoltage, subtracted in SetCurrent and in the fast-ADC
                    // readers.
                    slopereadfromEEPROM_DAC_Voltage = (i_CalVal_DAC_StageSlope / Math.Pow(10.0, (double)i_CalVal_DAC_StageIndex));
                    CorrectionreadfromEEPROM_DAC_Voltage = (i_CalVal_DAC_StageCorrection / Math.Pow(10.0, (double)i_CalVal_DAC_StageCorrectionIndex));
                }
                else
                {
                    // Returning here stops the load, so the current, ADC, temperature, light and
                    // DALI groups that follow are never read on this call.
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }

                ushort i_CalVal_DAC_CurrentSlope = 0;
                ushort i_CalVal_DAC_CurrentIndex = 0;
                ushort i_CalVal_DAC_CurrentCorrection = 0;
                ushort i_CalVal_DAC_CurrentCorrectionIndex = 0;
                // Same pattern for the current DAC: group ID, status check, then four entries
                // under the ID_DACOutputCurrent names.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_OutputCurrentMeasurement);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputCurrent);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_DAC_CurrentSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputCurrent_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_DAC_CurrentIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputCurrent_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_DAC_CurrentCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DACOutputCurrent_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_DAC_CurrentCorrectionIndex);
                    }
                    // These two values feed SetCurrent and SetDefaultVoltageAndCurrent.
                    slopereadfromEEPROM_DAC_Current = (i_CalVal_DAC_CurrentSlope / Math.Pow(10.0, (double)i_CalVal_DAC_CurrentIndex));
                    CorrectionreadfromEEPROM_DAC_Current = (i_CalVal_DAC_CurrentCorrection / Math.Pow(10.0, (double)i_CalVal_DAC_CurrentCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }

                ushort i_CalVal_MainsFastADC_CurrentSlope = 0;
                ushort i_CalVal_MainsFastADC_CurrentIndex = 0;
                ushort i_CalVal_MainsFastADC_CurrentCorrection = 0;
                ushort i_CalVal_MainsFastADC_CurrentCorrectionIndex = 0;
                // Power-supply current on the fast ADC. The group ID is ID_ADCOutputCurrent, while
                // its four entries are stored under ID_FastADCChannel1.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCOutputCurrent);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel1);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_MainsFastADC_CurrentSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel1_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_MainsFastADC_CurrentIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel1_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_MainsFastADC_CurrentCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel1_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_MainsFastADC_CurrentCorrectionIndex);
                    }
                    // Read later by MeasurePowerSupplyCurrentusingFastADC as slope * code -
                    // correction.
                    slopereadfromEEPROM_ADC_CurrentPowerSupply = (i_CalVal_MainsFastADC_CurrentSlope / Math.Pow(10.0, (double)i_CalVal_MainsFastADC_CurrentIndex));
                    CorrectionreadfromEEPROM_ADC_CurrentPowerSupply = (i_CalVal_MainsFastADC_CurrentCorrection / Math.Pow(10.0, (double)i_CalVal_MainsFastADC_CurrentCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }

                ushort i_CalVal_ADCAWGCurrentSlope = 0;
                ushort i_CalVal_ADCAWG_CurrentIndex = 0;
                ushort i_CalVal_ADCAWG_CurrentCorrection = 0;
                ushort i_CalVal_ADCAWG_CurrentCorrectionIndex = 0;
                // AWG current group, whose entries are stored under ID_FastADCChannel2 and read by
                // MeasureAWGCurrentUsingFastADC.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCOutputCurrentAWG);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel2);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_ADCAWGCurrentSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel2_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_ADCAWG_CurrentIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel2_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_ADCAWG_CurrentCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_FastADCChannel2_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_ADCAWG_CurrentCorrectionIndex);
                    }
                    slopereadfromEEPROM_ADC_CurrentAWG = (i_CalVal_ADCAWGCurrentSlope / Math.Pow(10.0, (double)i_CalVal_ADCAWG_CurrentIndex));
                    CorrectionreadfromEEPROM_ADC_CurrentAWG = (i_CalVal_ADCAWG_CurrentCorrection / Math.Pow(10.0, (double)i_CalVal_ADCAWG_CurrentCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }



                ushort i_CalVal_ADC0_100uACurrentSlope = 0;
                ushort i_CalVal_ADC0_100uACurrent_Index = 0;
                ushort i_CalVal_ADC0_100uACurrentCorrection = 0;
                ushort i_CalVal_ADC0_100uACurrentCorrectionIndex = 0;
                // Low-current group for 0..100 uA on the slow ADC. The result feeds the helper
                // named 0_120uA.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCLowCurrent_0_100uA);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_100uA);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_ADC0_100uACurrentSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_100uA_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_ADC0_100uACurrent_Index);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_100uA_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_ADC0_100uACurrentCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_100uA_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_ADC0_100uACurrentCorrectionIndex);
                    }
                    slopereadfromEEPROM_ADC_LowCurrent_0_100uA = (i_CalVal_ADC0_100uACurrentSlope / Math.Pow(10.0, (double)i_CalVal_ADC0_100uACurrent_Index));
                    CorrectionreadfromEEPROM_ADC_LowCurrent_0_100uA = (i_CalVal_ADC0_100uACurrentCorrection / Math.Pow(10.0, (double)i_CalVal_ADC0_100uACurrentCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }


                ushort i_CalVal_ADC0_12mACurrentSlope = 0;
                ushort i_CalVal_ADC0_12mACurrent_Index = 0;
                ushort i_CalVal_ADC0_12mACurrentCorrection = 0;
                ushort i_CalVal_ADC0_12mACurrentCorrectionIndex = 0;
                // Low-current group for 0..12 mA on the slow ADC.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCLowCurrent_0_12mA);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_12mA);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_ADC0_12mACurrentSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_12mA_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_ADC0_12mACurrent_Index);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_12mA_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_ADC0_12mACurrentCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_SlowADC0_12mA_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_ADC0_12mACurrentCorrectionIndex);
                    }
                    // After its four entries this group writes its group ID again and writes 1 to
                    // the status register. This is the only write to REG_EEPROM_Status in this
                    // method, and it happens before the values are converted.
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCLowCurrent_0_12mA);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, (byte)1);


                    slopereadfromEEPROM_ADC_LowCurrent_0_12mA = (i_CalVal_ADC0_12mACurrentSlope / Math.Pow(10.0, (double)i_CalVal_ADC0_12mACurrent_Index));
                    CorrectionreadfromEEPROM_ADC_LowCurrent_0_12mA = (i_CalVal_ADC0_12mACurrentCorrection / Math.Pow(10.0, (double)i_CalVal_ADC0_12mACurrentCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                /////////////////////////////////////////////////////////////// end if SLOPES ADDRESSES
                /////////////////////////////////////////////////////TEMPERATURE MEASURMETN ADDRESSES
                //retriving slope from the EEPROM
                ushort i_CalVal_Temp_ONboardADCSlope = 0;
                ushort i_CalVal_Temp_ONboardADC_Index = 0;
                ushort i_CalVal_Temp_ONboardADCCorrection = 0;
                ushort i_CalVal_Temp_ONboardADCCorrectionIndex = 0;
                // Temperature group, read the same way. A status other than 1 here also ends the
                // load with GENERAL_ERROR.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_TemperatureMeasurement);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCTemperature);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_Temp_ONboardADCSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCTemperature_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_Temp_ONboardADC_Index);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCTemperature_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_Temp_ONboardADCCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_ADCTemperature_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_Temp_ONboardADCCorrectionIndex);
                    }
                    slopereadfromEEPROM_Temperature_ONboardADC = (i_CalVal_Temp_ONboardADCSlope / Math.Pow(10.0, (double)i_CalVal_Temp_ONboardADC_Index));
                    CorrectionreadfromEEPROM_Temperature_ONboardADC = (i_CalVal_Temp_ONboardADCCorrection / Math.Pow(10.0, (double)i_CalVal_Temp_ONboardADCCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                /////////////////////////////////////////////////////end of TEMPERATURE MEASURMETN ADDRESSES
                ////////////////////////////////////////////////////////////LIGHTSENSOR MEASURMETN ADDRESSES
                //retriving slope from the EEPROM
                ushort i_CalVal_LightSensor_FastADCSlope = 0;
                ushort i_CalVal_LightSensor_FastADC_Index = 0;
                ushort i_CalVal_LightSensor_FastADCCorrection = 0;
                ushort i_CalVal_LightSensor_FastADCCorrectionIndex = 0;
                // Light sensor group, whose entries are stored under the ID_LightSensor_FastADC
                // names.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_LightSensor);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_LightSensor_FastADC);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out i_CalVal_LightSensor_FastADCSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_LightSensor_FastADC_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out i_CalVal_LightSensor_FastADC_Index);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_LightSensor_FastADC_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out i_CalVal_LightSensor_FastADCCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_LightSensor_FastADC_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out i_CalVal_LightSensor_FastADCCorrectionIndex);
                    }
                    slopereadfromEEPROM_LightSensor_FastADC = (i_CalVal_LightSensor_FastADCSlope / Math.Pow(10.0, (double)i_CalVal_LightSensor_FastADC_Index));
                    CorrectionreadfromEEPROM_LightSensor_FastADC = (i_CalVal_LightSensor_FastADCCorrection / Math.Pow(10.0, (double)i_CalVal_LightSensor_FastADCCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                ////////////////////////////////////LIGHT SENSOR   END

                //////////////////////////////
                //        DALI ADC
                //////////////////////////////
                ushort DALIVoltageFastADCSlope = 0;
                ushort DALIVoltageFastADCIndex = 0;
                ushort DALIVoltageFastADCCorrection = 0;
                ushort DALIVoltageFastADCCorrectionIndex = 0;
                // DALI voltage group on the fast ADC, whose pair MeasureDALIVoltageUsingFastADC
                // uses.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementADC);
                i_Status = 0;
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastADC);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out DALIVoltageFastADCSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastADC_StageIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out DALIVoltageFastADCIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastADC_StageCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out DALIVoltageFastADCCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastADC_StageCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out DALIVoltageFastADCCorrectionIndex);
                    }
                    slopereadfromEEPROM_DALI_Voltage_FastADC = (DALIVoltageFastADCSlope / Math.Pow(10.0, (double)DALIVoltageFastADCIndex));
                    CorrectionreadfromEEPROM_DALI_Voltage_FastADC = (DALIVoltageFastADCCorrection / Math.Pow(10.0, (double)DALIVoltageFastADCCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                //////////////////////////////
                //        DALI AWG
                //////////////////////////////
                ushort DALIVoltageFastDAC_AWGSlope = 0;
                ushort DALIVoltageFastDAC_AWGIndex = 0;
                ushort DALIVoltageFastDAC_AWGCorrection = 0;
                ushort DALIVoltageFastDAC_AWGCorrectionIndex = 0;
                // Last group, for the AWG DAC. The call reaches ALL_OK_SET only when this status
                // is also 1.
                i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementDAC_ADC);
                i_Status = 0;
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                DaliBuster2CommStack.Instance(deviceId).ReadByte((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Status, out i_Status);
                if (i_Status == 1)
                {
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWG);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output, out DALIVoltageFastDAC_AWGSlope);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index, out DALIVoltageFastDAC_AWGIndex);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGCorrection);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Output_AlternateRegister, out DALIVoltageFastDAC_AWGCorrection);
                    }
                    i_s_CalibrationAddress.Address = (AddressSegmentOnEEPROM_t)(Segment01_NonCriticalParameters_t.ID_DALIVoltageMeasurementFastDAC_AWGCorrectionIndex);
                    DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, (ushort)i_s_CalibrationAddress.Address);
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Address, out i_AddressReadBack);
                    if (i_AddressReadBack == (ushort)i_s_CalibrationAddress.Address)
                    {//read the data
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt16((byte)ModuleAddresses_t.EEPROM, (byte)0, (byte)REG_EEPROM_Index_AlternateRegister, out DALIVoltageFastDAC_AWGCorrectionIndex);
                    }
                    slopereadfromEEPROM_DALI_Voltage_FastDAC_AWG = (DALIVoltageFastDAC_AWGSlope / Math.Pow(10.0, (double)DALIVoltageFastDAC_AWGIndex));
                    CorrectionreadfromEEPROM_DALI_Voltage_FastDAC_AWG = (DALIVoltageFastDAC_AWGCorrection / Math.Pow(10.0, (double)DALIVoltageFastDAC_AWGCorrectionIndex));
                }
                else
                {
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                return DB2_SpecificErrors.ALL_OK_SET;
            }
            catch
            {
                // Any exception thrown by a register access ends the load with the same code as a
                // missing status, so the Load handler cannot tell the two apart.
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
        }
        #endregion
        #region setting default voltage and current values
        /// <summary>
        /// Puts the supply into a known state before voltage calibration. It range-checks both
        /// inputs, converts them to codes with the static pairs, and switches the internal supply,
        /// polarity and reference relays with 1 s pauses. It then writes the voltage and current
        /// through buster, so the whole call takes about 4 s. Only the sign of volts chooses the
        /// polarity relay.
        /// </summary>
        private DB2_SpecificErrors SetDefaultVoltageAndCurrent(double volts, double milliamps)
        {
            double voltageDacCode = 0;
            double currentDacCode = 0;
            try
            {
                // The limits are ±620 mA and ±25 V, both inclusive. The non-short-circuit | gives
                // the same result as || here, because both operands are plain comparisons.
                if (milliamps > 620 | milliamps < (-620))
                {
                    return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
                }
                if (volts < -25 || volts > 25)
                {
                    return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
                }
                // Example: volts 16, correction 0.5 and slope 0.01 give (16 + 0.5) / 0.01 = 1650.
                // Negative volts produce a negative quotient, so the magnitude is taken and the
                // polarity relay carries the sign.
                voltageDacCode = ((volts + CorrectionreadfromEEPROM_DAC_Voltage) / (slopereadfromEEPROM_DAC_Voltage));
                voltageDacCode = Math.Abs(voltageDacCode);
                // Example: 250 mA, correction 2 and slope 0.2 give (250 - 2) / 0.2 = 1240. A
                // negative current also loses its sign here.
                currentDacCode = ((milliamps - CorrectionreadfromEEPROM_DAC_Current) / (slopereadfromEEPROM_DAC_Current));
                currentDacCode = Math.Abs(currentDacCode);
                ConnectRelay(DaliBuster2_relays.RelayInternalPowerSupply);
                Wait(1000);
                if (volts < 0)
                {
                    ConnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                else
                {
                    DisconnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                Wait(1000);

                ConnectRelay(DaliBuster2_relays.RelayDALIReference);
                Wait(1000);
                // The ushort cast drops the fraction, so 1650.9 becomes 1650.
                buster.DaliPowerSupply.Voltage = (ushort)voltageDacCode;
                Wait(1000);
                buster.DaliPowerSupply.Current = (ushort)currentDacCode;
            }
            catch (Exception ex)
            {
                // Any exception during the relay or supply writes becomes GENERAL_ERROR. Outputs
                // switched before the exception stay as they are.
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region setting voltage

        /// <summary>
        /// Writes a voltage code straight to the OutputControlRegister of dac_stage_1, with no
        /// relay switching and no pauses. The caller must therefore already have set the polarity
        /// and reference relays. Unlike the other setters this one has no try block, so a
        /// communication exception reaches the caller.
        /// </summary>
        private DB2_SpecificErrors SetVoltage(double volts, out ushort DACCodeOutputted)
        {
            double voltageDacCode = 0;

            // An out-of-range value leaves DACCodeOutputted at 0 and writes nothing.
            if (volts < -25 || volts > 25)
            {
                DACCodeOutputted = 0;
                return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
            }

            // Same conversion as SetDefaultVoltageAndCurrent. For example, -8 V with correction
            // 0.5 and slope 0.01 gives (-7.5) / 0.01 = -750, which is reported and written as 750.
            // The code returned is always the unsigned magnitude, and CalibrateForVoltage restores
            // the sign for polarity points.
            voltageDacCode = ((volts + CorrectionreadfromEEPROM_DAC_Voltage) / (slopereadfromEEPROM_DAC_Voltage));
            voltageDacCode = Math.Abs(voltageDacCode);
            DACCodeOutputted = (ushort)voltageDacCode;
            // The write result is not checked, so the method reports success once the code has
            // been sent.
            DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ModuleAddresses_t.dac_stage_1, (byte)0, (byte)DaliBuster2Driver.ExternalDACRegistermap_t.OutputControlRegister, DACCodeOutputted);
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region setting current

        /// <summary>
        /// Sets the supply current using the same range check, conversion and relay sequence as
        /// SetDefaultVoltageAndCurrent, but writes only the current. The sign of miliAmps selects
        /// the polarity relay. Each call takes about 3 s because of its three 1 s waits, and the
        /// calibration loops pay that for every point.
        /// </summary>
        public DB2_SpecificErrors SetCurrent(double miliAmps, out ushort DACCodeOutputted)
        {
            // Assigned first so that an out-of-range return or an exception leaves the caller with
            // 0. The real code is stored only after the current write has gone through.
            DACCodeOutputted = 0;
            if (miliAmps > 620 | miliAmps < (-620))
            {
                return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
            }
            double currentDacCode = 0;

            try
            {
                currentDacCode = ((miliAmps - CorrectionreadfromEEPROM_DAC_Current) / (slopereadfromEEPROM_DAC_Current));
                currentDacCode = Math.Abs(currentDacCode);
                // The internal supply and reference relays are closed on every call. A caller that
                // opened them earlier therefore finds them closed again after this returns.
                ConnectRelay(DaliBuster2_relays.RelayInternalPowerSupply);
                Wait(1000);
                if (miliAmps < 0)
                {
                    ConnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                else
                {
                    DisconnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                Wait(1000);
                ConnectRelay(DaliBuster2_relays.RelayDALIReference);
                Wait(1000);
                // The truncated magnitude is both written and reported, so 1240.7 becomes 1240.
                buster.DaliPowerSupply.Current = (ushort)currentDacCode;
                DACCodeOutputted = (ushort)currentDacCode;



            }
            catch (Exception ex)
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
         #endregion
        #region setting DALi voltage with AWGcircuuti
        /// <summary>
        /// Drives the DALI output through the AWG path. The code is volts * slope + correction, the
        /// reverse of SetVoltage's division. The signed code goes back through dacoutputtedcode,
        /// while its magnitude is written to VoltageAWG. Before that write, the supply voltage code
        /// is set to 4095 and the AWG relay and control signal are switched on.
        /// </summary>
        public DB2_SpecificErrors SetDALIVoltageWithAWGCircuit(double volts,out short dacoutputtedcode)
        {
            dacoutputtedcode = 0;
            if (volts < -25 || volts > 25)
            {
                return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
            }
            double awgDacCode = 0;
            try
            {
                // Example: slope 100, correction 20 and volts -8 give -800 + 20 = -780.
                // dacoutputtedcode becomes -780, and 780 is written.
                awgDacCode = (((volts * slopereadfromEEPROM_DALI_Voltage_FastDAC_AWG) + CorrectionreadfromEEPROM_DALI_Voltage_FastDAC_AWG));
                dacoutputtedcode = (short)awgDacCode;
                awgDacCode = Math.Abs(awgDacCode);
                // The relay order matches SetCurrent: internal supply, polarity chosen by the sign
                // of volts, then reference, each followed by a 1 s pause.
                ConnectRelay(DaliBuster2_relays.RelayInternalPowerSupply);
                Wait(1000);

                if (volts < 0)
                {
                    ConnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                else
                {
                    DisconnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                }
                Wait(1000);
                ConnectRelay(DaliBuster2_relays.RelayDALIReference);
                Wait(1000);
                // The supply voltage register gets the fixed code 4095 before the AWG relay is
                // closed and its own code is written.
                buster.DaliPowerSupply.Voltage = (ushort)4095;
                // ConnectRelay on this relay also sets the ao_dali control signal to 1 before
                // closing it.
                ConnectRelay(DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator);
                Wait(1000);
                buster.DaliPowerSupply.VoltageAWG = (ushort)awgDacCode;
            }
            catch (Exception ex)
            {
                // Exceptions here are reported as OUTOFRANGE_INPUT_VALUE, the same code as a range
                // failure. CalibrateForVoltage, the caller in this form, does not inspect the
                // result.
                return DB2_SpecificErrors.OUTOFRANGE_INPUT_VALUE;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region reading DALi voltage after calibration
        /// <summary>
        /// Reads the DALI bus voltage. It closes the voltage-measure relay, waits 1 s, reads the
        /// fast ADC on the ReadCurrentOnAWGChannel selection and converts the code with the DALI
        /// fast-ADC pair. The raw code is also reported back so that calibration can fit it against
        /// the operator's reading.
        /// </summary>
        private DB2_SpecificErrors MeasureDALIVoltageUsingFastADC(out double volts, out ushort ADCValueToBeReportedBack)
        {
            volts = 0;
            ADCValueToBeReportedBack = 0;
            try
            {
                ConnectRelay(DaliBuster2_relays.RelayDALIMeasureVoltage);
                Wait(1000);
                // A new ADC control object is made for each reading, and nothing is kept between
                // calls.
                calibration.Dalibuster2ADCControl adcControl = new calibration.Dalibuster2ADCControl(deviceId);
                adcControl.channel = calibration.Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadCurrentOnAWGChannel;
                ushort tempADCValue = adcControl.ReadADC();
                // A raw code of 4096 is treated as a failed reading: volts is set to 4096, the
                // reported code stays 0 and GENERAL_ERROR is returned.
                if (4096 == tempADCValue)
                {
                    volts = 4096;
                    return DB2_SpecificErrors.GENERAL_ERROR;
                }
                ADCValueToBeReportedBack = tempADCValue;
                // Example: slope 0.01, correction 0.5 and code 1650 give 16.5 - 0.5 = 16.0 V.
                volts = ((slopereadfromEEPROM_DALI_Voltage_FastADC * tempADCValue) - CorrectionreadfromEEPROM_DALI_Voltage_FastADC);
            }
            catch (Exception ex)
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #region reading powersupply current after calibration
        /// <summary>
        /// measures the current on the powersupply channel 
        /// </summary>
        private DB2_SpecificErrors MeasurePowerSupplyCurrentusingFastADC(out double currentRead, out ushort AdccodeRead)
        {
            // No relays are switched here, so the reading reflects whatever path the caller set
            // up. Both outputs start at 0 and stay 0 if an exception occurs before the read.
            currentRead = 0;
            AdccodeRead = 0;
            try
            {
                calibration.Dalibuster2ADCControl adcControl = new calibration.Dalibuster2ADCControl(deviceId);
                adcControl.channel = calibration.Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadCurrentChannel;
                AdccodeRead = adcControl.ReadADC();
                // Example: slope 0.2, correction 5 and code 1265 give 253 - 5 = 248 mA.
                currentRead = ((slopereadfromEEPROM_ADC_CurrentPowerSupply * AdccodeRead) - CorrectionreadfromEEPROM_ADC_CurrentPowerSupply);
            }
            catch (Exception ex)
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region reading low current after calibration
        /// <summary>
        /// measures the low current in the 0-12mA range using the slow ADC
        /// </summary>
        private DB2_SpecificErrors MeasureLowCurrent0_12mAUsingSlowADC(out double currentRead,out ushort AdcCodeRead)
        {
            // Both outputs start at 0. The reading is slope * code + correction, which adds the
            // correction where the fast-ADC helpers subtract it.
            AdcCodeRead = 0;
            currentRead = 0;
            try
            {
                calibration.Dalibuster2ADCControl adcControl = new calibration.Dalibuster2ADCControl(deviceId);
                adcControl.channelSlow = calibration.Dalibuster2ADCControl.dalibuster2SlowADCControls_t.ReadCurrentChannel;
                ushort readADC = adcControl.ReadSlowADC();
                // Example: slope 0.05, correction 1 and code 200 give 10 + 1 = 11.
                currentRead = ((slopereadfromEEPROM_ADC_LowCurrent_0_12mA * readADC) + CorrectionreadfromEEPROM_ADC_LowCurrent_0_12mA);
                // Only a result in [0, 125) copies the raw code to AdcCodeRead. Outside that
                // window the method still returns ALL_OK_SET but reports code 0, and
                // CalibrateForCurrent stores that 0 as the point's x value.
                if (currentRead >= 0 && currentRead < 125)
                {
                    AdcCodeRead = readADC;
                    return DB2_SpecificErrors.ALL_OK_SET;
                }
            }
            catch
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            
            return DB2_SpecificErrors.ALL_OK_SET;
        }

        
        /// <summary>
        /// measures the low current in the 0-120uA range using the slow ADC
        /// </summary>
        private DB2_SpecificErrors MeasureLowCurrent0_120uAUsingSlowADC(out double currentRead, out ushort AdcCodeRead)
        {
            // Same slow-ADC channel and steps as the 0..12 mA helper. Only the pair differs: here
            // it is the 0_100uA values from the EEPROM.
            AdcCodeRead = 0;
            currentRead = 0;
            try
            {
                calibration.Dalibuster2ADCControl adcControl = new calibration.Dalibuster2ADCControl(deviceId);
                adcControl.channelSlow = calibration.Dalibuster2ADCControl.dalibuster2SlowADCControls_t.ReadCurrentChannel;
                ushort readADC = adcControl.ReadSlowADC();
                currentRead = ((slopereadfromEEPROM_ADC_LowCurrent_0_100uA * readADC) + CorrectionreadfromEEPROM_ADC_LowCurrent_0_100uA);
                // Same [0, 125) window. A result outside it still returns success, with code 0.
                if (currentRead >= 0 && currentRead < 125)
                {
                    AdcCodeRead = readADC;
                    return DB2_SpecificErrors.ALL_OK_SET;
                }
            }
            catch
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }

            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region reading AWG current after calibration
        private DB2_SpecificErrors MeasureAWGCurrentUsingFastADC(out double currentRead, out ushort AdccodeRead)
        {
            // Reads the AWG current on the same fast-ADC selection that
            // MeasureDALIVoltageUsingFastADC uses, but with no relay switching and no 4096 check.
            currentRead = 0;
            AdccodeRead = 0;
            try
            {
                calibration.Dalibuster2ADCControl adcControl = new calibration.Dalibuster2ADCControl(deviceId);
                adcControl.channel = calibration.Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadCurrentOnAWGChannel;
                AdccodeRead = adcControl.ReadADC();
                // Converted as slope * code - correction with the AWG current pair.
                currentRead = ((slopereadfromEEPROM_ADC_CurrentAWG * AdccodeRead) - CorrectionreadfromEEPROM_ADC_CurrentAWG);
            }
            catch (Exception ex)
            {
                return DB2_SpecificErrors.GENERAL_ERROR;
            }
            return DB2_SpecificErrors.ALL_OK_SET;
        }
        #endregion
        #region Current Calibration
        /// <summary>
        /// Value type that carries one point for any of the current sub-calibrations, plus fit
        /// results. Each stage fills only its own properties. The fit helpers return a single
        /// instance with the relevant slope and intercept set and the other properties left at
        /// their defaults.
        /// </summary>
        public struct PowerSupplyCurrentMeasurementCalibrationDataAndResults
        {
            private double currentMeasuredbyFastADC;
            private double currentMeasuredbyUser;
            private double currentMeasuredByFastADConAWG;
            private double currentToBeSet;
            private double slopeforPowerSupplyCurrentMeasurementFastADC;
            private double interceptionpointforPowerSupplyCurrentMeasurementFastADC;
            private double slopeForCurrentOutputUsingSlowDAC;
            private double interceptionpointForCurrentOutputUsingSlowDAC;
            private double slopeForAWGCurrentMeasurement;
            private double interceptionpointForAWGCurrentMeasurement;
            private ushort adcCodeForthisCurrent;
            private ushort dacCodeForthisCurrent;
            private ushort adcCodeForthisCurrentOnAWG;
            /// <summary>
            /// Set true for the six negative targets; it decides whether an operator reading gets
            /// negated.
            /// </summary>
            private bool isPolarity;
            private double lowCurrentToBeMeasured_0_12mA;
            private ushort lowCurrentADCvalueFromSlowADC_0_12mA;
            private double slopeforLowCurrent_0_12mA;
            private double interceptionPointLowCurrent_0_12mA;
            
            private double lowCurrentToBeMeasured_0_120uA;
            private ushort lowCurrentADCvalueFromSlowADC_0_120uA;
            private double slopeforLowCurrent_0_120uA;
            private double interceptionPointLowCurrent_0_120uA;
            
            public double LowCurrentToBeMeasured_0_12mA { get { return lowCurrentToBeMeasured_0_12mA; } set { lowCurrentToBeMeasured_0_12mA = value; } }
            public ushort LowCurrentADCvalueFromSlowADC_0_12mA { get { return lowCurrentADCvalueFromSlowADC_0_12mA; } set { lowCurrentADCvalueFromSlowADC_0_12mA = value; } }
            public double SlopeforLowCurrent_0_12mA { get { return slopeforLowCurrent_0_12mA; } set { slopeforLowCurrent_0_12mA = value; } }
            public double InterceptionPointLowCurrent_0_12mA { get { return interceptionPointLowCurrent_0_12mA; } set { interceptionPointLowCurrent_0_12mA = value; } }
            public double LowCurrentToBeMeasured_0_120uA { get { return lowCurrentToBeMeasured_0_120uA; } set { lowCurrentToBeMeasured_0_120uA = value; } }
            public ushort LowCurrentADCvalueFromSlowADC_0_120uA { get { return lowCurrentADCvalueFromSlowADC_0_120uA; } set { lowCurrentADCvalueFromSlowADC_0_120uA = value; } }
            public double SlopeforLowCurrent_0_120uA { get { return slopeforLowCurrent_0_120uA; } set { slopeforLowCurrent_0_120uA = value; } }
            public double InterceptionPointLowCurrent_0_120uA { get { return interceptionPointLowCurrent_0_120uA; } set { interceptionPointLowCurrent_0_120uA = value; } }
            public double SlopeForAWGCurrentMeasurement { get { return slopeForAWGCurrentMeasurement; } set { slopeForAWGCurrentMeasurement = value; } }
            public double InterceptionpointForAWGCurrentMeasurement { get { return interceptionpointForAWGCurrentMeasurement; } set { interceptionpointForAWGCurrentMeasurement = value; } }
            public double CurrentToBeSet { get { return currentToBeSet; } set { currentToBeSet = value; } }
            public double CurrentMeasuredByFastADConAWG { get { return currentMeasuredByFastADConAWG; } set { currentMeasuredByFastADConAWG = value; } }
            public ushort AdcCodeForthisCurrentOnAWG { get { return adcCodeForthisCurrentOnAWG; } set { adcCodeForthisCurrentOnAWG = value; } }
            public ushort DacCodeForthisCurrent { get { return dacCodeForthisCurrent; } set { dacCodeForthisCurrent = value; } }
            public double CurrentMeasuredbyFastADC { get { return currentMeasuredbyFastADC; } set { currentMeasuredbyFastADC = value; } }
            public double CurrentMeasuredbyUser { get { return currentMeasuredbyUser; } set { currentMeasuredbyUser = value; } }
            public double SlopeForCurrentOutputUsingSlowDAC { get { return slopeForCurrentOutputUsingSlowDAC; } set { slopeForCurrentOutputUsingSlowDAC = value; } }
            public double InterceptionpointForCurrentOutputUsingSlowDAC { get { return interceptionpointForCurrentOutputUsingSlowDAC; } set { interceptionpointForCurrentOutputUsingSlowDAC = value; } }
            public double SlopeforPowerSupplyCurrentMeasurementFastADC { get { return slopeforPowerSupplyCurrentMeasurementFastADC; } set { slopeforPowerSupplyCurrentMeasurementFastADC = value; } }
            public double InterceptionpointforPowerSupplyCurrentMeasurementFastADC { get { return interceptionpointforPowerSupplyCurrentMeasurementFastADC; } set { interceptionpointforPowerSupplyCurrentMeasurementFastADC = value; } }
            public ushort AdcCodeForthisCurrent { get { return adcCodeForthisCurrent; } set { adcCodeForthisCurrent = value; } }
            public bool IsPolarity { get { return isPolarity; } set { isPolarity = value; } }
        };
        /// <summary>
        /// Interactive current calibration in four stages. First, supply current is set through the
        /// DAC and read by the fast ADC against multimeter readings. Next, AWG-channel current is
        /// read against the requested values. Last come two low-current ranges on the slow ADC,
        /// using 1 kΩ and 100 kΩ resistors. Each stage passes its points to its fit helper. A
        /// failed set or measure, or a cancelled or unparsable prompt, returns false at once and
        /// leaves the relays as they were.
        /// </summary>
        private bool CalibrateForCurrent()
        {
            bool result = false;
            ushort DacCodeForthisCurrent = 0;
            ushort DacCodeForthisVoltage = 0;

            // Twelve targets in mA: six from 0 to 600, then the same six with a negative sign. The
            // loop index decides polarity, so the split at 6 must stay in step with this order.
            double[] CurrentToBeSet = new double[] { 0, 8, 64, 250, 400, 600, 0, -8, -64, -250, -400, -600 };
            // The whole routine runs only if the instruction box returns OK.
            if (DialogResult.OK == MessageBox.Show("connect a Multimeter(recently calibrated itself) @ Ampere measure in seies to the DALI outputs,short the dali bus", "Current measurement", MessageBoxButtons.OK, MessageBoxIcon.Information))
            {
                //////////////////////////////////////////
                //        INTENTIONAL SETTINGS          //
                /////////////////////////////////////////

                if (DB2_SpecificErrors.ALL_OK_SET != SetVoltage(16, out DacCodeForthisVoltage))
                {
                    // A failed 16 V preset ends the run before any current is set.
                    return false;
                }

                // The 250 mA preset also closes the internal supply and reference relays, through
                // SetCurrent.
                if (DB2_SpecificErrors.ALL_OK_SET != SetCurrent(250, out DacCodeForthisCurrent))
                {
                    return false;
                }
                //////////////////////////////////////////////
                //               SEE OUTPUT                 //
                //////////////////////////////////////////////
                int i;
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> points = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>();
                
                for (i = 0; i < 12; i++)
                {
                    // PowerSupplyCurrentMeasurementCalibrationDataAndResults is a struct, so Add
                    // stores a copy. Every field must be set before points.Add; changing point
                    // afterwards does not reach the list.
                    PowerSupplyCurrentMeasurementCalibrationDataAndResults point = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                    // Points 6 to 11 carry the negative targets.
                    if (i < 6)
                    {
                        point.IsPolarity = false;
                    }
                    else
                    {
                        point.IsPolarity = true;
                    }
                    if (DB2_SpecificErrors.ALL_OK_SET != SetCurrent(CurrentToBeSet[i], out DacCodeForthisCurrent))
                    {
                        point.DacCodeForthisCurrent = DacCodeForthisCurrent;
                        return false;
                    }
                    // A 300 ms pause after SetCurrent returns, before the operator reads the meter
                    // and the ADC is sampled.
                    Wait(300);
                    ushort psAdcCode = 0;
                    double psCurrent = 0;
  
                    String userEntry = "";
                    double userValue = 0;
                    // An empty or non-numeric entry ends the calibration as a cancel does.
                    if (DialogResult.OK != UserInput.InputBox("MeasureCurrent", "please enter the current as show in the mulitimeter with atleast 2 decimal points", ref userEntry) || !double.TryParse(userEntry, out userValue))
                    {
                        return false;
                    }
                    // An operator may type a negative-polarity reading with or without its minus
                    // sign. A nonnegative entry is negated, so 63.9 becomes -63.9, while -63.9 is
                    // kept as typed.
                    if (point.IsPolarity == true)
                    {
                        if (userValue >= 0)
                        {
                            userValue *= -1;
                        }
                    }
                    point.CurrentMeasuredbyUser = userValue;
                   
                    
                    ////////////////////////////////
                    //   Current using Fast ADC   //
                    ///////////////////////////////
                    if(DB2_SpecificErrors.ALL_OK_SET !=   MeasurePowerSupplyCurrentusingFastADC(out psCurrent, out psAdcCode))
                    {
                        point.CurrentMeasuredbyFastADC = psCurrent;
                        point.AdcCodeForthisCurrent = psAdcCode;
                        return false;
                    }
                    // The DAC code, ADC code and reading are copied into point, and the copy is
                    // added, only after a successful measurement. Both fits take their x values
                    // from here.
                    point.DacCodeForthisCurrent = DacCodeForthisCurrent;
                    point.CurrentMeasuredbyFastADC = psCurrent;
                    point.AdcCodeForthisCurrent = psAdcCode;
                    points.Add(point);
                }
                // CalculateSlopeCurrent empties points while fitting, so the list is reused empty
                // in the AWG stage.
                this.CalculateSlopeCurrent(points);
                points.Clear();
                ////////////////////////////
                //     AWG CURRENT        //
                ////////////////////////////
                ConnectRelay(DaliBuster2_relays.RelayDALIMeasureVoltage);
                DisconnectRelay(DaliBuster2_relays.RelayInternalPowerSupply);
                DisconnectRelay(DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator);
                DaliBuster2CommStack.Instance(deviceId).WriteByte((byte)DaliBuster2Driver.ModuleAddresses_t.ao_dali, (byte)0, (byte)ArbitraryVoltageGeneratorRegistermap_t.ControlSignalsAddress, (byte)0);
                DaliBuster2CommStack.Instance(deviceId).WriteUInt16((byte)ObjectDictionary.IID_REMOTE_SERVICE, (byte)0, (byte)ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC, (ushort)0);
                // Only the first six targets, 0 to 600 mA, are used. Each SetCurrent closes the
                // internal supply and reference relays again.
                for (i = 0; i < 6; i++)
                {
                    PowerSupplyCurrentMeasurementCalibrationDataAndResults point = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                    
                    if(DB2_SpecificErrors.ALL_OK_SET != SetCurrent(CurrentToBeSet[i], out DacCodeForthisCurrent))
                    {
                        return false;
                    }
                    Wait(300);
                    ushort awgAdcCode = 0;
                    double awgCurrent = 0;
                    ushort psAdcCode = 0;
                    double psCurrent = 0;
                    ////////////////////////////////////////
                    //   Current using Fast ADC on AWG    //
                    ////////////////////////////////////////
                    if(DB2_SpecificErrors.ALL_OK_SET !=    MeasureAWGCurrentUsingFastADC(out awgCurrent, out awgAdcCode))
                    {
                        point.AdcCodeForthisCurrentOnAWG = awgAdcCode;
                        point.CurrentMeasuredByFastADConAWG = awgCurrent;
                        return false;
                    }
                    ////////////////////////////////
                    //   Current using Fast ADC   //
                    ///////////////////////////////
                    if(DB2_SpecificErrors.ALL_OK_SET !=   MeasurePowerSupplyCurrentusingFastADC(out psCurrent, out psAdcCode))
                    {
                        point.CurrentMeasuredbyFastADC = psCurrent;
                        return false;
                    }
                    // The stored y value is the requested current, not a meter reading, and x is
                    // the AWG ADC code. The power-supply reading taken above only has to succeed.
                    point.CurrentToBeSet = CurrentToBeSet[i];
                    point.AdcCodeForthisCurrentOnAWG = awgAdcCode;
                    points.Add(point);
                }
                // Fits requested current against AWG code. CalculateSlopeCurrentAWG decides which
                // properties of the result hold the slope and intercept.
                this.CalculateSlopeCurrentAWG(points);
                points.Clear();
                //////////////////////////////////
                //low current measurement       //
                //////////////////////////////////
                MessageBox.Show("Connect a 1kOHM resistor  accross the DALI output");
                MessageBox.Show("Connect the voltage meter across the resistor now");
                // Both low-current relays are closed for the 0..12 mA range. The 100 kΩ stage
                // later opens the range relay.
                ConnectRelay(DaliBuster2_relays.RelayLowCurrentMeasure);
                ConnectRelay(DaliBuster2_relays.RelayLowCurrentMeasureRange);
                ushort DACcodeoutput = 0;
                ushort dacoutputtedcode = 0;
                // Presets of 10 V and 250 mA, whose results are not checked. The AWG, reference
                // and voltage-measure relays are then opened.
                this.SetVoltage(10.0, out DACcodeoutput);
                this.SetCurrent(250.0, out dacoutputtedcode);
                DisconnectRelay(DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator);
                DisconnectRelay(DaliBuster2_relays.RelayDALIReference);
                DisconnectRelay(DaliBuster2_relays.RelayDALIMeasureVoltage);
                // Voltages set across the resistor, one point each. With 1 kΩ the nominal current
                // is V / 1000 A, so 5 V gives 0.005 A.
                double[] LowCurrent = new double[]{0.0,1.0,2.0,5.0,10.0};
                String lowCurrentEntry = "";
                double lowCurrentValue = 0;
                double lowCurrentMeasured = 0;
                ushort lowcurrentMeasuredByADCCode = 0;
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> lowcurrent = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>();
                
                for(i=0;i<LowCurrent.Length;i++)
                {
                    PowerSupplyCurrentMeasurementCalibrationDataAndResults lowcurrent_0_12mA = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                    // SetVoltage writes only the DAC code, so the relays set above stay as they
                    // are. Its result is not checked.
                    this.SetVoltage(LowCurrent[i], out DACcodeoutput);
                    if (DialogResult.OK != UserInput.InputBox("MeasureCurrent", "please enter the current as show in the mulitimeter with atleast 2 decimal points", ref lowCurrentEntry) || !double.TryParse(lowCurrentEntry, out lowCurrentValue))
                    {
                        return false;
                    }
                    // The operator's value must parse for the run to continue. Its magnitude is
                    // taken, but the point stores the nominal current instead.
                    if(lowCurrentValue < 0)
                    {
                        lowCurrentValue = Math.Abs(lowCurrentValue);
                    }
                    // An out-of-window reading still passes this check, and code 0 is stored for
                    // the point.
                    if(this.MeasureLowCurrent0_12mAUsingSlowADC(out lowCurrentMeasured,out lowcurrentMeasuredByADCCode) != DB2_SpecificErrors.ALL_OK_SET)
                    {
                        return false;
                    }
                    // Example: LowCurrent 2.0 gives 0.002, the current in amps through 1 kΩ at 2
                    // V.
                    lowcurrent_0_12mA.LowCurrentToBeMeasured_0_12mA = (LowCurrent[i]/1000.0);
                    lowcurrent_0_12mA.LowCurrentADCvalueFromSlowADC_0_12mA = lowcurrentMeasuredByADCCode;
                    lowcurrent.Add(lowcurrent_0_12mA);
                }
                // Fits nominal current against slow-ADC code for the 0..12 mA range. The call
                // empties lowcurrent.
                this.CalculateSlopeLowCurrent0_12mA(lowcurrent);
                
                ////////////////////////////////
                //Low current measurementS    //
                ////////////////////////////////
                MessageBox.Show("Connect a 100kOHM resistor  accross the DALI output");
                MessageBox.Show("Connect the voltage meter across the resistor now");
                // The range relay is opened for the 100 kΩ stage, while the measure relay stays
                // closed.
                ConnectRelay(DaliBuster2_relays.RelayLowCurrentMeasure);
                DisconnectRelay(DaliBuster2_relays.RelayLowCurrentMeasureRange);
                this.SetVoltage(10.0, out DACcodeoutput);
                this.SetCurrent(250.0, out dacoutputtedcode);

                DisconnectRelay(DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator);
                DisconnectRelay(DaliBuster2_relays.RelayDALIReference);
                DisconnectRelay(DaliBuster2_relays.RelayDALIMeasureVoltage);
                // A separate list is used, since lowcurrent was emptied by the previous fit.
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> lowcurrent_0_120uA = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>();

                for (i = 0; i < LowCurrent.Length; i++)
                {
                    PowerSupplyCurrentMeasurementCalibrationDataAndResults lowcurrent_120uA = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                    // The same five voltages, now across 100 kΩ.
                    this.SetVoltage(LowCurrent[i], out DACcodeoutput);
                    if (DialogResult.OK != UserInput.InputBox("MeasureCurrent", "please enter the current as show in the mulitimeter with atleast 2 decimal points", ref lowCurrentEntry) || !double.TryParse(lowCurrentEntry, out lowCurrentValue))
                    {
                        return false;
                    }
                    if (lowCurrentValue < 0)
                    {
                        lowCurrentValue = Math.Abs(lowCurrentValue);
                    }
                    if (this.MeasureLowCurrent0_120uAUsingSlowADC(out lowCurrentMeasured, out lowcurrentMeasuredByADCCode) != DB2_SpecificErrors.ALL_OK_SET)
                    {
                        return false;
                    }
                    // Example: 10 V / 100000 Ω = 0.0001 A, the largest nominal current in this
                    // range.
                    lowcurrent_120uA.LowCurrentToBeMeasured_0_120uA = (LowCurrent[i] / 100000.0);
                    lowcurrent_120uA.LowCurrentADCvalueFromSlowADC_0_120uA = lowcurrentMeasuredByADCCode;
                    lowcurrent_0_120uA.Add(lowcurrent_120uA);
                }
                // Fits nominal current against slow-ADC code for the micro-amp range. The operator
                // readings again only gate the loop.
                this.CalculateSlopeLowCurrent0_120uA(lowcurrent_0_120uA);
            }
            else
            {
                result = false;
            }
            return result;
        }
    
        #endregion
        #region Voltage-calibration
        /// <summary>
        /// One point of the automatic AWG calibration: the requested volts, the signed AWG code
        /// sent for them and the fast-ADC voltage. The fit instance carries the slope and intercept
        /// of code against volts.
        /// </summary>
        public struct AutoAWGDACCalibrationDataAndResults
        {


            private double voltageTobeMeasured;
            private double voltageMeasuredbyFastADC;
            private double slopeforAWGFastDAC;
            private double interceptionpointforAWGFastDAC;
            private bool isPolarity;
            /// <summary>
            /// Signed, so that negative targets keep their sign in the fit.
            /// </summary>
            private short dacCodeforthisVoltage;
            public short DacCodeforthisVoltage { get { return dacCodeforthisVoltage; } set { dacCodeforthisVoltage = value; } }
            public double VoltageTobeMeasured { get { return voltageTobeMeasured; } set { voltageTobeMeasured = value; } }
            public double VoltageMeasuredbyFastADC { get { return voltageMeasuredbyFastADC; } set { voltageMeasuredbyFastADC = value; } }
            public double SlopeforAWGFastDAC { get { return slopeforAWGFastDAC; } set { slopeforAWGFastDAC = value; } }
            public double InterceptionpointforAWGFastDAC { get { return interceptionpointforAWGFastDAC; } set { interceptionpointforAWGFastDAC = value; } }
            public bool IsPolarity { get { return isPolarity; } set { isPolarity = value; } }

        }
        /// <summary>
        /// One point of the operator-measured voltage calibration. IsPolarityRelay reads and writes
        /// the isPolarity field. The fit instance carries two line fits: DAC code to operator
        /// volts, and fast-ADC code to operator volts.
        /// </summary>
        public struct VoltageCalibrationDataandResults
        {
            private double voltageTobeMeasured;
            private double voltageMeasuredbyUser;
            private double voltageMeasuredbyFastADC;
            /// <summary>
            /// Signed, so that polarity points can store a negated DAC code.
            /// </summary>
            private short dacCodeforthisVoltage;
            private ushort adcCodeReadForDAlIVoltage;
            private double slopeforDacOutVoltage;
            private double interceptionpointforDacOutVoltage;
            private double slopeforFastADCDaliVoltage;
            private double interceptionpointforslopeforFastADCDaliVoltage;
            private bool isPolarity;
            public double VoltageTobeMeasured { get { return voltageTobeMeasured; } set { voltageTobeMeasured = value; } }
            public double VoltageMeasuredbyUser { get { return voltageMeasuredbyUser; } set { voltageMeasuredbyUser = value; } }
            public double VoltageMeasuredbyFastADC { get { return voltageMeasuredbyFastADC; } set { voltageMeasuredbyFastADC = value; } }
            public short DacCodeforthisVoltage { get { return dacCodeforthisVoltage; } set { dacCodeforthisVoltage = value; } }
            public bool IsPolarityRelay { get { return isPolarity; } set { isPolarity = value; } }
            public ushort AdcCodeForDaliVoltage { get { return adcCodeReadForDAlIVoltage; } set { adcCodeReadForDAlIVoltage = value; } }
            
            public double SlopeforDacOutVoltage { get { return slopeforDacOutVoltage; } set { slopeforDacOutVoltage = value; } }
            public double InterceptionpointforDacOutVoltage { get { return interceptionpointforDacOutVoltage; } set { interceptionpointforDacOutVoltage = value; } }
            public double SlopeforFastADCDaliVoltage { get { return slopeforFastADCDaliVoltage; } set { slopeforFastADCDaliVoltage = value; } }
            public double InterceptionpointforslopeforFastADCDaliVoltage { get { return interceptionpointforslopeforFastADCDaliVoltage; } set { interceptionpointforslopeforFastADCDaliVoltage = value; } }
        
        }
        
        /// <summary>
        /// Voltage calibration in two parts. First, an automatic pass drives eight targets through
        /// the AWG path and fits the signed AWG code against target volts. In that pass the
        /// fast-ADC reading only has to succeed. Then, after a device identity check and a 16 V /
        /// 250 mA default, eight targets are set through the voltage DAC and fitted against the
        /// operator's multimeter readings, for both the DAC and the fast ADC. Both fits are shown
        /// in message boxes, and all relays are opened at the end.
        /// </summary>
        private bool CalibrateForVoltage()
        {
            bool result = false;
            //////////////////////////////////////
            //        PreDeclarations           //
            //////////////////////////////////////
            double[] VoltageToBeSet = new double[] { 0.0, 8, 16, 22.5, 0, -8, -16, -22.5 };
            ushort AdcCodeToBeRead = 0;
            ushort DacCodeForthisVoltage = 0;
            double VoltageMeasuredbyFastADC = 0;
            ///////////////
            //AWG voltage//
            ///////////////
            String userEntry = "";
            double userValue = 0;
            int i_ = 0;
            ushort DacCodeForthisVoltageSet = 0;
            // Presets of 24 V and 250 mA. The current call reuses DacCodeForthisVoltageSet as its
            // out argument, which overwrites the voltage code.
            if (DB2_SpecificErrors.ALL_OK_SET != SetVoltage(24, out DacCodeForthisVoltageSet))
            {
                return false;
            }
            if (DB2_SpecificErrors.ALL_OK_SET != SetCurrent(250, out DacCodeForthisVoltageSet))
            {
                return false;
            }
            //////////////////////////////////////////
            //             Self Calibration         //
            //////////////////////////////////////////
           
            MessageBox.Show("The automatic AWG calibration is going to start", "AWG calibration", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The AWG and voltage-measure relays are closed once here.
            // SetDALIVoltageWithAWGCircuit closes the AWG relay again for every point.
            ConnectRelay(DaliBuster2_relays.RelayDALIArbitraryWaveformGenerator);
            Wait(1000);
            ConnectRelay(DaliBuster2_relays.RelayDALIMeasureVoltage);
            Wait(1000);
            
            List<AutoAWGDACCalibrationDataAndResults> AutoAWGDacMeasurementresults = new List<AutoAWGDACCalibrationDataAndResults>();
            for (i_ = 0; i_ < 8; i_++)
            {
                short dacoutputtedcode = 0;
                AutoAWGDACCalibrationDataAndResults point = new AutoAWGDACCalibrationDataAndResults();
                // Its result is not checked. dacoutputtedcode stays 0 when the range check fails.
                this.SetDALIVoltageWithAWGCircuit(VoltageToBeSet[i_], out dacoutputtedcode);
                if (i_ < 4)
                {
                    point.IsPolarity = false;
                }
                else
                {
                    point.IsPolarity = true;
                }
                ushort ADCValueToBeReportedBack = 0;
                // A failed reading, including the 4096 case, aborts the whole calibration.
                if (DB2_SpecificErrors.ALL_OK_SET != MeasureDALIVoltageUsingFastADC(out VoltageMeasuredbyFastADC, out  ADCValueToBeReportedBack))
                {
                    return false;
                }
                point.VoltageMeasuredbyFastADC = VoltageMeasuredbyFastADC;
                point.DacCodeforthisVoltage = dacoutputtedcode;
                point.VoltageTobeMeasured = VoltageToBeSet[i_];
                AutoAWGDacMeasurementresults.Add(point);
            }
            // x is the target volts and y the signed AWG code. Example: points (-8, -780), (0, 20)
            // and (8, 820) give Σx 0, Σy 60, Σxy 12800 and Σx² 128, so the slope is 12800 / 128 =
            // 100 and the intercept is 20 - 0 = 20. These match the pair in
            // SetDALIVoltageWithAWGCircuit's example.
            List<AutoAWGDACCalibrationDataAndResults> AutoAWG_DAC_RESULTS = CalculateSlope(AutoAWGDacMeasurementresults);
            // ElementAt(0) needs a non-empty result, which CalculateSlope returns for this list
            // type. The values are displayed here.
            MessageBox.Show("SlopeForAWGVoltage = " + AutoAWG_DAC_RESULTS.ElementAt(0).SlopeforAWGFastDAC.ToString() + "CorrectionFactorForAWGVoltage = " + AutoAWG_DAC_RESULTS.ElementAt(0).InterceptionpointforAWGFastDAC.ToString());
            
//////////////////////////////////////////////
            //Connect to voltage measurmen
            List<VoltageCalibrationDataandResults> points = new List<VoltageCalibrationDataandResults>();
            // The manual part runs only if the instruction box returns OK.
            if (DialogResult.OK == MessageBox.Show("connect a Multimeter(recently calibrated itself) @ voltage measure to the DALI outputs and turn it ON", "voltage measurement", MessageBoxButtons.OK, MessageBoxIcon.Information))
            {
                string i_devicetype;
            byte i_version;
            // Same identity check as DisconnectAllRelays: the name must be DaliBuster2 and the
            // protocol ID must be 1.
            DaliBuster2CommStack.Instance((byte)deviceId).ReadString((byte)DaliBuster2Driver.ModuleAddresses_t.dcb, (byte)0, (byte)DaliBuster2Driver.DCBRegisterAddress_t.DeviceId, out i_devicetype);
            if ("DaliBuster2" == i_devicetype)
            {
                DaliBuster2CommStack.Instance((byte)deviceId).ReadByte((byte)DaliBuster2Driver.ModuleAddresses_t.dcb, (byte)0, (byte)DaliBuster2Driver.DCBRegisterAddress_t.DB2_protocol_ID, out i_version);
                if (i_version != 1)
                {
                    MessageBox.Show("This is ONLY for DALIBUSTER-2 and not anyother device !!", "Check what is connected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            else
            {
                MessageBox.Show("This is ONLY for DALIBUSTER-2 and not anyother device !!", "Check what is connected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // The 16 V / 250 mA default closes the internal supply and reference relays, and the
            // positive 16 V opens the polarity relay.
            if (DB2_SpecificErrors.ALL_OK_SET != SetDefaultVoltageAndCurrent(16.0, 250.0))
                {
                    MessageBox.Show("unable to set default value to continue with Calibration ... Consult the h/w s/w development teams at Eindhoven/INdia");
                    return false;
                }
             
                for (i_ = 0; i_ < 8; i_++)
                {
                    VoltageCalibrationDataandResults point = new VoltageCalibrationDataandResults();
                    point.VoltageTobeMeasured = 0.0;
                    if (i_ < 4)
                    {
                        point.IsPolarityRelay = false;
                    }
                    else
                    {
                        // For the negative half the polarity relay is closed before the code is
                        // written, because SetVoltage itself never touches relays.
                        ConnectRelay(DaliBuster2_relays.RelayDALIPolarity);
                        point.IsPolarityRelay = true;
                    }
                    if (DB2_SpecificErrors.ALL_OK_SET != this.SetVoltage(VoltageToBeSet[i_], out DacCodeForthisVoltage))
                    {
                        return false;
                    }
                     if (point.IsPolarityRelay)
                    {
                        // code - 2 * code negates the magnitude, so 750 is stored as -750. The fit
                        // then sees negative codes paired with negative readings.
                        point.DacCodeforthisVoltage = (short)(DacCodeForthisVoltage - (2 * DacCodeForthisVoltage));
                    }
                    else
                     {
                         point.DacCodeforthisVoltage = (short)DacCodeForthisVoltage;
                     }
                     ushort ADCValueToBeReportedBack = 0;
                    if (DB2_SpecificErrors.ALL_OK_SET != MeasureDALIVoltageUsingFastADC(out VoltageMeasuredbyFastADC,out  ADCValueToBeReportedBack))
                    {
                        return false;
                    }

                    point.VoltageMeasuredbyFastADC = VoltageMeasuredbyFastADC;
                    // The raw fast-ADC code is the x value for the second fit in CalculateSlope.
                    point.AdcCodeForDaliVoltage = ADCValueToBeReportedBack;
                    // The operator's reading is parsed with the current culture. A non-numeric
                    // entry ends the calibration as a cancel does.
                    if (DialogResult.OK != UserInput.InputBox("MeasureVoltage", "please enter the voltage as show in the mulitimeter with atleast 2 decimal points", ref userEntry) || !double.TryParse(userEntry, out userValue))
                    {
                        return false;
                    }
                    point.VoltageMeasuredbyUser = userValue;
                    
                    // userValue - 2 * userValue negates a nonnegative reading, so 7.98 becomes
                    // -7.98. An entry typed with its minus sign is kept as typed.
                    if (point.IsPolarityRelay == true)
                    {
                        if (userValue >= 0)
                        {
                            userValue -= (2 * userValue);
                            point.VoltageMeasuredbyUser = userValue;
                        }
                    }
                    
                    points.Add(point);
                }
                // points is emptied by CalculateSlope. Only fit holds data after this call.
                List<VoltageCalibrationDataandResults> fit = this.CalculateSlope(points);
                // Displays the slope and intercept of operator volts against DAC code, followed by
                // the fast-ADC fit. Nothing in this method writes them to the EEPROM.
                MessageBox.Show("slopeDacOutput = " + fit.ElementAt(0).SlopeforDacOutVoltage.ToString() + "CorrectionFactorDacOutput = " + fit.ElementAt(0).InterceptionpointforDacOutVoltage.ToString());
                MessageBox.Show("slopeFastADCDaliVoltage = " + fit.ElementAt(0).SlopeforFastADCDaliVoltage.ToString() + "CorrectionFactorFastADCDaliVoltage = " + fit.ElementAt(0).InterceptionpointforslopeforFastADCDaliVoltage.ToString());
                // Ends the manual part with all relays open and the supply outputs zeroed. Its
                // identity check repeats the one above.
                DisconnectAllRelays();
                
            }
            else
            {
                result = false;
            }
            return result;
        }
                #endregion
        #endregion
        #region ignore region of mess
        /// <summary>
        /// Runs when the form loads, before any calibration can be picked. All ten static pairs
        /// must load, or the form closes.
        /// </summary>
        private void Dalibuster2Calibration_Load(object sender, EventArgs e)
        {
            if (DB2_SpecificErrors.ALL_OK_SET != RetriveCalibratedValuesFromEEPROM())
            {
                MessageBox.Show("Unable to fetch all the calibration from the EEPROM somehting is seriously wrong ! ");
                this.Close();
            }
        }

        /// <summary>
        /// Dispatches on the item text, which must match the designer strings exactly. The
        /// temperature and light entries do nothing. The handler runs the whole routine
        /// synchronously, so the form does not respond until it returns.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // Reading SelectedItem assumes an item is selected. A null selection would throw on
            // ToString.
            if (comboBox1.SelectedItem.ToString() == "Voltage calibration")
            {
                this.CalibrateForVoltage();
            }
            if (comboBox1.SelectedItem.ToString() == "Current calibration")
            {
                this.CalibrateForCurrent();
            }
            if (comboBox1.SelectedItem.ToString() == "Temeprtature calibration")
            {
            }
            if (comboBox1.SelectedItem.ToString() == "Light calibration")
            {
            }
        }

        /// <summary>
        /// we assume that all the values entered are in chronological order depending on the observation
        /// </summary>
        /// <param name="inputlist"></param>
        /// <returns></returns>
        public List<T> CalculateSlope<T>(List<T> inputlist)
        {
            // Ordinary least squares for y = slope * x + intercept, with slope = (Σxy - ΣxΣy/n) /
            // (Σx² - (Σx)²/n) and intercept = ȳ - slope * x̄. Example: points (0,0), (1,2) and
            // (2,4) give n 3, Σx 3, Σy 6, Σxy 10 and Σx² 5, so the slope is (10 - 6) / (5 - 3) = 2
            // and the intercept is 2 - 2 * 1 = 0. With no points the divisions give NaN, and when
            // every x is equal the denominator is 0.
            double sumXY = 0, sumX = 0, sumY = 0;
            int count = 0;
            double sumXSquared = 0;
            // The runtime type of the list picks the fit. For a T other than the two point
            // structs, an empty list is returned and the input is left untouched.
            if (inputlist is List<AutoAWGDACCalibrationDataAndResults>)
            {
                // A typed copy is iterated. inputlist itself is cleared below, so the caller's
                // list is empty after the call.
                List<AutoAWGDACCalibrationDataAndResults> points = new List<AutoAWGDACCalibrationDataAndResults>(inputlist.Cast<AutoAWGDACCalibrationDataAndResults>());
                count = inputlist.Count;
                foreach (AutoAWGDACCalibrationDataAndResults data in points)
                {
                    // x is the target volts and y the signed AWG code.
                    sumXY = sumXY + (data.VoltageTobeMeasured * data.DacCodeforthisVoltage);
                    sumX = sumX + data.VoltageTobeMeasured;
                    sumY = sumY + data.DacCodeforthisVoltage;
                    sumXSquared = sumXSquared + (Math.Pow(data.VoltageTobeMeasured, 2));
                }
                AutoAWGDACCalibrationDataAndResults fit = new AutoAWGDACCalibrationDataAndResults();
                fit.SlopeforAWGFastDAC = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionpointforAWGFastDAC = ((sumY / count) - (fit.SlopeforAWGFastDAC * (sumX / count)));
                // The caller's list is emptied, and the returned list holds exactly one fit
                // element.
                inputlist.Clear();
                points.Clear();
                points.Add(fit);
                List<T> result = new List<T>(points.Cast<T>());
                return result;
            }
            if (inputlist is List<VoltageCalibrationDataandResults>)
            {
                List<VoltageCalibrationDataandResults> points = new List<VoltageCalibrationDataandResults>(inputlist.Cast<VoltageCalibrationDataandResults>());
                count = inputlist.Count;
                foreach (VoltageCalibrationDataandResults data in points)
                {
                    // First fit: x is the signed DAC code and y the operator's volts.
                    sumXY += (data.DacCodeforthisVoltage * data.VoltageMeasuredbyUser);
                    sumX += data.DacCodeforthisVoltage;
                    sumY += data.VoltageMeasuredbyUser;
                    sumXSquared += Math.Pow(data.DacCodeforthisVoltage, 2);
                }
                VoltageCalibrationDataandResults fit = new VoltageCalibrationDataandResults();
                fit.SlopeforDacOutVoltage = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionpointforDacOutVoltage = ((sumY / count) - (fit.SlopeforDacOutVoltage * (sumX / count)));
                // The sums are reset so that the second fit starts from zero over the same points
                // and count.
                sumXY = sumX = sumY = 0;
                sumXSquared = 0;
                foreach (VoltageCalibrationDataandResults data in points)
                {
                    // Second fit: x is the unsigned fast-ADC code and y is again the operator's
                    // volts.
                    sumXY += (data.AdcCodeForDaliVoltage * data.VoltageMeasuredbyUser);
                    sumX += data.AdcCodeForDaliVoltage;
                    sumY += data.VoltageMeasuredbyUser;
                    sumXSquared += Math.Pow(data.AdcCodeForDaliVoltage, 2);
                }
                fit.SlopeforFastADCDaliVoltage = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionpointforslopeforFastADCDaliVoltage = ((sumY / count) - (fit.SlopeforFastADCDaliVoltage * (sumX / count)));
                //clear all the values entered.
                inputlist.Clear();
                points.Clear();
                points.Add(fit);
                List<T> result = new List<T>(points.Cast<T>());
                return result;
            }
            // Reached only for an unsupported T.
            List<T> empty = new List<T>();
            return empty;
        }
        /// <summary>
        /// we assume that all the values entered are in chronological order depending on the observation
        /// </summary>
        /// <param name="inputlist"></param>
        /// <returns></returns>
        public List<T> CalculateSlopeCurrent<T>(List<T> inputlist)
        {
            // Two fits over the same points: DAC code against the operator's reading, then
            // fast-ADC code against the operator's reading. The caller's list is cleared, and one
            // element with both results is returned.
            double sumXY = 0, sumX = 0, sumY = 0;
            int count = 0;
            double sumXSquared = 0;
            // Any T other than the current point struct gets an empty list back, with the input
            // left as it is.
            if (inputlist is List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>)
            {
                //for setting current
                {
                    List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> points = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>(inputlist.Cast<PowerSupplyCurrentMeasurementCalibrationDataAndResults>());
                    
                    count = inputlist.Count;
                    foreach (PowerSupplyCurrentMeasurementCalibrationDataAndResults data in points)
                    {
                        // First fit: x is the DAC code, which is an unsigned magnitude, and y is
                        // the signed operator reading.
                        sumXY += (data.DacCodeForthisCurrent * data.CurrentMeasuredbyUser);
                        sumX += data.DacCodeForthisCurrent;
                        sumY += data.CurrentMeasuredbyUser;
                        sumXSquared += Math.Pow(data.DacCodeForthisCurrent, 2);
                    }
                    PowerSupplyCurrentMeasurementCalibrationDataAndResults fit = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                    fit.SlopeForCurrentOutputUsingSlowDAC = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                    fit.InterceptionpointForCurrentOutputUsingSlowDAC = ((sumY / count) - (fit.SlopeForCurrentOutputUsingSlowDAC * (sumX / count)));
                    sumXY = sumX = sumY = 0;
                    sumXSquared = 0;

                    foreach (PowerSupplyCurrentMeasurementCalibrationDataAndResults data in points)
                    {
                        // x is the raw fast-ADC code and y is the multimeter current in mA.
                        sumXY += (data.AdcCodeForthisCurrent * data.CurrentMeasuredbyUser);
                        sumX += data.AdcCodeForthisCurrent;
                        sumY += data.CurrentMeasuredbyUser;
                        sumXSquared += Math.Pow(data.AdcCodeForthisCurrent, 2);
                    }
                    // Example: ADC codes 1000 and 2000 with readings of 100 and 300 mA give Σxy
                    // 700000, Σx 3000, Σy 400 and Σx² 5000000. The slope is (700000 - 600000) /
                    // (5000000 - 4500000) = 0.2, and the intercept is 200 - 0.2 * 1500 = -100.
                    fit.SlopeforPowerSupplyCurrentMeasurementFastADC = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                    fit.InterceptionpointforPowerSupplyCurrentMeasurementFastADC = ((sumY / count) - (fit.SlopeforPowerSupplyCurrentMeasurementFastADC * (sumX / count)));
                    sumXY = sumX = sumY = 0;
                    sumXSquared = 0;
                    //clear all the values entered.
                    inputlist.Clear();
                    points.Clear();
                    points.Add(fit);
                    List<T> result = new List<T>(points.Cast<T>());
                    return result;
                }
            }
            List<T> empty = new List<T>();
            return empty;
        }
        /// <summary>
        /// Fits requested current (y) against the AWG fast-ADC code (x). The slope is stored in the
        /// SlopeforPowerSupplyCurrentMeasurementFastADC property and the intercept in
        /// InterceptionpointForAWGCurrentMeasurement, so a reader of the result must take the two
        /// from those properties. The caller's list is cleared.
        /// </summary>
        public List<T> CalculateSlopeCurrentAWG<T>(List<T> inputlist)
        {
            double sumXY = 0, sumX = 0, sumY = 0;
            int count = 0;
            double sumXSquared = 0;
            if (inputlist is List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>)
            {
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> points = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>(inputlist.Cast<PowerSupplyCurrentMeasurementCalibrationDataAndResults>());

                count = inputlist.Count;
                foreach (PowerSupplyCurrentMeasurementCalibrationDataAndResults data in points)
                {
                    // CurrentToBeSet is the requested value, so this fit does not depend on any
                    // operator reading.
                    sumXY += (data.AdcCodeForthisCurrentOnAWG * data.CurrentToBeSet);
                    sumX += data.AdcCodeForthisCurrentOnAWG;
                    sumY += data.CurrentToBeSet;
                    sumXSquared += Math.Pow(data.AdcCodeForthisCurrentOnAWG, 2);
                }
                PowerSupplyCurrentMeasurementCalibrationDataAndResults fit = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                fit.SlopeforPowerSupplyCurrentMeasurementFastADC = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionpointForAWGCurrentMeasurement = ((sumY / count) - (fit.SlopeforPowerSupplyCurrentMeasurementFastADC * (sumX / count)));
                sumXY = sumX = sumY = 0;
                sumXSquared = 0;
                //clear all the values entered.
                inputlist.Clear();
                points.Clear();
                points.Add(fit);
                List<T> result = new List<T>(points.Cast<T>());
                return result;
            }
            List<T> empty = new List<T>();
            return empty;
        }
        /// <summary>
        /// Fits nominal current in amps (y) against slow-ADC code (x) for the 1 kΩ stage, storing
        /// the result in the 0_12mA slope and intercept. Points recorded with code 0 take part like
        /// any other point.
        /// </summary>
        public List<T> CalculateSlopeLowCurrent0_12mA<T>(List<T> inputlist)
        {
            double sumXY = 0, sumX = 0, sumY = 0;
            int count = 0;
            double sumXSquared = 0;
            if (inputlist is List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>)
            {
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> points = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>(inputlist.Cast<PowerSupplyCurrentMeasurementCalibrationDataAndResults>());

                count = inputlist.Count;
                foreach (PowerSupplyCurrentMeasurementCalibrationDataAndResults data in points)
                {
                    sumXY += (data.LowCurrentADCvalueFromSlowADC_0_12mA * data.LowCurrentToBeMeasured_0_12mA);
                    sumX += data.LowCurrentADCvalueFromSlowADC_0_12mA;
                    sumY += data.LowCurrentToBeMeasured_0_12mA;
                    sumXSquared += Math.Pow(data.LowCurrentADCvalueFromSlowADC_0_12mA, 2);
                }
                PowerSupplyCurrentMeasurementCalibrationDataAndResults fit = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                // Example: codes 0, 100 and 200 with 0, 0.001 and 0.002 A give (0.5 - 0.3) /
                // (50000 - 30000) = 0.00001 as the slope and 0.001 - 0.00001 * 100 = 0 as the
                // intercept.
                fit.SlopeforLowCurrent_0_12mA = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionPointLowCurrent_0_12mA = ((sumY / count) - (fit.SlopeforLowCurrent_0_12mA * (sumX / count)));
                sumXY = sumX = sumY = 0;
                sumXSquared = 0;
                //clear all the values entered.
                inputlist.Clear();
                points.Clear();
                points.Add(fit);
                List<T> result = new List<T>(points.Cast<T>());
                return result;
            }
            List<T> empty = new List<T>();
            return empty;
        }
        /// <summary>
        /// The same fit for the 100 kΩ stage, using the 0_120uA properties. It also empties the
        /// caller's list and returns one element.
        /// </summary>
        public List<T> CalculateSlopeLowCurrent0_120uA<T>(List<T> inputlist)
        {
            double sumXY = 0, sumX = 0, sumY = 0;
            int count = 0;
            double sumXSquared = 0;
            if (inputlist is List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>)
            {
                List<PowerSupplyCurrentMeasurementCalibrationDataAndResults> points = new List<PowerSupplyCurrentMeasurementCalibrationDataAndResults>(inputlist.Cast<PowerSupplyCurrentMeasurementCalibrationDataAndResults>());

                count = inputlist.Count;
                foreach (PowerSupplyCurrentMeasurementCalibrationDataAndResults data in points)
                {
                    sumXY += (data.LowCurrentADCvalueFromSlowADC_0_120uA * data.LowCurrentToBeMeasured_0_120uA);
                    sumX += data.LowCurrentADCvalueFromSlowADC_0_120uA;
                    sumY += data.LowCurrentToBeMeasured_0_120uA;
                    sumXSquared += Math.Pow(data.LowCurrentADCvalueFromSlowADC_0_120uA, 2);
                }
                PowerSupplyCurrentMeasurementCalibrationDataAndResults fit = new PowerSupplyCurrentMeasurementCalibrationDataAndResults();
                fit.SlopeforLowCurrent_0_120uA = ((sumXY - ((sumX * sumY) / count)) / (sumXSquared - (Math.Pow(sumX, 2) / count)));
                fit.InterceptionPointLowCurrent_0_120uA = ((sumY / count) - (fit.SlopeforLowCurrent_0_120uA * (sumX / count)));
                sumXY = sumX = sumY = 0;
                sumXSquared = 0;
                //clear all the values entered.
                inputlist.Clear();
                points.Clear();
                points.Add(fit);
                List<T> result = new List<T>(points.Cast<T>());
                return result;
            }
            List<T> empty = new List<T>();
            return empty;
        }
        #endregion

    }
}
