/*
 * Drives the analog inputs of a DaliBuster2 device through DaliBuster2CommStack. Setting channel
 * records the chosen fast channel and writes a per-channel value to the asynchronous ADC rate
 * register. ReadADC then averages ten samples from the asynchronous ADC low register for whichever
 * channel was last recorded. channelSlow writes the slow ADC control resource, while ReadSlowADC
 * and ReadOnBoardADC each do a single register read and return the raw value. Every hardware call
 * goes to the stack instance picked by the device number given to the constructor.
 */
using DraviRix.DaliBuster2Driver;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for Dalibuster2ADCControl.
	/// </summary>
	public class Dalibuster2ADCControl
	{
       /// <summary>
       /// Fast channels handled by ReadADC. Their numeric values 0 to 3 are never sent to the
       /// device; the channel setter maps each one to its own rate-register value.
       /// </summary>
       public enum dalibuster2ADCControls_t
        {
            ReadDaliChannel,
			ReadCurrentChannel,
			ReadCurrentOnAWGChannel,
			ReadLightSensorChannel
		};

		/// <summary>
		/// Starts at 1. The channelSlow setter compares only against ReadCurrentChannel.
		/// </summary>
		public enum dalibuster2SlowADCControls_t
        {
			ReadCurrentChannel = 1,
			reservedNotInUSe_1,
			reservedNotInUSe_2
		};

		public enum dalibuster2OnBoardADCControls_t
        {
			temeperatureChannel =1,
			ReservedNotInUse_1,
			ReservedNotInUse_2
		};
        
        /// <summary>
        /// Index passed to DaliBuster2CommStack.Instance on every hardware call this class makes.
        /// </summary>
        int device;
		/// <summary>
		/// The channel last accepted by the channel setter. ReadADC only reads it to choose its
		/// branch and sends nothing based on it.
		/// </summary>
		dalibuster2ADCControls_t channelname;

		/// <summary>
		/// Takes ten samples from the async ADC and returns their integer mean, or 4096 for an
		/// unknown channel or when reads keep failing.
		/// </summary>
		public ushort ReadADC()
		{
			// Eleven bytes are handed to Read, but only bytes 0 and 1 are used to build a sample.
			byte[] readBuffer = new byte[11];
			ushort[] readVal  = new ushort[10];
			// A ushort sum cannot overflow here: ten 12-bit samples add up to at most 10 × 4095 =
			// 40950.
			ushort readValueTotal =0;
			byte i=0;
			// Counts failed reads over the whole call, not failures in a row. Up to nine failures
			// can be mixed in with the ten successes, so one call makes at most 19 reads before
			// the tenth failure ends it.
			byte failures=0;

			switch(channelname)
			{
				case dalibuster2ADCControls_t.ReadDaliChannel:	
				case dalibuster2ADCControls_t.ReadCurrentChannel:
				case dalibuster2ADCControls_t.ReadCurrentOnAWGChannel:
				case dalibuster2ADCControls_t.ReadLightSensorChannel:
				{
					// The loop only advances on a successful read. After ten failed reads it
					// gives up and returns 4096.
					do
					{
                        
						if (DaliBuster2CommStack.Instance(device).Read((byte) DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCLow_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCBitNumLow_Asynchronous,ref readBuffer))
						{
							ushort readdata;
							readdata = readBuffer[0];
							readdata = (ushort)(readdata<<8);
							readdata |= (ushort)readBuffer[1];//ADC data lower bits
							// Keeps 12 bits: low nibble of byte 0 and all of byte 1; for example
							// 0x12 0x34 becomes 0x0234.
							readVal[i] = (ushort) (readdata & 0x0f00);//00001111 00000000 masking the lower 8 bits of ADC data
							readVal[i] = (ushort) (readVal[i] | (readdata & 0x00ff)); //masking the zero to 8 bits of ADC data
							i++;
						}
						else if (++failures >= 10)
						{
							return 4096;
						}
			
					}while(i<10);
                    i=0;
					for(;i<10;i++)
					{
                        readValueTotal +=readVal[i];
					}
                    // Integer division truncates; for example, a sum of 1005 gives 100. The mean
                    // is at most 4095, so the 4096 returned on failure never matches a real
                    // reading.
                    readValueTotal/=10;
                    break;
				}
				// Reached only for a channelname outside the four named values, which the channel
				// setter never stores.
				default:
				{
					return 4096;
				}
			}
			
			return readValueTotal;
		}

		/// <summary>
		/// Only records the default channel. No rate register is written until the channel setter
		/// is used.
		/// </summary>
		public Dalibuster2ADCControl(int device)
		{
			this.device = device;
			//default
			channelname = dalibuster2ADCControls_t.ReadDaliChannel;
		}

		/// <summary>
		/// Write-only. Each case stores the channel first and then writes its rate value (2, 1, 3
		/// or 4), so the stored channel changes even if the write fails. A value that is not named
		/// leaves both the stored channel and the device unchanged.
		/// </summary>
		public dalibuster2ADCControls_t channel
		{
			set
			{
				switch(value)
				{
                    case dalibuster2ADCControls_t.ReadDaliChannel:
                        channelname = dalibuster2ADCControls_t.ReadDaliChannel;
						DaliBuster2CommStack.Instance(device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W,0x00,
							(byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous,0x0002);
                        break;
                    case dalibuster2ADCControls_t.ReadCurrentChannel:
                        channelname = dalibuster2ADCControls_t.ReadCurrentChannel;
                        DaliBuster2CommStack.Instance(device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W,0x00,
                            (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous,0x0001);
                        break;
                    case dalibuster2ADCControls_t.ReadCurrentOnAWGChannel:
                        channelname = dalibuster2ADCControls_t.ReadCurrentOnAWGChannel;
                        DaliBuster2CommStack.Instance(device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W,0x00,
                            (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous,0x0003);
                        break;
                    case dalibuster2ADCControls_t.ReadLightSensorChannel:
                        channelname = dalibuster2ADCControls_t.ReadLightSensorChannel;
                        DaliBuster2CommStack.Instance(device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W,0x00,
                            (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous,0x0004);
                        break;
                    default:
                        break;
				}
			}
		}
		
		public dalibuster2SlowADCControls_t channelSlow
		{
			set
			{
				// Both branches issue the same WriteByte of 0x01 to the slow ADC control resource,
				// and the result of the write is not returned.
				if (value == dalibuster2SlowADCControls_t.ReadCurrentChannel)
                {
                    DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_Ctrl_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_SpA_SLOW_ADC_Resource_t.SLOWADC_Control,(byte)0x0001);
                }
				else
                {
                    DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_Ctrl_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_SpA_SLOW_ADC_Resource_t.SLOWADC_Control,(byte)0x0001);
                }
			}

		}
		
		/// <summary>
		/// A single 32-bit read of OID_ADC_CHANNEL_READ through the PDataH register. The boolean
		/// result of ReadUInt32 is not checked, so the caller gets whatever the out parameter
		/// holds.
		/// </summary>
		public uint ReadOnBoardADC()
		{
			uint currentFromADC = 0;
            DaliBuster2CommStack.Instance(device).ReadUInt32((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_PDataH_R,0x00,(byte)ObjectDictionary.OID_ADC_CHANNEL_READ,out currentFromADC);
			return (currentFromADC);
		}

		/// <summary>
		/// A single unaveraged 16-bit read of OID_READ_ON_CONVERSION_REGISTER through the ADC_QData
		/// register. The call's success flag is not checked.
		/// </summary>
		public ushort ReadSlowADC()
		{
			ushort currentFromADC;
			DaliBuster2CommStack.Instance(device).ReadUInt16((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_QData_R,0x00,(byte)ObjectDictionary.OID_READ_ON_CONVERSION_REGISTER,out currentFromADC);

			return currentFromADC ;
		}
	}
}
