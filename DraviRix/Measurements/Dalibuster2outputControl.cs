/*
 * Drives one output of the DaliBuster2 comm stack for a given device. A caller first sets
 * OutPutSwitchToBeContolled, then calls ChangeStateofOutputSwitch, which turns the chosen output
 * into a mirror or latch register write. The choice is kept in the instance and defaults to
 * TriggerOscilloscope, so a call made without setting it writes the oscilloscope trigger.
 * Dalibuster2Relay creates a new instance for each ZCD relay operation and selects
 * DUT_WithSSRSwitch before writing.
 */
using DraviRix.DaliBuster2Driver;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for Dalibuster2outputControl.
	/// </summary>
	public class Dalibuster2outputControl
	{
		/// <summary>
		/// Values start at 1, and an integer cast outside 1 to 9 falls to the default case, which
		/// returns false.
		/// </summary>
		public enum OutputSwitches_t
		{	
			TriggerOscilloscope 		=  1,
			FastTxandRxDALIPin	   	=  2,
			ReferenceCircuitToBeUsed 	=  3,
			DUT_WithSSRSwitch			=  4,
			Isolated_Output_1			=  5,
			Isolated_Output_2			=  6,
			Isolated_Output_3			=  7,
			LampDisconnect				=  8,
			TestRunningLED	
		}

		/// <summary>
		/// Chooses which comm stack instance each write goes to.
		/// </summary>
		int device;
		private OutputSwitches_t OutputSwitchedToBeControlled = OutputSwitches_t.TriggerOscilloscope;//default
        
		public Dalibuster2outputControl(int device)
		{
			this.device = device;
		}

		/// <summary>
		/// Write-only. The choice stays set across calls, so several writes to one output need only
		/// one set.
		/// </summary>
		public OutputSwitches_t OutPutSwitchToBeContolled
        {
			set
			{
				OutputSwitchedToBeControlled = value;
			}
		}
        

		/// <summary>
		/// Writes state to the selected output; the result is true for every known output because
		/// write failures are not checked.
		/// </summary>
		public bool ChangeStateofOutputSwitch(byte state)
		{
			// Despite its name, this only records whether the selected output was recognised.
			bool readvalue = false;
			switch(OutputSwitchedToBeControlled)
			{
				case OutputSwitches_t.TriggerOscilloscope:
                    // Always writes 0x02; the state argument is ignored for this output.
                    DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF1,(byte)0x02);
					readvalue = true;

					break;

				// FastTxandRxDALIPin and ReferenceCircuitToBeUsed pass state straight through to
				// mirror pins GPF6 and GPF7.
				case OutputSwitches_t.FastTxandRxDALIPin:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF6,state);
					readvalue = true;
					break;

				case OutputSwitches_t.ReferenceCircuitToBeUsed:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF7,state);
					readvalue = true;
					break;

				case OutputSwitches_t.DUT_WithSSRSwitch:
					// States 0 to 2 go to GPF9 and larger ones to GPF4; Dalibuster2Relay only ever
					// passes 0 or 1.
					if(state <= 2)
					{
						DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF9,state);
					}
					else
					{
						DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Mirror_Resource_t.GPF4,state);
					}
					readvalue = true;
					break;

				// The isolated outputs write the same latch bits that Dalibuster2Relay uses for
				// OpenCircuit, LoadIncrease and ShortCircuit: output 1 is GPB1, output 2 is GPB3
				// and output 3 is GPB2.
				case OutputSwitches_t.Isolated_Output_1:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB1_2ndIOExpander,state);
					readvalue = true;

					break;

				case OutputSwitches_t.Isolated_Output_2:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB3_2ndIOExpander,state);
					readvalue = true;

					break;

				case OutputSwitches_t.Isolated_Output_3:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)DaliBuster2CommStackBase.ResourceName_PI32Reg_Bus_Latch_Resource_t.GPB2_2ndIOExpander,state);
					readvalue = true;

					break;

				// Unlike the other cases, the latch index here comes from ObjectDictionary rather
				// than from a comm stack resource name.
				case OutputSwitches_t.LampDisconnect:
					DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Latch_W,0x00,(byte)ObjectDictionary.OID_IRELAY_RELAYS_A7,state);
					readvalue = true;

					break;


				case OutputSwitches_t.TestRunningLED:
                    // TestRunningLED follows LampDisconnect, so its value is 9.
                    DaliBuster2CommStack.Instance(device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_Mirror_W,0x00,(byte)ObjectDictionary.OID_TEST_RUNNING_LED_ON_OFF,state);
					readvalue = true;

					break;

				default:
					readvalue = false;
					break;
			
			}

			return readvalue;
		}
	}
}
