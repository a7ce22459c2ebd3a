using System;
using System.Linq;
using DraviRix.Generic;


namespace DraviRix.Dali
{
	/// <summary>
	/// Define delegate for the observed events
	/// To add and Observer proceed as follow:
	/// IDaliObserver I=(IDaliObserver) MyDali;
	/// I.AddObserver (this.OnMyObserver)
	/// 
	/// with OnMyObserver the function defined as follow
	/// void OnMyObserver(IDaliObject DaliObject)
	/// {
	///   We have here the DaliObject currently transmitted
	///   
	/// }
	/// </summary>
	/// <param name="DaliObject"></param>
	public delegate void DaliObserve(IDaliObject DaliObject);

	/// <summary>
	/// Results for Dali Read and Write operation
	/// </summary>
	public enum DaliResults
		{
		/// <summary>
		/// Zero is the only success value; every failure code is negative, so a caller may test a
		/// result with "less than zero" as long as no positive code is added.
		/// </summary>
		Success        =  0,
		NoDataAvail    = -1,
		Collision      = -2,
		Unimplemented  = -3,
		Fail           = -4,
		/// <summary>
		/// InvalidNrBits is the last failure code. A new code must take a fresh negative number so
		/// that existing values keep their meaning.
		/// </summary>
		InvalidNrBits = -5,
		}

			/// <summary>
	/// This enum gives the opcodes as defined in the Dali interface definition.
	/// </summary>
	public enum DaliCommands103
		{
		/// <summary>
		/// These numbers are the opcodes sent in the frame, so each value must stay exactly as it
		/// is. Renumbering one entry changes what goes on the bus.
		/// </summary>
		INPUT_NOTIFICATION          = 0x00,
		POWER_NOTIFICATION          = 0x01,

		IDENTIFY_DEVICE             = 0x02,

		RESET_POWER_CYCLE_SEEN      = 0x03,

		RESET                       = 0x04,
		RESET_MEMORY_BANK           = 0x05,

		SET_SHORT_ADDRESS           = 0x06,
		ENABLE_WRITE_MEMORY         = 0x07,
		ENABLE_APPLICATION_CONTROLLER   = 0x08,
		DISABLE_APPLICATION_CONTROLLER  = 0x09,

		SET_OPERATING_MODE          = 0x0A,

		ADD_TO_DEVICE_GROUPS_0_15   = 0x0B,
		ADD_TO_DEVICE_GROUPS_16_31  = 0x0C,
		REMOVE_FROM_DEVICE_GROUPS_0_15 = 0x0D,
		REMOVE_FROM_DEVICE_GROUPS_16_31 = 0x0E,
		START_QUIESCENT_MODE        = 0x0F,
		STOP_QUIESCENT_MODE         = 0x10,

		ENABLE_POWER_CYCLE_NOTIFICATION = 0x11,
		DISABLE_POWER_CYCLE_NOTIFICATION= 0x12,

		SAVE_PERSISTENT_VARIABLES   = 0x13,
		QUERY_DEVICE_STATUS         = 0x14,
		QUERY_APPLICATION_CONTROLLER_ERROR = 0x15,
		QUERY_INPUT_DEVICE_ERROR    = 0x16,
		QUERY_MISSING_SHORT_ADDRESS = 0x17,
		QUERY_VERSION_NUMBER        = 0x18,
		QUERY_NUMBER_OF_INSTANCES   = 0x19,
		QUERY_CONTENT_DTR0          = 0x1A,
		QUERY_CONTENT_DTR1          = 0x1B,
		QUERY_CONTENT_DTR2          = 0x1C,

		QUERY_RANDOM_ADDRESS_H      = 0x1D,
		QUERY_RANDOM_ADDRESS_M      = 0x1E,
		QUERY_RANDOM_ADDRESS_L      = 0x1F,

		READ_MEMORY_LOCATION        = 0x20,

		QUERY_APPLICATION_CONTROLLER_ENABLED = 0x21,
		QUERY_OPERATING_MODE        = 0x22,
		QUERY_MANUFACTURER_SPECIFIC_MODE = 0x23,
		QUERY_QUIESCENT_MODE        = 0x24,

		QUERY_DEVICE_GROUPS_0_7     = 0x25,
		QUERY_DEVICE_GROUPS_8_15    = 0x26,
		QUERY_DEVICE_GROUPS_16_23   = 0x27,
		QUERY_DEVICE_GROUPS_24_31   = 0x28,

		QUERY_POWER_CYCLE_NOTIFICATION = 0x29,

		QUERY_DEVICE_CAPABILITIES   = 0x2A,

		QUERY_EXTENDED_VERSION_NUMBER = 0x2B,
		QUERY_RESET_STATE           = 0x2C,

		/* DALI 103 in addition: */
		SET_EVENT_PRIORITY          = 0x2D,

		ENABLE_INSTANCE             = 0x2E,
		DISABLE_INSTANCE            = 0x2F,

		SET_PRIMARY_INSTANCE_GROUP  = 0x30,
		SET_INSTANCE_GROUP_1        = 0x31,
		SET_INSTANCE_GROUP_2        = 0x32,
		SET_EVENT_SCHEME            = 0x33,
		SET_EVENT_FILTER            = 0x34,

		QUERY_INSTANCE_TYPE         = 0x35,
		QUERY_RESOLUTION            = 0x36,
		QUERY_INSTANCE_ERROR        = 0x37,
		QUERY_INSTANCE_STATUS       = 0x38,

		QUERY_EVENT_PRIORITY        = 0x39,
		QUERY_INSTANCE_ENABLED      = 0x3A,

		QUERY_PRIMARY_INSTANCE_GROUP= 0x3B,
		QUERY_INSTANCE_GROUP_1      = 0x3C,
		QUERY_INSTANCE_GROUP_2      = 0x3D,
		QUERY_EVENT_SCHEME          = 0x3E,

		QUERY_INPUT_VALUE           = 0x3F,
		QUERY_INPUT_VALUE_LATCH     = 0x40,

		QUERY_FEATURE_TYPE          = 0x41,
		QUERY_NEXT_FEATURE_TYPE     = 0x42,
		QUERY_EVENT_FILTER_0_7      = 0x43,
		QUERY_EVENT_FILTER_8_15     = 0x44,
		QUERY_EVENT_FILTER_16_23    = 0x45,
		/// <summary>
		/// From here the enum also holds the addressing-procedure commands and data-transfer
		/// register writes in one number space. The numbers are kept unique, so a cast from a byte
		/// lands on a single name.
		/// </summary>
		TERMINATE                   = 0x46,
		INITIALISE                  = 0x47,
		RANDOMISE                   = 0x48,
		COMPARE                     = 0x49,
		WITHDRAW                    = 0x4A,
		SEARCHADDRH                 = 0x4B,
		SEARCHADDRM                = 0x4C,
		SEARCHADDRL                 = 0x4D,
		PROGRAM_SHORT_ADDRESS       = 0x4E,
		VERIFY_SHORT_ADDRESS        = 0x4F,

		QUERY_SHORT_ADDRESS         = 0x50,
		WRITE_MEMORY_LOCATION       = 0x51,
		WRITE_MEMORY_LOCATION_NO_REPLY  = 0x52,


		/// <summary>
		/// The DTR0, DTR1 and DTR2 entries and the combined entries below share the numbering with
		/// the real opcodes. Code that treats every value as a bus opcode must allow for them.
		/// </summary>
		DTR0                        = 0x53,
		DTR1                        = 0x54,
		DTR2                        = 0x55,
		
		SEND_TESTFRAME              = 0x56,
		DIRECT_WRITE_MEMORY         = 0x57,
		DTR1_DTR0                   = (0x58),
		DTR2_DTR1                   = (0x59)
		}

	/// <summary>
	/// Defines the DALI 103 Instances
	/// </summary>
	public enum DaliInstance 
	{
		/// <summary>
		/// Instance numbers 0 to 31 run from 0x00 to 0x1F. Groups take 0x80 plus the group number,
		/// and types take 0xC0 plus the type number. For example, group 5 is 0x85 and type 5 is
		/// 0xC5.
		/// </summary>
		INSTANCE_NUMBER_0          = 0x00,
		INSTANCE_NUMBER_1          = 0x01,
		INSTANCE_NUMBER_2          = 0x02,
		INSTANCE_NUMBER_3          = 0x03,
		INSTANCE_NUMBER_4          = 0x04,
		INSTANCE_NUMBER_5          = 0x05,
		INSTANCE_NUMBER_6          = 0x06,
		INSTANCE_NUMBER_7          = 0x07,
		INSTANCE_NUMBER_8          = 0x08,
		INSTANCE_NUMBER_9          = 0x09,
		INSTANCE_NUMBER_10         = 0x0A,
		INSTANCE_NUMBER_11         = 0x0B,
		INSTANCE_NUMBER_12         = 0x0C,
		INSTANCE_NUMBER_13         = 0x0D,
		INSTANCE_NUMBER_14         = 0x0E,
		INSTANCE_NUMBER_15         = 0x0F,
		INSTANCE_NUMBER_16         = 0x10,
		INSTANCE_NUMBER_17         = 0x11,
		INSTANCE_NUMBER_18         = 0x12,
		INSTANCE_NUMBER_19         = 0x13,
		INSTANCE_NUMBER_20         = 0x14,
		INSTANCE_NUMBER_21         = 0x15,
		INSTANCE_NUMBER_22         = 0x16,
		INSTANCE_NUMBER_23         = 0x17,
		INSTANCE_NUMBER_24         = 0x18,
		INSTANCE_NUMBER_25         = 0x19,
		INSTANCE_NUMBER_26         = 0x1A,
		INSTANCE_NUMBER_27         = 0x1B,
		INSTANCE_NUMBER_28         = 0x1C,
		INSTANCE_NUMBER_29         = 0x1D,
		INSTANCE_NUMBER_30         = 0x1E,
		INSTANCE_NUMBER_31         = 0x1F,
		/// <summary>
		/// In the group and type blocks the high bits pick the block and the low five bits carry
		/// the index 0 to 31.
		/// </summary>
		INSTANCE_GROUP_0           = 0x80,
		INSTANCE_GROUP_1           = 0x81,
		INSTANCE_GROUP_2           = 0x82,
		INSTANCE_GROUP_3           = 0x83,
		INSTANCE_GROUP_4           = 0x84,
		INSTANCE_GROUP_5           = 0x85,
		INSTANCE_GROUP_6           = 0x86,
		INSTANCE_GROUP_7           = 0x87,
		INSTANCE_GROUP_8           = 0x88,
		INSTANCE_GROUP_9           = 0x89,
		INSTANCE_GROUP_10          = 0x8A,
		INSTANCE_GROUP_11          = 0x8B,
		INSTANCE_GROUP_12          = 0x8C,
		INSTANCE_GROUP_13          = 0x8D,
		INSTANCE_GROUP_14          = 0x8E,
		INSTANCE_GROUP_15          = 0x8F,
		INSTANCE_GROUP_16          = 0x90,
		INSTANCE_GROUP_17          = 0x91,
		INSTANCE_GROUP_18          = 0x92,
		INSTANCE_GROUP_19          = 0x93,
		INSTANCE_GROUP_20          = 0x94,
		INSTANCE_GROUP_21          = 0x95,
		INSTANCE_GROUP_22          = 0x96,
		INSTANCE_GROUP_23          = 0x97,
		INSTANCE_GROUP_24          = 0x98,
		INSTANCE_GROUP_25          = 0x99,
		INSTANCE_GROUP_26          = 0x9A,
		INSTANCE_GROUP_27          = 0x9B,
		INSTANCE_GROUP_28          = 0x9C,
		INSTANCE_GROUP_29          = 0x9D,
		INSTANCE_GROUP_30          = 0x9E,
		INSTANCE_GROUP_31          = 0x9F,
		INSTANCE_TYPE_0            = 0xC0,
		INSTANCE_TYPE_1            = 0xC1,
		INSTANCE_TYPE_2            = 0xC2,
		INSTANCE_TYPE_3            = 0xC3,
		INSTANCE_TYPE_4            = 0xC4,
		INSTANCE_TYPE_5            = 0xC5,
		INSTANCE_TYPE_6            = 0xC6,
		INSTANCE_TYPE_7            = 0xC7,
		INSTANCE_TYPE_8            = 0xC8,
		INSTANCE_TYPE_9            = 0xC9,
		INSTANCE_TYPE_10           = 0xCA,
		INSTANCE_TYPE_11           = 0xCB,
		INSTANCE_TYPE_12           = 0xCC,
		INSTANCE_TYPE_13           = 0xCD,
		INSTANCE_TYPE_14           = 0xCE,
		INSTANCE_TYPE_15           = 0xCF,
		INSTANCE_TYPE_16           = 0xD0,
		INSTANCE_TYPE_17           = 0xD1,
		INSTANCE_TYPE_18           = 0xD2,
		INSTANCE_TYPE_19           = 0xD3,
		INSTANCE_TYPE_20           = 0xD4,
		INSTANCE_TYPE_21           = 0xD5,
		INSTANCE_TYPE_22           = 0xD6,
		INSTANCE_TYPE_23           = 0xD7,
		INSTANCE_TYPE_24           = 0xD8,
		INSTANCE_TYPE_25           = 0xD9,
		INSTANCE_TYPE_26           = 0xDA,
		INSTANCE_TYPE_27           = 0xDB,
		INSTANCE_TYPE_28           = 0xDC,
		INSTANCE_TYPE_29           = 0xDD,
		INSTANCE_TYPE_30           = 0xDE,
		INSTANCE_TYPE_31           = 0xDF,
		/// <summary>
		/// Feature codes sit in ranges the plain selectors leave free. The number level is 0x20
		/// plus n, the group level is 0xA0 plus n, and the type level is 0x60 plus n. For example,
		/// feature on type 3 is 0x63.
		/// </summary>
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_0  = 0x20,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_1  = 0x21,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_2  = 0x22,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_3  = 0x23,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_4  = 0x24,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_5  = 0x25,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_6  = 0x26,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_7  = 0x27,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_8  = 0x28,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_9  = 0x29,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_10 = 0x2A,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_11 = 0x2B,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_12 = 0x2C,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_13 = 0x2D,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_14 = 0x2E,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_15 = 0x2F,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_16 = 0x30,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_17 = 0x31,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_18 = 0x32,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_19 = 0x33,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_20 = 0x34,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_21 = 0x35,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_22 = 0x36,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_23 = 0x37,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_24 = 0x38,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_25 = 0x39,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_26 = 0x3A,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_27 = 0x3B,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_28 = 0x3C,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_29 = 0x3D,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_30 = 0x3E,
		FEATURE_ON_INSTANCE_NUMBER_LEVEL_31 = 0x3F,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_0  = 0xA0,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_1  = 0xA1,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_2  = 0xA2,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_3  = 0xA3,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_4  = 0xA4,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_5  = 0xA5,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_6  = 0xA6,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_7  = 0xA7,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_8  = 0xA8,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_9  = 0xA9,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_10 = 0xAA,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_11 = 0xAB,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_12 = 0xAC,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_13 = 0xAD,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_14 = 0xAE,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_15 = 0xAF,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_16 = 0xB0,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_17 = 0xB1,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_18 = 0xB2,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_19 = 0xB3,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_20 = 0xB4,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_21 = 0xB5,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_22 = 0xB6,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_23 = 0xB7,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_24 = 0xB8,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_25 = 0xB9,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_26 = 0xBA,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_27 = 0xBB,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_28 = 0xBC,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_29 = 0xBD,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_30 = 0xBE,
		FEATURE_ON_INSTANCE_GROUP_LEVEL_31 = 0xBF,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_0   = 0x60,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_1   = 0x61,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_2   = 0x62,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_3   = 0x63,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_4   = 0x64,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_5   = 0x65,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_6   = 0x66,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_7   = 0x67,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_8   = 0x68,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_9   = 0x69,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_10  = 0x6A,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_11  = 0x6B,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_12  = 0x6C,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_13  = 0x6D,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_14  = 0x6E,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_15  = 0x6F,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_16  = 0x70,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_17  = 0x71,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_18  = 0x72,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_19  = 0x73,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_20  = 0x74,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_21  = 0x75,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_22  = 0x76,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_23  = 0x77,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_24  = 0x78,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_25  = 0x79,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_26  = 0x7A,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_27  = 0x7B,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_28  = 0x7C,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_29  = 0x7D,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_30  = 0x7E,
		FEATURE_ON_INSTANCE_TYPE_LEVEL_31  = 0x7F,
		/// <summary>
		/// Values 0xFC to 0xFF are single selectors. They are listed out of numeric order, and
		/// DEVICE (254, written in decimal as 0xFE) sits between 0xFC and 0xFF. Every value in this
		/// enum must stay distinct.
		/// </summary>
		FEATURE_ON_INSTANCE_BROADCAST_LEVEL = 0xFD,
		INSTANCE_BROADCAST = 0xFF,
		FEATURE_ON_DEVICE_LEVEL            = 0xFC,
		DEVICE                             = 254,
	}


	/// <summary>
	/// The bus driver contract. Each timing and voltage property is one driver setting, and the
	/// values are in the driver's own units.
	/// </summary>
	public interface IDali : IBus
	{
		/// <summary>
		/// The byte array is the frame payload after the address byte. A sendTwice value of true
		/// asks the driver to repeat the frame, spaced by SendTwiceTime.
		/// </summary>
		DaliResults Write(byte address, byte[] data, bool sendTwice);
		/// <summary>
		/// Returns NoDataAvail when no answer was read. The data byte is only meaningful on
		/// Success.
		/// </summary>
		DaliResults Read(ref byte data);


		/// <summary>
		/// Get/Set device High Time
		/// </summary>
		UInt16 HighTime 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set device Low time
		/// </summary>
		UInt16 LowTime 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/SetPost Transmit delay
		/// </summary>
		UInt16 postTxDelay
		{ 
			get; 
			set; 
		}


		/// <summary>
		/// Get/Set send twice delay
		/// </summary>
		UInt32 SendTwiceTime 
		{ 
			get; 
			set; 
		}


		/// <summary>
		/// Get/Set high voltage level
		/// </summary>
		short V_High
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set low voltage level
		/// </summary>
		short V_Low
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set Rise time
		/// </summary>
		byte RiseTime
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set Fall time
		/// </summary>
		byte FallTime
		{ 
			get; 
			set; 
		}

			
		/// <summary>
		/// A read-only text that names the bus resource this driver uses.
		/// </summary>
		string ResourceDescription
		{
			get;
		}

		/// <summary>
		/// This function check all Dali Properties
		/// Execute a series check:: Read back of properties and compares with
		/// expected values
		/// </summary>
		/// <returns></returns>
		bool CheckProperties();

		/// <summary>
		/// Check the physical status of the Bus signal
		/// 0x01 expect ground
		/// 0x05 expect if high time too long
		/// OxOD expect if no drop voltage happened or low time to short
		/// </summary>
		/// <param name="diag"></param>
		/// <returns></returns>
		bool RunDiagnostics(out byte diag);
	}



	/// <summary>
	/// DaliBuster 2 Parallel Dali Bus Driver
	/// </summary>
	public interface IDaliBuster2Dali : IDali, IBus
    {
		/// <summary>
		/// Get a unique ID for DaliBuster2 - Driver
		/// </summary>
		int DeviceId
			{
			get;
			}

		/// <summary>
		/// The folder where this driver writes its logs.
		/// </summary>
		string LogDirectory
			{
			get;
			}

		bool IsAwg
			{
			get;

			}

		string Version
			{
			get;
			}


}

  

  

  

    
    /// <summary>
    /// A sniffer gives each Attach its own handle and capture queue. Every later call needs that
    /// handle, and Detach ends it.
    /// </summary>
    public interface IDaliSniffer
	{
		/// <summary>
		/// Initiate sniffing
		/// </summary>
		/// <param name="ShowAllObjects">If true all objects are stored in the capture queue</param>
		/// <returns>Returns the handle to the sniffer</returns>
		int Attach(bool ShowAllObjects);

		/// <summary>
		/// Finalize sniffing
		/// </summary>
		/// <param name="handle">Handle, that has been obtained using Attach</param>
		void Detach(int handle);

		/// <summary>
		/// Start sniffing
		/// </summary>
		/// <returns>True, if function succeeds</returns>
		bool Start();

		/// <summary>
		/// Stop sniffing
		/// </summary>
		/// <returns>True, if function succeeds</returns>
		bool Stop();

		/// <summary>
		/// Get a captured DALI Object from the queue
		/// </summary>
		/// <param name="handle">Handle of sniffer object</param>
		/// <param name="obj">DALI Object</param>
		/// <param name="QueueSize">Size of the queue of captured objects</param>
		/// <returns>Returns true, if an object was taken from the queue; false, if none is available</returns>
		bool GetNextObject(int handle, ref DaliObjectRecord obj, ref int QueueSize);

		/// <summary>
		/// Retrieve raw data string
		/// </summary>
		/// <param name="handle">Handle of sniffer object</param>
		/// <param name="rawData">Raw data string</param>
		/// <param name="QueueSize">Size of raw data queue</param>
		/// <returns>Returns true, if a raw data string was taken from the queue; false, if none is available</returns>
		bool GetNextRawData( int handle, ref string rawData, ref int QueueSize);

		/// <summary>
		/// Clear queues
		/// </summary>
		/// <param name="handle">Handle of sniffer object</param>
		void ClearQueues(int handle);
	}



	/// <summary>
	/// One bus frame. It bundles the address, instance and opcode with the driver settings it may
	/// push to the bus when it is written.
	/// </summary>
	public interface IDaliObject
	{
		/// <summary>
		/// Returns the DALI command type
		/// </summary>
		DaliCommands Command {get; }
		/// <summary>
		/// The same opcode seen through the DALI 103 table, used for 24 bit frames (NumberBitForwardFrame 24).
		/// </summary>
		DaliCommands103 Command103 {get; }

		/// <summary>
		/// Returns the DALI command type
		/// </summary>
		DaliCommandType Type {get; }

		/// <summary>
		/// Returns the number of bit in forward frame transmitted over the bus
		/// 16, 17 or 24
		/// </summary>
		byte NumberBitForwardFrame {get; }
		/// <summary>
		/// Get/SetForward Frame Address
		/// </summary>
		byte Address {get; set;	}

		/// <summary>
		/// Get/Set Instance
		/// </summary>
		byte Instance {get; set;}

		/// <summary>
		/// Get/Set Opcode
		/// </summary>
		byte Opcode {get; set;	}

		/// <summary>
		/// Get/Set the value for write commands, or get the answer of a query after Read
		/// </summary>
		byte Value {get; set;	}

		/// <summary>
		/// Checks if Address, instance and the Opcode refer to device type 102 frame or to device type >= 103
		/// </summary>
		bool ApplicationExtended {get; }

		/// <summary>
		/// Get/Set send twice
		/// </summary>
		bool SendTwice {get; set; }

		/// <summary>
		/// True transmit query
		/// False transmit command
		/// </summary>
		bool Query
		{
			// Read-only, because it follows from the command, not from the caller.
			get;
		}

		/// <summary>
		/// Get the forward frame as string pattern.
		/// The command class sets it; only the InstancePattern and OpcodePattern setters change it.
		/// For devices type >= 103 this pattern is constructed with the Opcode, Instance and address Pattern.
		/// 
		/// Example: Dali_OFF has the pattern "YAAAAAA1:00000000", the address pattern and the
		/// opcode pattern separated by ':'. Its AddressPattern is "YAAAAAA1" and its
		/// OpcodePattern is "00000000".
		/// 
		/// For Devices type >= 103 it's generally as follow
		/// "AAAAAA SN TTTT OOOOOOOO"
		/// 
		/// A: Address
		/// S: Selector for Address 1/0
		/// N: Instance Type 1/0
		/// T: Instance
		/// O: Command
		/// </summary>
		string Pattern
		{
			// Read-only, because the full frame is built from the address, instance and opcode
			// parts.
			get;
		}

		/// <summary>
		/// Get the Address as binary pattern
		/// </summary>
		string AddressPattern
		{
			get;
		}

		/// <summary>
		/// Get the instance or Opcode as binary pattern
		/// </summary>
		string InstancePattern
		{
			get;
			set;
		}


		/// <summary>
		/// Get the instance or Opcode as binary pattern
		/// </summary>
		string OpcodePattern
		{
			get;
			set;
		}

		/// <summary>
		/// Get the value of the read result
		/// </summary>
		DaliResults ReadResult
		{
			get; 
			set;
		}

		/// <summary>
		/// Get/Set request for Device High Time
		/// Depends on Hardware Support !!
		/// </summary>
		UInt16 HighTime 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set request for devie Low time
		/// Depends on Hardware Support !!
		/// </summary>
		UInt16 LowTime 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set request for Post Transmit delay
		/// Depends on Hardware Support !!
		/// </summary>
		UInt16 postTxDelay
		{ 
			get; 
			set; 
		}


		/// <summary>
		/// Get/Set meassured Fall time
		/// Depends on Hardware Support !!
		/// </summary>
		byte FallTime
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set meassured Rise time
		/// Depends on Hardware Support !!
		/// </summary>
		byte RiseTime
		{ 
			get; 
			set; 
		}


		/// <summary>
		/// Get/Set request for High voltage level
		/// Depends on Hardware Support !!
		/// </summary>
		short V_High
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set request for low voltage level
		/// Depends on Hardware Support !!
		/// </summary>
		short V_Low
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Get/Set request for send twice delay
		/// Depends on Hardware Support !!
		/// </summary>
		UInt32 SendTwiceTime 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Transmit to the bus an object as filled before by the constructor
		/// </summary>
		/// <param name="dali"></param>
		/// <param name="SetDaliParamsFromObject"></param>
		/// <returns></returns>
		DaliResults Write(IDali dali, bool SetDaliParamsFromObject);

		/// <summary>
		/// Transmit to the bus an object as filled before by the constructor
		/// </summary>
		/// <param name="dali"></param>
		/// <returns></returns>
		DaliResults Write(IDali dali);

		/// <summary>
		/// Query bus for a Backward Frame
		/// </summary>
		/// <param name="dali"></param>
		/// <param name="SetDaliParamsFromObject"></param>
		/// <returns></returns>
		DaliResults Read(IDali dali, bool SetDaliParamsFromObject);

		/// <summary>
		/// Query bus for a Backward Frame
		/// </summary>
		/// <param name="dali"></param>
		/// <returns></returns>
		DaliResults Read(IDali dali);

		/// <summary>
		/// Query bus for a Backward Frame. ExpectedResult is not compared with the answer; it is
		/// only handed to an IDaliDebug stub as the answer to give.
		/// </summary>
		/// <param name="dali"></param>
		/// <param name="ExpectedResult"></param>
		/// <returns>
		/// DaliResult.Success: The device answered
		/// DaliResults.Collision: The bus sent a wrong byte or the device answered 0x00
		/// </returns>
		DaliResults Read(IDali dali, int ExpectedResult);

		/// <summary>
		/// Query bus for a Backward Frame. ExpectedResult is not compared with the answer; it is
		/// only handed to an IDaliDebug stub as the answer to give.
		/// </summary>
		/// <param name="dali"></param>
		/// <param name="ExpectedResult"></param>
		/// <param name="SetDaliParamsFromObject"></param>
		/// <returns>
		/// DaliResult.Success: The device answered
		/// DaliResults.Collision: The bus sent a wrong byte or the device answered 0x00
		/// </returns>
		DaliResults Read(IDali dali, int ExpectedResult, bool SetDaliParamsFromObject);


		}






	/// <summary>
	/// The opcode read through the DALI 103 command table only.
	/// </summary>
	public interface IDaliObject103
		{
		/// <summary>
		/// Returns the DALI command type
		/// </summary>
		DaliCommands103 Command {get; }

		}
		/// <summary>
	/// Provides access to a function which returns up to a maximum of 12 bytes. This function is meant to be
	/// used by DaliDebug to QueryMemory, reading the memory banks of a device.
	/// </summary>
		public interface IDaliDebug : IExpectedAnswerProvider
		{
		/// <summary>
		/// The list of accepted answers used to judge the memory read. An empty list gives nothing
		/// to match against.
		/// </summary>
		int[] ExpectedAnswers
			{
			get;
			set;
			}


		/// <summary>
		/// The raw input data read back, as text.
		/// </summary>
		string ReadInputData
			{
			get;
			}

		/// <summary>
		/// When true, the read is run as a sanity check and not as a plain memory query.
		/// </summary>
		bool IsSanityCheck
			{
			get;
			}


		}

		}
