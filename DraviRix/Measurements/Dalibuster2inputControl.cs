/*
 * Reads one DaliBuster2 input or latch line at a time and reports it as a bool. A caller first
 * chooses the line with SetInputSwitchToBeReadStatus and then calls InputswitchTobeRead. That call
 * does one ReadByte on the stack instance for the stored device and maps the byte to true or
 * false. Sense lines come from the buffered register, while the isolated inputs, isolated outputs
 * and lamp disconnect are read from the latch register. Dalibuster2Relay uses this class to check
 * the DUT zero-cross and mains lines.
 */
using DraviRix.DaliBuster2Driver;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for Dalibuster2inputControl.
	/// </summary>
	public class Dalibuster2inputControl
	{
		/// <summary>
		/// Starts at 1, so a 0 cast to this type matches no case and InputswitchTobeRead returns
		/// false.
		/// </summary>
		public enum InputSwitches_t
		{
			DUTMAINS_Live = 1,
			ZCDDALI_Lines,
			ZCDDUT_Lines,
			LightOverFeedSensor,
			Isolated_Input_1,	
			Isolated_Input_2,
			Isolated_Input_3,
			Isolated_Input_4,
			Isolated_Output_1,
			Isolated_Output_2,
			Isolated_Output_3,
			LampDisconnect,
			TestRunningLED,	
			
			
		}
		
		int device;
		/// <summary>
		/// Holds the choice between the setter and the read. A new instance reads DUTMAINS_Live
		/// until told otherwise.
		/// </summary>
		private InputSwitches_t InputSwitchToBeReadStatus = InputSwitches_t.DUTMAINS_Live;//default
		public Dalibuster2inputControl(int device)
		{
			this.device = device;	
		}

		/// <summary>
		/// Write-only, and it has no effect on the device; the selection only matters at the next
		/// InputswitchTobeRead call.
		/// </summary>
		public InputSwitches_t SetInputSwitchToBeReadStatus
		{
			set
			{
				InputSwitchToBeReadStatus = value;
			}
		}
		/// <summary>
		/// Each case issues one ReadByte and ignores its success flag. Most cases return true for
		/// any byte other than 0x00. DUTMAINS_Live and LightOverFeedSensor are inverted and return
		/// true for any byte other than 0x01, so a byte of 0x00 gives true there and false in every
		/// other case.
		/// </summary>
		public bool InputswitchTobeRead()
		{
			bool readvalue = false;
			switch(InputSwitchToBeReadStatus)
			{
				case InputSwitches_t.DUTMAINS_Live:
						byte DUTMAINSRelaySenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Bufferd_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Buffered_Resource_t.GPA5_SENSE,out DUTMAINSRelaySenseData);
						
						// Inverted test: 0x01 gives false, while 0x00 or any other byte gives
						// true. Dalibuster2Relay.IsOpen returns this value as the open state of
						// the ZCD-based mains relay.
						if (DUTMAINSRelaySenseData == 0x01)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				// Read from the buffered register bit GPA7, with any nonzero byte meaning true.
				case InputSwitches_t.ZCDDALI_Lines:
						byte ZCDDaliRelaySenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Bufferd_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Buffered_Resource_t.GPA7_SENSE,out ZCDDaliRelaySenseData);
						if(ZCDDaliRelaySenseData == 0x00)
							
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				// Read from the buffered register bit GPA0. Dalibuster2Relay checks this line
				// before its Open or Close drives the SSR output switch.
				case InputSwitches_t.ZCDDUT_Lines:
						byte ZCDDUTRelaySenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Bufferd_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Buffered_Resource_t.GPA0_SENSE,out ZCDDUTRelaySenseData);
						if(ZCDDUTRelaySenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
					break;

				case InputSwitches_t.LightOverFeedSensor:	
						byte lightOverFeedSenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Bufferd_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Buffered_Resource_t.GPA4_SENSE,out lightOverFeedSenseData);
						// Active low: 0x01 means no overfeed.
						if(lightOverFeedSenseData == 0x01)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
							
				// The four isolated inputs read the consecutive resources OID_IRELAY_RELAYS_2_A4
				// to A7 from the latch register rather than the buffered one.
				case	InputSwitches_t.Isolated_Input_1:
						byte isolatedInput1SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_2_A4,out isolatedInput1SenseData);
						if(isolatedInput1SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				case	InputSwitches_t.Isolated_Input_2:
						byte isolatedInput2SenseData;
						DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_2_A5,out isolatedInput2SenseData);
						if(isolatedInput2SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
				case	InputSwitches_t.Isolated_Input_3:
						byte isolatedInput3SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_2_A6,out isolatedInput3SenseData);
						if(isolatedInput3SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
				case	InputSwitches_t.Isolated_Input_4:
						byte isolatedInput4SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_2_A7,out isolatedInput4SenseData);
						if(isolatedInput4SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
							
				// The three isolated outputs read the same latch bits that Dalibuster2Relay writes
				// for its generic isolated output relays: GPB1, GPB3 and GPB2 for outputs 1, 2 and
				// 3. True here corresponds to the 0x01 that Close writes, and false to the 0x00
				// that Open writes.
				case	InputSwitches_t.Isolated_Output_1:
						byte isolatedOutput1SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,out isolatedOutput1SenseData);
						if(isolatedOutput1SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				case	InputSwitches_t.Isolated_Output_2:
						byte isolatedOutput2SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,out isolatedOutput2SenseData);
						if(isolatedOutput2SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				case	InputSwitches_t.Isolated_Output_3:
						byte isolatedOutput3SenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,out isolatedOutput3SenseData);
						if(isolatedOutput3SenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;

				// Reads OID_IRELAY_RELAYS_A7 from the latch register, with any nonzero byte
				// meaning true.
				case	InputSwitches_t.LampDisconnect:
						byte lampRelaySenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_A7,out lampRelaySenseData);
						if(lampRelaySenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
				// Read from the buffered register bit GPA3, with any nonzero byte meaning true.
				case	InputSwitches_t.TestRunningLED:
						byte testRunningLEDSenseData;
                        DaliBuster2CommStack.Instance(device).ReadByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Bufferd_R,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Buffered_Resource_t.GPA3_SENSE,out testRunningLEDSenseData);
						if (testRunningLEDSenseData == 0x00)
						{
							readvalue = false;
						}
						else
						{
							readvalue = true;
						}
						break;
			}

			// Stays false for any selection that has no case.
			return readvalue;
		
		}
	}
}
