/*
 * Implements IRelay for a DaliBuster2 device by turning relay numbers into register writes and
 * reads on DaliBuster2CommStack. Numbers 0 to 29 go straight to the latch register as a resource
 * index, with 0x00 written by Open and 0x01 by Close. Larger numbers are mapped case by case onto
 * shared second-expander latch bits or a mirror-register bit. The ZCD-based mains relay instead
 * checks an input line through Dalibuster2inputControl and then changes an output switch through
 * Dalibuster2outputControl. IsOpen reads back the same places and IsClosed is its negation, so any
 * case where IsOpen answers false reads as closed.
 */
using DraviRix.Utilities;
using DraviRix.Generic;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for Dalibuster2Relay.
	/// </summary>
	internal class Dalibuster2Relay: IRelay 
	{
        private int device; // The subnetdevice for which the connecton has been made

		/// <summary>
		/// Values 0 to 7 and 17 to 29 fall inside the 0..29 direct range and are written as latch
		/// indices; only members from ZCD_Based_DUT_MAINS_Relay (30) onward reach the switch cases.
		/// </summary>
		public enum RelayNumber
		{
			DaliMainsTest_Relay,
			Dali_Ref_Relay,
			Arb_Wave_Relay,
			Dali_Measure_Relay,
			Adj_Dali_Relay,
			Polarity_Relay,
			DUT_Relay,
			Lamp_Disconnect_Relay,
            GPB1_2ndIOExpander = 17,
	        GPB2_2ndIOExpander,
	        GPB3_2ndIOExpander,
            GPBA0_2ndIOExpander,
	        GPBA1_2ndIOExpander,
	        GPBA2_2ndIOExpander,
	        GPBA3_2ndIOExpander,
	        GPBA4_2ndIOExpander,
	        GPBA5_2ndIOExpander,
	        GPBA6_2ndIOExpander,
	        GPBA7_2ndIOExpander,
			LowCurrent_Relay,
			LowCurrentMeasure_Relay,
			/// <summary>
			/// First member above 29. From here on each member has its own case in Open and Close,
			/// and in IsOpen as well, except for MicroProcesssorReset_Relay.
			/// </summary>
			ZCD_Based_DUT_MAINS_Relay,
			OpenCircuit_Relay,
			MicroProcesssorReset_Relay,
			
			ShortCircuit_Relay,
			LoadIncrease_Relay,
			/// <summary>
			/// The three generic isolated outputs reuse other members' latch bits. Output 1 shares
			/// GPB1 with OpenCircuit_Relay, output 2 shares GPB3 with LoadIncrease_Relay and output
			/// 3 shares GPB2 with ShortCircuit_Relay, so each write to one is the same write as to
			/// its partner.
			/// </summary>
			Generic_Isolated_1_OutputRelay,
			Generic_Isolated_2_OutputRelay,
			Generic_Isolated_3_OutputRelay
		}
		// constructor
		public Dalibuster2Relay(int device)
		{
			this.device = device;
            
		}

       /// <summary>
       /// Start and Stop only forward to the communication stack for this device and return its
       /// result. Open, Close and IsOpen do not check whether Start was called.
       /// </summary>
       public bool Start()
        {
			return DaliBuster2CommStack.Instance(device).Start();
        }

        public bool Stop()
        {
			return DaliBuster2CommStack.Instance(device).Stop();
        }

        public bool Open(int number, string message)
        {
			bool retval = false;
					
			// Any integer from 0 to 29 is written, including 8 to 16, which have no enum member.
			// The number itself is the latch resource index, and 0x00 means open.
			if((number>=0)&&(number<=29))
			{
				retval = DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)number,0x00);
			}
			else
			{
				switch(number)
				{
					// Opening this relay depends on the DUT zero-cross lines. Only when they are
					// sensed is the SSR output switch driven to 0; otherwise nothing is written
					// and the call still reports success.
					case (int)RelayNumber.ZCD_Based_DUT_MAINS_Relay:	
						
						Dalibuster2inputControl daliBuster2inputControlInst = new Dalibuster2inputControl(device);
						daliBuster2inputControlInst.SetInputSwitchToBeReadStatus = Dalibuster2inputControl.InputSwitches_t.ZCDDUT_Lines;
						bool zcdDutSensed;
						
						zcdDutSensed = daliBuster2inputControlInst.InputswitchTobeRead();
						if(zcdDutSensed == true)
						{
							
							Dalibuster2outputControl daliBuster2outputControlInst = new Dalibuster2outputControl(device);
							daliBuster2outputControlInst.OutPutSwitchToBeContolled = Dalibuster2outputControl.OutputSwitches_t.DUT_WithSSRSwitch;
							retval = daliBuster2outputControlInst.ChangeStateofOutputSwitch(0);
						}
						else
						{
					       retval = true;                       
						}
					
						break;
					case (int)RelayNumber.OpenCircuit_Relay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,0x00);
						break;
					case (int)RelayNumber.MicroProcesssorReset_Relay:
						// Uses the mirror-register bit GPF3 rather than a latch bit, with the same
						// 0x00 meaning open as the latch cases.
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF3,0x00);
						break;
					case (int)RelayNumber.ShortCircuit_Relay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,0x00);
						break;
					case (int)RelayNumber.LoadIncrease_Relay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,0x00);
						break;
					case (int)RelayNumber.Generic_Isolated_1_OutputRelay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,0x00);
						break;
					case (int)RelayNumber.Generic_Isolated_2_OutputRelay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,0x00);
						break;
					case (int)RelayNumber.Generic_Isolated_3_OutputRelay:
						retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,0x00);
						break;
					// Unknown numbers above 29, and all negative numbers, make Open return false.
					default:
						retval = false;
						break;
				}
			}
			return retval;

		}

		public bool IsOpen(int number)
		{
            byte actual=0x00;

			if ((number >= 0) && (number <= 29))
			{
				// If the read fails, control leaves this branch and reaches the final return
				// false, so a failed read reports the relay as not open.
				if(DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)number, out actual))
					return (actual == 0x00);
			}
			else
			{
				switch(number)
				{
					// Reads the DUTMAINS_Live input, not the ZCD lines that Open and Close check,
					// and returns its value directly. That input reads true unless its sense byte
					// is 0x01.
					case (int)RelayNumber.ZCD_Based_DUT_MAINS_Relay:
						Dalibuster2inputControl daliBuster2inputControlInst = new Dalibuster2inputControl(device);
						daliBuster2inputControlInst.SetInputSwitchToBeReadStatus = Dalibuster2inputControl.InputSwitches_t.DUTMAINS_Live;
						return daliBuster2inputControlInst.InputswitchTobeRead();
					case (int)RelayNumber.OpenCircuit_Relay:
						// Read result is ignored; actual stays 0x00 on failure and so reports
						// open.
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,out actual);
						// For these shared bits 0x00 counts as open, as in the 0..29 range.
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					case (int)RelayNumber.ShortCircuit_Relay:
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,out actual);
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					case (int)RelayNumber.LoadIncrease_Relay:
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,out actual);
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					case (int)RelayNumber.Generic_Isolated_1_OutputRelay:
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,out actual);
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					case (int)RelayNumber.Generic_Isolated_2_OutputRelay:
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,out actual);
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					case (int)RelayNumber.Generic_Isolated_3_OutputRelay:
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,out actual);
						if(actual == 0x00)
						{
							return true;
						}
						else
						{
							return false;
						}
					// MicroProcesssorReset_Relay has no case here. It and any unknown number
					// therefore read as not open, which IsClosed turns into closed.
					default:
						return false;
				}
			}
			return false;
		}

		public bool Close(int number, string message)
		{
			bool retval = false;
			// Same 0..29 range as Open, but writes 0x01, which IsOpen reads as closed.
			if((number>=0)&&(number<=29))
			{
				retval = DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)number,0x01);
			}
				else
				{
			switch(number)
			{
				// Same zero-cross gate as Open. The SSR switch is set to 0x01 only when the DUT
				// lines are sensed; when they are not, true is returned without a write.
				case (int)RelayNumber.ZCD_Based_DUT_MAINS_Relay:
					
					Dalibuster2inputControl daliBuster2inputControlInst = new Dalibuster2inputControl(device);
					daliBuster2inputControlInst.SetInputSwitchToBeReadStatus = Dalibuster2inputControl.InputSwitches_t.ZCDDUT_Lines;
					bool zcdDutSensed;
					
					zcdDutSensed = daliBuster2inputControlInst.InputswitchTobeRead();
					if(zcdDutSensed == true)
					{
						 
						Dalibuster2outputControl daliBuster2outputControlInst = new Dalibuster2outputControl(device);
						daliBuster2outputControlInst.OutPutSwitchToBeContolled = Dalibuster2outputControl.OutputSwitches_t.DUT_WithSSRSwitch;
						retval = daliBuster2outputControlInst.ChangeStateofOutputSwitch(0x01);
					}
					else
					{
						retval = true;                       
					}
					
					break;
				case (int)RelayNumber.OpenCircuit_Relay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,0x01);
					break;
					
				case (int)RelayNumber.ShortCircuit_Relay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,0x01);
					break;
				case (int)RelayNumber.MicroProcesssorReset_Relay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF3,0x01);
					break;

				case (int)RelayNumber.LoadIncrease_Relay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,0x01);
					break;

				case (int)RelayNumber.Generic_Isolated_1_OutputRelay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,0x01);
					break;
				case (int)RelayNumber.Generic_Isolated_2_OutputRelay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,0x01);
					break;
				case (int)RelayNumber.Generic_Isolated_3_OutputRelay:
					retval =  DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,0x01);
					break;
				// Unlike Open, an unknown number here returns true without any write.
				default:
					retval = true;
					break;
			}
				}
			return retval;

		}


		/// <summary>
		/// Pure negation of IsOpen. A failed latch read or an unhandled number therefore counts as
		/// closed rather than as an error.
		/// </summary>
		public bool IsClosed(int number)
		{
			return !IsOpen(number);
		}
	}
}
