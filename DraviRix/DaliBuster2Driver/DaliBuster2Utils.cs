/*
 * Builds sample arrays for DALI-style Manchester waveforms and packs bit streams for them. Each
 * byte is passed through Utilities.Utils.SwapBits, and BiPhase then expands every data bit into
 * two half-bits. SetupWaveForm turns each half-bit into a run of samples at 0 or 1. A linear ramp
 * is drawn only where the level changes, and the last level of each run carries over into the
 * next. MakeDaliWaveform chains these steps and can append a delayed second copy of the frame.
 * Further helpers select captured edges that fall inside a frame and total the time the line
 * spends low.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Byte addresses of per-channel calibration entries. Most members are two bytes apart, so
    /// casting a member to int gives its address.
    /// </summary>
    public enum AddressSegmentOnEEPROM_t
    {
        SlopeExponentpartForADC = 0x000,
        SlopeFractionalPartForADC = 0x002,
        CorrectionFactorExponentPartForADC = 0x004,
        CorrectionFactorFractionalPartForADC = 0x006,
        CalibratedForADC = 0x008,


        SlopeExponentpartFor_SlowDAC_Voltage = 0x00A,
        SlopeFractionalPartFor_SlowDAC_Voltage = 0x00C,
        CorrectionFactorExponentPart_SlowDAC_Voltage = 0x00E,
        CorrectionFactorFractionalPart_SlowDAC_Voltage = 0x010,
        CalibratedFor_SlowDAC_Voltage = 0x012,

        SlopeExponentpartFor_SlowDAC_Current = 0x014,
        SlopeFractionalPartFor_SlowDAC_Current = 0x016,
        CorrectionFactorExponentPart_SlowDAC_Current = 0x018,
        CorrectionFactorFractionalPart_SlowDAC_Current = 0x01A,
        CalibratedFor_SlowDAC_Current = 0x01C,


        //add 10 bytes
        SlopeExponentpartFor_ADC_Current_PWRSupply = 0x020,
        SlopeFractionalPartFor_ADC_Current_PWRSupply = 0x022,
        CorrectionFactorExponentPart_ADC_Current_PWRSupply = 0x024,
        CorrectionFactorFractionalPart_ADC_Current_PWRSupply = 0x026,
        CalibratedFor_ADC_Current_PWRSupply = 0x028,


        //add 10 bytes
        SlopeExponentpartFor_ADC_Current_AWG = 0x02A,
        SlopeFractionalPartFor_ADC_Current_AWG = 0x02C,
        CorrectionFactorExponentPart_ADC_Current_AWG = 0x02E,
        CorrectionFactorFractionalPart_ADC_Current_AWG = 0x030,
        CalibratedFor_ADC_Current_AWG = 0x032,


        //add 10 bytes
        SlopeExponentpartFor_ADC_LowCurrent_0_100uA = 0x034,
        SlopeFractionalPartFor_ADC_Current_0_100uA = 0x036,
        CorrectionFactorExponentPart_ADC_Current_0_100uA = 0x038,
        CorrectionFactorFractionalPart_ADC_Current_0_100uA = 0x03A,
        CalibratedFor_ADC_Current_0_100uA = 0x03C,


        //add 10 bytes
        SlopeExponentpartFor_ADC_LowCurrent_0_12mA = 0x040,
        SlopeFractionalPartFor_ADC_Current_0_12mA = 0x042,
        CorrectionFactorExponentPart_ADC_Current_0_12mA = 0x044,
        CorrectionFactorFractionalPart_ADC_Current_0_12mA = 0x046,
        CalibratedFor_ADC_Current_0_12mA = 0x048,

        //add 10 bytes
        SlopeExponentpartFor_ADC_Temperature_OnBoardADC = 0x04A,
        SlopeFractionalPartFor_ADC_Temperature_OnBoardADC = 0x04C,
        CorrectionFactorExponentPart_ADC_Temperature_OnBoardADC = 0x04E,
        CorrectionFactorFractionalPart_ADC_Temperature_OnBoardADC = 0x050,
        CalibratedFor_ADC_Temperature_OnBoardADC = 0x052,


        //add 10 bytes
        SlopeExponentpartFor_LightSensorFastADC = 0x054,
        SlopeFractionalPartFor_LightSensorFastADC = 0x056,
        CorrectionFactorExponentPart_LightSensorFastADC = 0x058,
        CorrectionFactorFractionalPart_LightSensorFastADC = 0x05A,
        CalibratedFor_LightSensorFastADC = 0x05C,


        /// <summary>
        /// From this point each channel has four entries, a value and an exponent for the slope and
        /// then for the correction factor, with no calibrated flag between them.
        /// </summary>
        SlopeSlowDAC_Voltage = 0x060,
        SlopeSlowDAC_Voltage_ExponententValue = 0x062,
        CorrectionFactorSlowDAC_Voltage = 0x064,
        CorrectionFactorSlowDAC_Voltage_ExponententValue = 0x066,

        SlopeSlowDAC_Current = 0x068,
        SlopeSlowDAC_Current_ExponententValue = 0x06A,
        CorrectionFactorSlowDAC_Current = 0x06C,
        CorrectionFactorSlowDAC_Current_ExponententValue = 0x06E,

        Slope_ADC_CurrentPowerSupply = 0x070,
        Slope_ADC_CurrentPowerSupply_ExponententValue = 0x072,
        CorrectionFactor_ADC_CurrentPowerSupply = 0x074,
        CorrectionFactor_ADC_CurrentPowerSupply_ExponententValue = 0x076,

        Slope_ADC_CurrentAWG = 0x078,
        Slope_ADC_CurrentAWG_ExponententValue = 0x07A,
        CorrectionFactor_ADC_CurrentAWG = 0x07C,
        CorrectionFactor_ADC_CurrentAWG_ExponententValue = 0x080,

        Slope_ADC_LowCurrent_0_100uA = 0x082,
        Slope_ADC_LowCurrent_0_100uA_ExponententValue = 0x084,
        CorrectionFactor_ADC_LowCurrent_0_100uA = 0x086,
        CorrectionFactor_ADC_LowCurrent_0_100uA_ExponententValue = 0x088,

        Slope_ADC_LowCurrent_0_12mA = 0x08A,
        Slope_ADC_LowCurrent_0_12mA_ExponententValue = 0x08C,
        CorrectionFactor_ADC_LowCurrent_0_12mA = 0x08E,
        CorrectionFactor_ADC_LowCurrent_0_12mA_ExponententValue = 0x090,


        Slope_Temperature_ONboardADC = 0x092,
        Slope_Temperature_ONboardADC_ExponententValue = 0x094,
        CorrectionFactor_Temperature_ONboardADC = 0x096,
        CorrectionFactor_Temperature_ONboardADC_ExponententValue = 0x098,


        Slope_LightSensor_FastADC = 0x09A,
        Slope_LightSensor_FastADC_ExponententValue = 0x09C,
        CorrectionFactor_LightSensor_FastADC = 0x0A0,
        CorrectionFactor_LightSensor_FastADC_ExponententValue = 0x0A2,

        Slope_DALI_Voltage_FastADC = 0x0A4,
        Slope_DALI_Voltage_FastADC_ExponententValue = 0x0A6,
        CorrectionFactor_DALI_Voltage_FastADC = 0x0A8,
        CorrectionFactor_DALI_Voltage_FastADC_ExponententValue = 0x0AA,


        Slope_Voltage_FastDAC_AWG = 0x0AC,
        Slope_Voltage_FastDAC_AWG_ExponententValue = 0x0AE,
        CorrectionFactor_Voltage_FastDAC_AWG = 0x0B0,
        CorrectionFactor_Voltage_FastDAC_AWG_ExponententValue = 0x0B2,


        CalibratedFor_Voltage_FastDAC_AWG = 0x0B4,


    };

    public static class DaliBuster2Utils
    {
        /// <summary>
        /// Returns one bit cell of a high level. If the line was low before, the first riseTime
        /// samples ramp up as i/riseTime. For example, riseTime 4 in a 6-sample cell gives 0, 0.25,
        /// 0.5, 0.75, 1, 1. If the line was already high, every sample is 1. A riseTime of 0 never
        /// reaches the division, and a riseTime longer than the cell cuts the ramp short.
        /// </summary>
        public static double[] WaveLogicalOne(bool currentLogicalLevel, int numSamplesPerBit, int riseTime)
        {
            double[] WaveForm = new double[numSamplesPerBit];
            for (int i = 0; i < numSamplesPerBit; i++)
            {
                if ( (i < riseTime) && (currentLogicalLevel == false))
                {
                    WaveForm[i] = ((double)i / (double)riseTime);
                }
                else
                {
                    WaveForm[i] = 1;
                }
            }
            return WaveForm;
        }

        /// <summary>
        /// Mirror of WaveLogicalOne: a fall from a high line gives 1 - i/fallTime, so fallTime 4
        /// gives 1, 0.75, 0.5, 0.25 and then 0.
        /// </summary>
        public static double[] WaveLogicalZero(bool currentLogicalLevel, int numSamplesPerBit, int fallTime)
        {
            double[] WaveForm = new double[numSamplesPerBit];
            for (int i = 0; i < numSamplesPerBit; i++)
            {
                if ((i < fallTime) && (currentLogicalLevel != false))
                {
                    WaveForm[i] = (((double)1) - ((double)i / (double)(fallTime)));
                }
                else
                {
                    WaveForm[i] = 0;
                }
            }
            return WaveForm;
        }

        /// <summary>
        /// Fixed-width variant: every bit takes numSamplesPerBit samples, and each bit's position
        /// is computed from its indices rather than from a running pointer. numSamplesPerWaveform
        /// must hold the preamble, all pattern bits and a possible stop cell, otherwise CopyTo
        /// throws.
        /// </summary>
        public static double[] SetupWaveForm(byte[] pattern, int numSamplesPerWaveform, int numSamplesPerBit, int riseTime, int fallTime)
        {
            bool currentLogicalLevel = true;
            double[] buf = new double[numSamplesPerWaveform];

            // Prefilling with 1 keeps every sample that is not written below at the idle high
            // level, including the tail after the stop condition.
            for (int j = 0; j < buf.Length; j++)
            {
                buf[j] = 1;
            }

            // Three-cell preamble of high, falling and rising cells. The line therefore ends high,
            // which matches currentLogicalLevel starting as true.
            WaveLogicalOne(true, numSamplesPerBit, riseTime).CopyTo(buf, 0);
            WaveLogicalZero(true, numSamplesPerBit, fallTime).CopyTo(buf, numSamplesPerBit);
            WaveLogicalOne(false, numSamplesPerBit, riseTime).CopyTo(buf, numSamplesPerBit * 2);
            int sampleOffset = 3 * numSamplesPerBit;

            for (int i = 0; i < pattern.Length; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Bits are read least significant first (j = 0 tests bit 0).
                    Boolean bit = ((pattern[i] & (1 << j)) > 0) ? true : false;
                    // With numSamplesPerBit 10, bit 2 of byte 1 lands at 30 + 20 + 80 = 130.
                    int pos = sampleOffset + numSamplesPerBit * j + i * 8 * numSamplesPerBit;
                    if (bit)
                    {
                        WaveLogicalOne(currentLogicalLevel, numSamplesPerBit, riseTime).CopyTo(buf, pos);
                    }
                    else
                    {
                        WaveLogicalZero(currentLogicalLevel, numSamplesPerBit, fallTime).CopyTo(buf, pos);
                    }

                    currentLogicalLevel = bit;
                }

            }
            // If the last bit left the line low, one more rising cell is written after the final
            // bit to return the line to high.
            if (!currentLogicalLevel)
            {
                // stop condition
                int pos = sampleOffset + numSamplesPerBit * pattern.Length * 8;
                WaveLogicalOne(false, numSamplesPerBit, riseTime).CopyTo(buf, pos);
            }

            return buf;
        }

        /// <summary>
        /// Wave form with variable bit rates
        /// </summary>
        public static double[] SetupWaveForm(byte[] pattern, int numSamplesPerWaveform, int numSamplesPerHighBit, int numSamplesPerLowBit, int riseTime, int fallTime)
        {
            // Variable-width variant: 1 bits take numSamplesPerHighBit samples and 0 bits take
            // numSamplesPerLowBit. samplePointer advances by whichever width was written. The
            // start sequence is a low cell followed by a high cell.
            bool currentLogicalLevel = true;
            double[] buf = new double[numSamplesPerWaveform];

            for (int j = 0; j < buf.Length; j++)
            {
                buf[j] = 1;
            }
            int samplePointer = 0;
            WaveLogicalZero(true, numSamplesPerLowBit, fallTime).CopyTo(buf, samplePointer);
            samplePointer = samplePointer + numSamplesPerLowBit;
            WaveLogicalOne(false, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
            samplePointer = samplePointer + numSamplesPerHighBit;

            for (int i = 0; i < pattern.Length; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Boolean bit = ((pattern[i] & (1 << j)) > 0) ? true : false;
                    if (bit)
                    {
                        // Example with high 5 and low 3: the start sequence ends at sample 8. For
                        // byte 0x01, bit 0 fills samples 8 to 12, and the seven 0 bits each add 3,
                        // ending at 34. The stop rise then fills 34 to 38.
                        WaveLogicalOne(currentLogicalLevel, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
                        samplePointer = samplePointer + numSamplesPerHighBit;
                    }
                    else
                    {
                        WaveLogicalZero(currentLogicalLevel, numSamplesPerLowBit, fallTime).CopyTo(buf, samplePointer);
                        samplePointer = samplePointer + numSamplesPerLowBit;
                    }

                    currentLogicalLevel = bit;
                }

            }
            if (!currentLogicalLevel)
            {
                // stop condition
                WaveLogicalOne(false, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
            }

            return buf;
        }
        /// <summary>
        /// Same as the variable-width SetupWaveForm, except that insertStartBit chooses whether the
        /// low-high start sequence is written first.
        /// </summary>
        public static double[] SetupWaveFormStartBitOptional(byte[] pattern, int numSamplesPerWaveform, int numSamplesPerHighBit, int numSamplesPerLowBit, int riseTime, int fallTime, bool insertStartBit)
        {
            bool currentLogicalLevel = true;
            double[] buf = new double[numSamplesPerWaveform];

            for (int j = 0; j < buf.Length; j++)
            {
                buf[j] =  1.0;
               
            }
            int samplePointer = 0;
            // Without the start sequence, the first data bit begins at sample 0, coming from the
            // idle high level.
            if(insertStartBit)
            {
                WaveLogicalZero(true, numSamplesPerLowBit, fallTime).CopyTo(buf, samplePointer);
                samplePointer = samplePointer + numSamplesPerLowBit;
                WaveLogicalOne(false, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
                samplePointer = samplePointer + numSamplesPerHighBit;

            }
           
            for (int i = 0; i < pattern.Length; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Boolean bit = ((pattern[i] & (1 << j)) > 0) ? true : false;
                    if (bit)
                    {
                        WaveLogicalOne(currentLogicalLevel, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
                        samplePointer = samplePointer + numSamplesPerHighBit;
                    }
                    else
                    {
                        WaveLogicalZero(currentLogicalLevel, numSamplesPerLowBit, fallTime).CopyTo(buf, samplePointer);
                        samplePointer = samplePointer + numSamplesPerLowBit;
                    }

                    currentLogicalLevel = bit;
                }

            }
            if (!currentLogicalLevel)
            {
                // stop condition
                WaveLogicalOne(false, numSamplesPerHighBit, riseTime).CopyTo(buf, samplePointer);
            }

            return buf;
        }


        /// <summary>
        /// Expands each input bit, least significant first, into a pair of output bits. A 1 becomes
        /// 2 (binary 10) and a 0 becomes 1 (binary 01), so one input byte fills two output bytes.
        /// For example, {0x01} gives {0x56, 0x55}.
        /// </summary>
        public static byte[] BiPhase(byte[] pattern)
        {
            byte[] outputData = new byte[pattern.Length * 2]; // Bi-phase encoded data doubles the size

            // Convert each byte to bi-phase
            for (int i = 0; i < pattern.Length; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    byte biPhaseOut;
                    byte bit = (byte)((pattern[i] & (1 << j)) > 0 ? 1 : 0);
                    biPhaseOut = (byte)(bit == 1 ? 2 : 1);   // invert signal, DALI synthesizer does not do that

                    // Pair j of byte i starts at bit 16i + 2j. For example, i = 0 and j = 5 give
                    // index 10, which is byte 1, bit 2.
                    int outputBitIndex = i * 2 * 8 + j * 2;
                    int bytepos = outputBitIndex / 8;
                    int bitpos = outputBitIndex - bytepos * 8;

                    // The pairs never overlap, and the array starts zeroed, so adding a pair is
                    // the same as OR-ing it in.
                    outputData[bytepos] += (byte)(biPhaseOut << bitpos);
                }
            }

            return outputData;
        }
        // Get bit in data specified by pos
        public static Boolean getBit(byte[] data, int pos)
        {
            // Reads bits most significant first, the opposite of the order used by BiPhase and
            // SetupWaveForm. For example, pos 9 tests mask 0x40 of data[1].
            int byteIx = pos / 8;
            int bitPos = pos % 8;
            int bitValue = (data[byteIx] >> (8 - (bitPos + 1))) & 0x01;
            return bitValue == 1;
        }



        /// <summary>
        /// Writes the SwapBits results back into bytesToInject, so the caller's array is changed.
        /// It returns twice as many bytes as it was given.
        /// </summary>
        public static byte[] CreateBiPhaseArray(byte[] bytesToInject, out byte bitCount)
        {

            for (int i = 0; i < bytesToInject.Length; i++)
            {
                bytesToInject[i] = DraviRix.Utilities.Utils.SwapBits(bytesToInject[i]);
            }

            byte[] biPhasedData = BiPhase(bytesToInject);
            for (int i = 0; i < biPhasedData.Length; i++)
            {
                biPhasedData[i] = DraviRix.Utilities.Utils.SwapBits(biPhasedData[i]);
            }

            // Example: 2 input bytes give 4 output bytes, so bitCount is 32. Because of the byte
            // cast, 16 input bytes (256 bits) give a bitCount of 0.
            bitCount = (byte)(biPhasedData.Length * 8);
            return biPhasedData;
        }


        /// <summary>
        /// Builds the same data as the two-argument overload. When InsertstartstopBit is true, it
        /// wraps the data between a 0xFD byte and a 0xFF byte and then shifts the whole stream.
        /// </summary>
        public static byte[] CreateBiPhaseArray(byte[] bytesToInject, out byte bitCount,bool InsertstartstopBit)
        {

            for (int i = 0; i < bytesToInject.Length; i++)
            {
                bytesToInject[i] = DraviRix.Utilities.Utils.SwapBits(bytesToInject[i]);
            }

            byte[] biPhasedData = BiPhase(bytesToInject);
            for (int i = 0; i < biPhasedData.Length; i++)
            {
                biPhasedData[i] = DraviRix.Utilities.Utils.SwapBits(biPhasedData[i]);
            }

            // add one byte each for start and stop condition
            byte[] biPhasedDataWithStartStopCondition = new byte[biPhasedData.Length + 2];

            if(InsertstartstopBit)
            {
                biPhasedDataWithStartStopCondition[0] = 0xFD;
                biPhasedDataWithStartStopCondition[biPhasedDataWithStartStopCondition.Length - 1] = 0xFF;
                for (int i = 0; i < biPhasedData.Length; i++)
                {
                    biPhasedDataWithStartStopCondition[i + 1] = biPhasedData[i];
                }
                byte[] bitStreamData = new byte[biPhasedDataWithStartStopCondition.Length - 1];
                for (int i = 0; i < bitStreamData.Length; i++)
                {
                    // Each output byte takes the low 2 bits of byte i as its top bits and the top
                    // 6 bits of byte i+1 as its low bits. The effect is to shift the concatenated
                    // stream left by 6 bits, so only the last two bits of the leading byte remain.
                    bitStreamData[i] = (byte)((biPhasedDataWithStartStopCondition[i] << 6) + (biPhasedDataWithStartStopCondition[i + 1] >> 2));
                }

                // Example: 1 input byte gives 2 encoded bytes, 4 wrapped bytes and 3 output bytes.
                // bitCount is then 22: 2 leading bits, 16 data bits and 4 trailing bits.
                bitCount = (byte)(bitStreamData.Length * 8 - 2);

                return bitStreamData;
            }
            else
            {
               
                    bitCount = (byte)(biPhasedData.Length * 8);
                    return biPhasedData;
                
            }

                       
        }


        /// <summary>
        /// Single-byte form of CreateBiPhaseArray that returns the two encoded bytes without a bit
        /// count.
        /// </summary>
        public static byte[] CreateBiPhaseData(byte dataByte)
        {
            dataByte = DraviRix.Utilities.Utils.SwapBits(dataByte);
            byte[] biPhasedData = BiPhase(new byte[] { dataByte });
            for (int i = 0; i < biPhasedData.Length; i++)
            {
                biPhasedData[i] = DraviRix.Utilities.Utils.SwapBits(biPhasedData[i]);
            }
            return biPhasedData;
        }

        public static double[] MakeDaliWaveform(byte address, byte[] data, byte RiseTime, byte FallTime, ushort HighTime, ushort LowTime, bool sendTwice, uint SendTwiceTime)
        {
            // Copying into a new array keeps the caller's data unchanged when the private overload
            // swaps bits in place.
            byte[] byteArray = new byte[data.Length + 1];
            // push data to array
            byteArray[0] = address;

            data.CopyTo(byteArray, 1);
            return MakeDaliWaveform(byteArray, RiseTime, FallTime, HighTime, LowTime, sendTwice, SendTwiceTime);

        }

        // generate Manchest waveform from user defined variables
        public static double[] MakeManchesterWaveform(byte data, byte RiseTime, byte FallTime, ushort HighTime, ushort LowTime)
        {
            // Single byte, no repeat; the zero gap is ignored because sendTwice is false.
            return MakeDaliWaveform(new byte[] { data }, RiseTime, FallTime, HighTime, LowTime, false,0);
        }

        public static double[] MakeManchesterWaveform(byte [] byteArray, byte RiseTime, byte FallTime, ushort HighTime, ushort LowTime)
        {
            return MakeDaliWaveform(byteArray, RiseTime, FallTime, HighTime, LowTime, false, 0);
        }

        /// <summary>
        /// Swaps the bits of byteArray in place, so public callers that pass their own array see it
        /// changed. All times are in microseconds, and one sample equals 1 us, so
        /// samplesPerHighHalfBit == HighTime and samplesPerLowHalfBit == LowTime.
        /// </summary>
        static double[] MakeDaliWaveform(byte [] byteArray,byte RiseTime, byte FallTime, ushort HighTime, ushort LowTime,bool sendTwice, uint SendTwiceTime)
        {
            for (int i = 0; i < byteArray.Length; i++)
            {
                byteArray[i] = DraviRix.Utilities.Utils.SwapBits(byteArray[i]);
            }

            byte[] biPhasedData = BiPhase(byteArray);

            // rise/ fall time in DALI-metric, it is probably the most confusing metric ever invented
            // TR = RiseTime in units of 1us
            // TF = FallTime in units of 1us

            // Meanstates for wave for (Rise time and fall time)
            // High, Low stays for whole periode of bit

            // 1 low + high
            // 2 high + low
            double TR = (RiseTime * 1e-6);                 // DALI rise time, unit of 1 us from 0 - 400us
            double TF = (FallTime * 1e-6);                 // DALI fall time, unit of 1 us from 0 - 400us
            double TH = (HighTime * 1e-6);
            double TL = (LowTime * 1e-6);

            // Because one sample is 1 us, these counts equal HighTime and LowTime. Every encoded
            // data bit is one high half and one low half, so each data bit takes DataRate samples.
            int samplesPerHighHalfBit = (int)(TH / 1e-6);
            int samplesPerLowHalfBit = (int)(TL / 1e-6);
            // The buffer holds 3 + 8n data-bit cells. Example: an address plus one data byte with
            // HighTime = LowTime = 417 gives 19 × 834 = 15846 samples. About 14595 of them are
            // written (start 834, data 13344, stop 417), and the rest stay high.
            int DataRate = samplesPerHighHalfBit+samplesPerLowHalfBit;

            // total number of bits to transmitt; startbit + 8 biphased datapair + 1 extra pulse to go low

            int BitsToTransmitt = (int)Math.Ceiling(((double)(3 + 8 * byteArray.Length)) / 8.0 * 8.0);
            // Total number of samples per waveform
            int NumSamplePerWaveForm = BitsToTransmitt * DataRate; // Data + Risetime + falltime

            double highSamplePeriod = TH / samplesPerHighHalfBit;   // time per sampling point
            double lowSamplePeriod = TL / samplesPerLowHalfBit;   // time per sampling point

            // At 1 us per sample the count is the time in microseconds plus one. For example,
            // RiseTime 10 gives an 11-sample ramp.
            double SamplesPerRiseTime = TR / lowSamplePeriod + 1;     // calulate time per sampling point and scale with rise time, get the number of samples a rise should be
            double SamplesPerFallTime = TF / highSamplePeriod + 1;     // calulate time per sampling point and scale with fall time
            
            // get the number of integers for rise/fall time  
            int RiseTimeSampleCount = (int)Math.Round(SamplesPerRiseTime);  // get DIGITAL rise time in samples
            int FallTimeSampleCount = (int)Math.Round(SamplesPerFallTime);  // get DIGITAL fall time in samples

            // Generates total Waveform
            // Input Param:
            //   - digital rise time, digital fall time
            //   - number of samples per data rate pulse
            //   - number of samples per waveform

            double[] biPhaseWaveForm = SetupWaveForm(biPhasedData, NumSamplePerWaveForm, samplesPerHighHalfBit, samplesPerLowHalfBit,RiseTimeSampleCount, FallTimeSampleCount);
            // Send Twice
            if (sendTwice)
            {
                // Example: a 100-sample frame with SendTwiceTime 50 gives 250 samples. The copies
                // sit at 0 to 99 and 149 to 248. Samples 100 to 148 and the final sample keep the
                // idle value 1.
                double[] newBuffer = new double[SendTwiceTime + (2 * biPhaseWaveForm.Length)];
                for (int j = 0; j < newBuffer.Length; j++)
                {
                    newBuffer[j] = 1;
                }
                biPhaseWaveForm.CopyTo(newBuffer, 0);

                biPhaseWaveForm.CopyTo(newBuffer, (biPhaseWaveForm.Length - 1) + SendTwiceTime);
               
                biPhaseWaveForm = newBuffer;
               
            }

            return biPhaseWaveForm;
        }

        /// <summary>
        /// Concatenates the two waveforms; neither input is changed.
        /// </summary>
        public static double[] AddWaveform(double[] Waveform1, double[] Waveform2)
        {
            double[] buffer = new double[Waveform1.Length + Waveform2.Length];
            Waveform1.CopyTo(buffer, 0);
            Waveform2.CopyTo(buffer, Waveform1.Length);
            return buffer;
        }


        /// <summary>
        /// This function returns the last edge in a defined frame
        /// </summary>
        /// <param name="frame">Frame, that contains the edge</param>
        /// <returns>last edge in frame, null if there is none</returns>
        public static DaliBuster2Edge GetLastEdgeInFrame(DaliFrame frame, DaliBuster2Edge[] edges)
        {

            // Both bounds are inclusive. FrameLength is added in the same time unit as
            // Timestamp.
            ulong frameStart = frame.Timestamp;
            // Timestamp, FrameLength and the edge timestamps must share one time unit for this
            // range check to work.
            ulong frameEnd = frame.Timestamp + frame.FrameLength;

            DaliBuster2Edge lastEdge = null;
            foreach (DaliBuster2Edge edge in edges)
            {
                if (edge.Timestamp >= frameStart && edge.Timestamp <= frameEnd)
                {
                    // The strict < keeps the first edge found when several share the latest
                    // timestamp.
                    if ((lastEdge == null) || (lastEdge.Timestamp < edge.Timestamp))
                    {
                        lastEdge = edge;
                    }

                }
            }
            return lastEdge;
        }


        /// <summary>
        /// Uses the same inclusive window as GetLastEdgeInFrame and returns the matches in input
        /// order.
        /// </summary>
        public static DaliBuster2Edge[] GetEdgesInFrame(DaliFrame frame, DaliBuster2Edge[] edges)
        {

            ulong frameStart = frame.Timestamp;
            ulong frameEnd = frame.Timestamp + frame.FrameLength;

            List<DaliBuster2Edge> edgesInFrame = new List<DaliBuster2Edge>();
            foreach (DaliBuster2Edge edge in edges)
            {
                if (edge.Timestamp >= frameStart && edge.Timestamp <= frameEnd)
                {
                    edgesInFrame.Add(edge);
                }
            }
            return edgesInFrame.ToArray();
        }


        /// <summary>
        /// Pairs each edge with value 0 with the next edge with value 1 and adds their timestamp
        /// difference. Example: 0@100, 1@150, 0@300, 1@420 gives 170. Edges must be in ascending
        /// time order because the subtraction is unsigned. A trailing 0 with no later 1 adds
        /// nothing.
        /// </summary>
        public static ulong GetLowTimeInMicroSeconds(DaliBuster2Edge[] edges)
        {
            ulong totalLowTime = 0;
            for (int i = 0; i < edges.Length; i++)
            {
                if (edges[i].Edge == 0)
                {
                    for (int j = i + 1; j < edges.Length; j++)
                    {
                        if (edges[j].Edge == 1)
                        {
                            totalLowTime = totalLowTime + (edges[j].Timestamp - edges[i].Timestamp);

                            // Jumping to the rising edge skips any repeated falling edges before
                            // it. For example, 0@100, 0@120, 1@150 counts 50 once.
                            i = j;
                            break;
                        }

                    }
                }

            }



            return totalLowTime;
        }

    }

}
