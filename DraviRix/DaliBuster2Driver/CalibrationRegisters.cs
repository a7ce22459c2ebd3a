/*
 * Gives the calibration form's register names their numbers: interface and object ids from
 * ObjectDictionary, and calibration ids from the locations of AddressSegmentOnEEPROM_t. Every
 * member is an alias of one of those constants, so changing ObjectDictionary or the EEPROM layout
 * renumbers these names too. A module from ModuleAddresses_t selects the interface, and a member
 * of the register enums selects the object inside it. Several names share one value, so a number
 * converted back to one of these enums cannot tell those names apart.
 */
namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// The calibration form's names for the tester's interfaces ("modules"). The digital outputs
    /// are the relay interface, the relay number being the register; the calibration memory is
    /// reached through the EEPROM objects of IID_ADC_DAC, registers 10 to 15.
    /// </summary>
    public enum ModuleAddresses_t
    {
        /// <summary>
        /// The service interface, which holds the device name and protocol revision objects of
        /// DCBRegisterAddress_t.
        /// </summary>
        dcb = ObjectDictionary.IID_SERVICE,
        /// <summary>
        /// ao_dali and EEPROM both hold IID_ADC_DAC, so Enum.GetName or ToString on that number may
        /// give either name; code that branches on these must compare values, not names.
        /// </summary>
        ao_dali = ObjectDictionary.IID_ADC_DAC,
        DigitalOutputIC = ObjectDictionary.IID_IRELAY,
        EEPROM = ObjectDictionary.IID_ADC_DAC,
        /// <summary>
        /// The power-supply interface; its voltage object is the one
        /// ExternalDACRegistermap_t.OutputControlRegister names.
        /// </summary>
        dac_stage_1 = ObjectDictionary.IID_POWER_SUPPLY,
    }

    /// <summary>
    /// The device name ("DaliBuster2") and the protocol revision (1).
    /// </summary>
    public enum DCBRegisterAddress_t
    {
        /// <summary>
        /// Object ids, meant to be read with ModuleAddresses_t.dcb as the interface.
        /// </summary>
        DeviceId = ObjectDictionary.OID_APPLICATION,
        DB2_protocol_ID = ObjectDictionary.OID_SOFTWARE_REVISION,
    }

    /// <summary>
    /// The switch that puts the waveform generator's DAC on the DALI lines.
    /// </summary>
    public enum ArbitraryVoltageGeneratorRegistermap_t
    {
        /// <summary>
        /// An object id only; the interface it is written through is chosen by the caller.
        /// </summary>
        ControlSignalsAddress = ObjectDictionary.OID_AWG_AS_IDALI,
    }

    /// <summary>
    /// The external DAC's output is the tester's power-supply voltage object.
    /// </summary>
    public enum ExternalDACRegistermap_t
    {
        OutputControlRegister = ObjectDictionary.OID_POWER_SUPPLY_VOLTAGE,
    }

    /// <summary>
    /// Calibration memory ids. Each group id is the group's "calibrated" flag (1 when present);
    /// its four values are the slope, its exponent, the correction and its exponent, in the
    /// second group of AddressSegmentOnEEPROM_t and in the order the form reads them.
    /// </summary>
    public enum Segment01_NonCriticalParameters_t
    {
        /// <summary>
        /// Each value is the EEPROM location number itself, taken by an int cast, so the ids follow
        /// AddressSegmentOnEEPROM_t: reordering that enum moves every id here. Despite its name,
        /// this group's flag and values are the slow DAC voltage locations.
        /// </summary>
        ID_DALIVoltageMeasurement = (int)AddressSegmentOnEEPROM_t.CalibratedFor_SlowDAC_Voltage,
        ID_DACOutputVoltage = (int)AddressSegmentOnEEPROM_t.SlopeSlowDAC_Voltage,
        /// <summary>
        /// The StageIndex members hold the exponent of the slope, and the StageCorrection and
        /// StageCorrectionIndex members hold the correction and its exponent.
        /// </summary>
        ID_DACOutputVoltage_StageIndex = (int)AddressSegmentOnEEPROM_t.SlopeSlowDAC_Voltage_ExponententValue,
        ID_DACOutputVoltage_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactorSlowDAC_Voltage,
        ID_DACOutputVoltage_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactorSlowDAC_Voltage_ExponententValue,

        /// <summary>
        /// Slow DAC current group: its flag sits at CalibratedFor_SlowDAC_Current and its four
        /// values follow.
        /// </summary>
        ID_OutputCurrentMeasurement = (int)AddressSegmentOnEEPROM_t.CalibratedFor_SlowDAC_Current,
        ID_DACOutputCurrent = (int)AddressSegmentOnEEPROM_t.SlopeSlowDAC_Current,
        ID_DACOutputCurrent_StageIndex = (int)AddressSegmentOnEEPROM_t.SlopeSlowDAC_Current_ExponententValue,
        ID_DACOutputCurrent_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactorSlowDAC_Current,
        ID_DACOutputCurrent_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactorSlowDAC_Current_ExponententValue,

        /// <summary>
        /// The power-supply current as measured by the ADC; the tester stores it under fast ADC
        /// channel 1.
        /// </summary>
        ID_ADCOutputCurrent = (int)AddressSegmentOnEEPROM_t.CalibratedFor_ADC_Current_PWRSupply,
        ID_FastADCChannel1 = (int)AddressSegmentOnEEPROM_t.Slope_ADC_CurrentPowerSupply,
        ID_FastADCChannel1_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_ADC_CurrentPowerSupply_ExponententValue,
        ID_FastADCChannel1_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_CurrentPowerSupply,
        ID_FastADCChannel1_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_CurrentPowerSupply_ExponententValue,

        /// <summary>
        /// The waveform generator's current, stored under fast ADC channel 2.
        /// </summary>
        ID_ADCOutputCurrentAWG = (int)AddressSegmentOnEEPROM_t.CalibratedFor_ADC_Current_AWG,
        ID_FastADCChannel2 = (int)AddressSegmentOnEEPROM_t.Slope_ADC_CurrentAWG,
        ID_FastADCChannel2_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_ADC_CurrentAWG_ExponententValue,
        ID_FastADCChannel2_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_CurrentAWG,
        ID_FastADCChannel2_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_CurrentAWG_ExponententValue,

        /// <summary>
        /// The two low-current ranges, 0 to 100 µA and 0 to 12 mA, each keep a flag and values of
        /// their own, so calibrating one range leaves the other untouched.
        /// </summary>
        ID_ADCLowCurrent_0_100uA = (int)AddressSegmentOnEEPROM_t.CalibratedFor_ADC_Current_0_100uA,
        ID_SlowADC0_100uA = (int)AddressSegmentOnEEPROM_t.Slope_ADC_LowCurrent_0_100uA,
        ID_SlowADC0_100uA_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_ADC_LowCurrent_0_100uA_ExponententValue,
        ID_SlowADC0_100uA_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_LowCurrent_0_100uA,
        ID_SlowADC0_100uA_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_LowCurrent_0_100uA_ExponententValue,

        ID_ADCLowCurrent_0_12mA = (int)AddressSegmentOnEEPROM_t.CalibratedFor_ADC_Current_0_12mA,
        ID_SlowADC0_12mA = (int)AddressSegmentOnEEPROM_t.Slope_ADC_LowCurrent_0_12mA,
        ID_SlowADC0_12mA_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_ADC_LowCurrent_0_12mA_ExponententValue,
        ID_SlowADC0_12mA_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_LowCurrent_0_12mA,
        ID_SlowADC0_12mA_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_ADC_LowCurrent_0_12mA_ExponententValue,

        /// <summary>
        /// On-board ADC temperature group.
        /// </summary>
        ID_TemperatureMeasurement = (int)AddressSegmentOnEEPROM_t.CalibratedFor_ADC_Temperature_OnBoardADC,
        ID_ADCTemperature = (int)AddressSegmentOnEEPROM_t.Slope_Temperature_ONboardADC,
        ID_ADCTemperature_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_Temperature_ONboardADC_ExponententValue,
        ID_ADCTemperature_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_Temperature_ONboardADC,
        ID_ADCTemperature_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_Temperature_ONboardADC_ExponententValue,

        /// <summary>
        /// Light sensor read through the fast ADC.
        /// </summary>
        ID_LightSensor = (int)AddressSegmentOnEEPROM_t.CalibratedFor_LightSensorFastADC,
        ID_LightSensor_FastADC = (int)AddressSegmentOnEEPROM_t.Slope_LightSensor_FastADC,
        ID_LightSensor_FastADC_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_LightSensor_FastADC_ExponententValue,
        ID_LightSensor_FastADC_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_LightSensor_FastADC,
        ID_LightSensor_FastADC_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_LightSensor_FastADC_ExponententValue,

        /// <summary>
        /// DALI voltage on the fast ADC; its flag is the location named CalibratedForADC, which
        /// carries no channel in its name.
        /// </summary>
        ID_DALIVoltageMeasurementADC = (int)AddressSegmentOnEEPROM_t.CalibratedForADC,
        ID_DALIVoltageMeasurementFastADC = (int)AddressSegmentOnEEPROM_t.Slope_DALI_Voltage_FastADC,
        ID_DALIVoltageMeasurementFastADC_StageIndex = (int)AddressSegmentOnEEPROM_t.Slope_DALI_Voltage_FastADC_ExponententValue,
        ID_DALIVoltageMeasurementFastADC_StageCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_DALI_Voltage_FastADC,
        ID_DALIVoltageMeasurementFastADC_StageCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_DALI_Voltage_FastADC_ExponententValue,

        /// <summary>
        /// Voltage output of the fast DAC of the waveform generator, the last group of five.
        /// </summary>
        ID_DALIVoltageMeasurementDAC_ADC = (int)AddressSegmentOnEEPROM_t.CalibratedFor_Voltage_FastDAC_AWG,
        ID_DALIVoltageMeasurementFastDAC_AWG = (int)AddressSegmentOnEEPROM_t.Slope_Voltage_FastDAC_AWG,
        ID_DALIVoltageMeasurementFastDAC_AWGIndex = (int)AddressSegmentOnEEPROM_t.Slope_Voltage_FastDAC_AWG_ExponententValue,
        ID_DALIVoltageMeasurementFastDAC_AWGCorrection = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_Voltage_FastDAC_AWG,
        ID_DALIVoltageMeasurementFastDAC_AWGCorrectionIndex = (int)AddressSegmentOnEEPROM_t.CorrectionFactor_Voltage_FastDAC_AWG_ExponententValue,
    }
}
