using System.Windows.Forms;

namespace DraviRix.Dali
{
	#region 20 Part DEVICE_TYPE_1-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_1_START_IDENTIFICATION
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_START_IDENTIFICATION : DaliObjectBase
	{
		/// <summary>
		/// Opcodes 224 to 255 in the second byte mean nothing on their own. A device reads them as
		/// extended commands only when ENABLE DEVICE TYPE 1 comes just before. If anything else
		/// reaches the bus in between, the device drops the extended meaning. The fourth argument
		/// is true, so this configuration command is sent twice. The device acts only on the second
		/// copy, which must arrive soon after the first. The fifth argument is false because no
		/// backward frame is expected.
		/// </summary>
		public Dali_DEVICE_TYPE_1_START_IDENTIFICATION() : base(DaliCommands.DEVICE_TYPE_1_START_IDENTIFICATION, DaliCommandType.Configuration, "YAAAAAA1:11110000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_BATTERY_CHARGE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_BATTERY_CHARGE : DaliObjectBase
	{
		/// <summary>
		/// In "YAAAAAA1" the Y bit picks short or group addressing and the six A bits hold the
		/// address. The trailing 1 marks the second byte as a command rather than an arc level.
		/// Queries go out once and expect one answer byte. No answer is a normal result, not a
		/// failure, for devices that lack the feature.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_BATTERY_CHARGE() : base(DaliCommands.DEVICE_TYPE_1_QUERY_BATTERY_CHARGE, DaliCommandType.Query, "YAAAAAA1:11110001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_TEST_TIMING
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_TEST_TIMING : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110010 (242) is reused by types 2, 3, 4 and 5 with other meanings. The last
		/// enabled device type decides which command a device sees, so the pattern alone can't be
		/// used to look up the class.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_TEST_TIMING() : base(DaliCommands.DEVICE_TYPE_1_QUERY_TEST_TIMING, DaliCommandType.Query, "YAAAAAA1:11110010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_DURATION_TEST_RESULT
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_DURATION_TEST_RESULT : DaliObjectBase
	{
		/// <summary>
		/// One of the sequential queries of type 1 from 241 upward. Each opcode is one more than
		/// the one before: 11110011 = 243.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_DURATION_TEST_RESULT() : base(DaliCommands.DEVICE_TYPE_1_QUERY_DURATION_TEST_RESULT, DaliCommandType.Query, "YAAAAAA1:11110011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_LAMP_EMERGENCY_TIME
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_LAMP_EMERGENCY_TIME : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110100 (244) also stands for QUERY LOAD DECREASE in type 3 and QUERY SUPPLY
		/// FREQUENCY in type 4.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_LAMP_EMERGENCY_TIME() : base(DaliCommands.DEVICE_TYPE_1_QUERY_LAMP_EMERGENCY_TIME, DaliCommandType.Query, "YAAAAAA1:11110100", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_LAMP_TOTAL_OPERATION_TIME
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_LAMP_TOTAL_OPERATION_TIME : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110101 (245) also stands for QUERY LOAD INCREASE in type 3 and QUERY RMS
		/// LOAD VOLTAGE in type 4.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_LAMP_TOTAL_OPERATION_TIME() : base(DaliCommands.DEVICE_TYPE_1_QUERY_LAMP_TOTAL_OPERATION_TIME, DaliCommandType.Query, "YAAAAAA1:11110101", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EMERGENCY_LEVEL
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_LEVEL : DaliObjectBase
	{
		/// <summary>
		/// The answer is a single byte. The opcode is 11110110 = 246.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_LEVEL() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EMERGENCY_LEVEL, DaliCommandType.Query, "YAAAAAA1:11110110", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EMERGENCY_MIN_LEVEL
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MIN_LEVEL : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110111 (247) is followed by 11111000 (248) for the maximum level. Keep the
		/// pair together when reordering.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MIN_LEVEL() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EMERGENCY_MIN_LEVEL, DaliCommandType.Query, "YAAAAAA1:11110111", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EMERGENCY_MAX_LEVEL
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MAX_LEVEL : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111000 = 248 also stands for QUERY THERMAL OVERLOAD in type 3 and QUERY
		/// LOAD RATING in type 4.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MAX_LEVEL() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EMERGENCY_MAX_LEVEL, DaliCommandType.Query, "YAAAAAA1:11111000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_RATED_DURATION
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_RATED_DURATION : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111001 (249) also stands for QUERY REFERENCE RUNNING in types 3 and 4.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_RATED_DURATION() : base(DaliCommands.DEVICE_TYPE_1_QUERY_RATED_DURATION, DaliCommandType.Query, "YAAAAAA1:11111001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EMERGENCY_MODE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MODE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111010 (250) also stands for QUERY HID FEATURES in type 2 and QUERY
		/// REFERENCE MEASUREMENT FAILED in types 3 and 4.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_MODE() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EMERGENCY_MODE, DaliCommandType.Query, "YAAAAAA1:11111010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_FEATURES
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_FEATURES : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111011 = 251. The answer byte is a bit field, so read it bit by bit rather
		/// than as a number.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_FEATURES() : base(DaliCommands.DEVICE_TYPE_1_QUERY_FEATURES, DaliCommandType.Query, "YAAAAAA1:11111011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_FAILURE_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_FAILURE_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111100 (252) also stands for QUERY STORED HID FAILURE in type 2.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_FAILURE_STATUS() : base(DaliCommands.DEVICE_TYPE_1_QUERY_FAILURE_STATUS, DaliCommandType.Query, "YAAAAAA1:11111100", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EMERGENCY_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111101 (253) also stands for QUERY HID STATUS in type 2.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EMERGENCY_STATUS() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EMERGENCY_STATUS, DaliCommandType.Query, "YAAAAAA1:11111101", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_1_QUERY_EXTENDED_VERSION_NUMBER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
	{
		/// <summary>
		/// Every device type here gives QUERY EXTENDED VERSION NUMBER the same opcode 11111111
		/// (255). The answer tells which device type replied only because the enable command sent
		/// before it picks the type.
		/// </summary>
		public Dali_DEVICE_TYPE_1_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_1_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_1_ENABLE_DEVICE_TYPE_1
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_1_ENABLE_DEVICE_TYPE_1 : DaliObjectBase
	{
		/// <summary>
		/// The first byte 11000001 (0xC1) is a special command and carries no address. Every device
		/// on the bus reads it, so it is not sent twice and gets no answer. The second byte is the
		/// device type number: 00000001 = 1. Send it directly before each extended command, not
		/// once per session.
		/// </summary>
		public Dali_DEVICE_TYPE_1_ENABLE_DEVICE_TYPE_1() : base(DaliCommands.DEVICE_TYPE_1_ENABLE_DEVICE_TYPE_1, DaliCommandType.Special, "11000001:00000001", false, false) { }
	}
	#endregion
	#region 20 Part DEVICE_TYPE_2-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_2_RESET_STORED_HID_FAILURE
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_RESET_STORED_HID_FAILURE : DaliObjectBase
	{
		/// <summary>
		/// This command is in the Control category but is still sent twice. The repeat flag follows
		/// the command, not the category. Its opcode 11100000 (224) is shared with the first
		/// configuration command of types 3 to 6.
		/// </summary>
		public Dali_DEVICE_TYPE_2_RESET_STORED_HID_FAILURE() : base(DaliCommands.DEVICE_TYPE_2_RESET_STORED_HID_FAILURE, DaliCommandType.Control, "YAAAAAA1:11100000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_START_IDENTIFICATION
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_START_IDENTIFICATION : DaliObjectBase
	{
		/// <summary>
		/// Same frame as START IDENTIFICATION for type 1, "YAAAAAA1:11110000". Only the enable
		/// command sent before it tells the two apart.
		/// </summary>
		public Dali_DEVICE_TYPE_2_START_IDENTIFICATION() : base(DaliCommands.DEVICE_TYPE_2_START_IDENTIFICATION, DaliCommandType.Configuration, "YAAAAAA1:11110000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_THERMAL_LOAD
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_THERMAL_LOAD : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110001 (241) is the first type 2 query. It sits right after the
		/// identification opcode 240.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_THERMAL_LOAD() : base(DaliCommands.DEVICE_TYPE_2_QUERY_THERMAL_LOAD, DaliCommandType.Query, "YAAAAAA1:11110001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_HB
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_HB : DaliObjectBase
	{
		/// <summary>
		/// Meant to pair with the LB query below. Read HB and then LB, and join them as (HB
		/// &lt;&lt; 8) | LB. For example, HB 1 and LB 44 give 300.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_HB() : base(DaliCommands.DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_HB, DaliCommandType.Query, "YAAAAAA1:11110010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_LB
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_LB : DaliObjectBase
	{
		/// <summary>
		/// The low byte of the value in the HB query. It means nothing on its own.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_LB() : base(DaliCommands.DEVICE_TYPE_2_QUERY_THERMAL_OVERLOAD_TIME_LB, DaliCommandType.Query, "YAAAAAA1:11110011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_HID_FEATURES
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_HID_FEATURES : DaliObjectBase
	{
		/// <summary>
		/// In type 2 the opcodes 244 to 249 are skipped, so the features query comes at 11111010
		/// (250).
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_HID_FEATURES() : base(DaliCommands.DEVICE_TYPE_2_QUERY_HID_FEATURES, DaliCommandType.Query, "YAAAAAA1:11111010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_ACTUAL_HID_FAILURE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_ACTUAL_HID_FAILURE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111011 = 251. The answer is a bit field.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_ACTUAL_HID_FAILURE() : base(DaliCommands.DEVICE_TYPE_2_QUERY_ACTUAL_HID_FAILURE, DaliCommandType.Query, "YAAAAAA1:11111011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_STORED_HID_FAILURE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_STORED_HID_FAILURE : DaliObjectBase
	{
		/// <summary>
		/// The stored failure stays after the fault is gone. RESET STORED HID FAILURE, sent twice,
		/// is needed to clear it.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_STORED_HID_FAILURE() : base(DaliCommands.DEVICE_TYPE_2_QUERY_STORED_HID_FAILURE, DaliCommandType.Query, "YAAAAAA1:11111100", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_HID_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_HID_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111101 = 253.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_HID_STATUS() : base(DaliCommands.DEVICE_TYPE_2_QUERY_HID_STATUS, DaliCommandType.Query, "YAAAAAA1:11111101", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
	{
		/// <summary>
		/// Same extended version opcode 255 as in the other types.
		/// </summary>
		public Dali_DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_2_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_2_ENABLE_DEVICE_TYPE_2
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_2_ENABLE_DEVICE_TYPE_2 : DaliObjectBase
	{
		/// <summary>
		/// The second byte 00000010 = 2 picks device type 2 for the next extended command.
		/// </summary>
		public Dali_DEVICE_TYPE_2_ENABLE_DEVICE_TYPE_2() : base(DaliCommands.DEVICE_TYPE_2_ENABLE_DEVICE_TYPE_2, DaliCommandType.Special, "11000001:00000010", false, false) { }
	}
	#endregion
	#region 20 Part DEVICE_TYPE_3-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_3_REFERENCE_SYSTEM_POWER
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_REFERENCE_SYSTEM_POWER : DaliObjectBase
	{
		/// <summary>
		/// The configuration range of types 3 to 6 starts at opcode 11100000 (224). Each of those
		/// commands is sent twice and gets no answer.
		/// </summary>
		public Dali_DEVICE_TYPE_3_REFERENCE_SYSTEM_POWER() : base(DaliCommands.DEVICE_TYPE_3_REFERENCE_SYSTEM_POWER, DaliCommandType.Configuration, "YAAAAAA1:11100000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_ENABLE_CURRENT_PROTECTOR
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_ENABLE_CURRENT_PROTECTOR : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100001 (225) also stands for SELECT DIMMING CURVE in type 4 and SET OUTPUT
		/// RANGE TO 0-10V in type 5.
		/// </summary>
		public Dali_DEVICE_TYPE_3_ENABLE_CURRENT_PROTECTOR() : base(DaliCommands.DEVICE_TYPE_3_ENABLE_CURRENT_PROTECTOR, DaliCommandType.Configuration, "YAAAAAA1:11100001", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_DISABLE_CURRENT_PROTECTOR
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_DISABLE_CURRENT_PROTECTOR : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100010 = 226. It undoes ENABLE CURRENT PROTECTOR. Both are sent twice.
		/// </summary>
		public Dali_DEVICE_TYPE_3_DISABLE_CURRENT_PROTECTOR() : base(DaliCommands.DEVICE_TYPE_3_DISABLE_CURRENT_PROTECTOR, DaliCommandType.Configuration, "YAAAAAA1:11100010", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_FEATURES
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_FEATURES : DaliObjectBase
	{
		/// <summary>
		/// In type 3 the features query is at 240, where types 1 and 2 put START IDENTIFICATION.
		/// The frames match, but one is a configuration command sent twice and the other a single
		/// query.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_FEATURES() : base(DaliCommands.DEVICE_TYPE_3_QUERY_FEATURES, DaliCommandType.Query, "YAAAAAA1:11110000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_FAILURE_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_FAILURE_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110001 = 241. The answer is a bit field.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_FAILURE_STATUS() : base(DaliCommands.DEVICE_TYPE_3_QUERY_FAILURE_STATUS, DaliCommandType.Query, "YAAAAAA1:11110001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_SHORT_CIRCUIT
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_SHORT_CIRCUIT : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110010 = 242.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_SHORT_CIRCUIT() : base(DaliCommands.DEVICE_TYPE_3_QUERY_SHORT_CIRCUIT, DaliCommandType.Query, "YAAAAAA1:11110010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_OPEN_CIRCUIT
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_OPEN_CIRCUIT : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110011 = 243.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_OPEN_CIRCUIT() : base(DaliCommands.DEVICE_TYPE_3_QUERY_OPEN_CIRCUIT, DaliCommandType.Query, "YAAAAAA1:11110011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_LOAD_DECREASE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_LOAD_DECREASE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110100 = 244.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_LOAD_DECREASE() : base(DaliCommands.DEVICE_TYPE_3_QUERY_LOAD_DECREASE, DaliCommandType.Query, "YAAAAAA1:11110100", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_LOAD_INCREASE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_LOAD_INCREASE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110101 = 245.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_LOAD_INCREASE() : base(DaliCommands.DEVICE_TYPE_3_QUERY_LOAD_INCREASE, DaliCommandType.Query, "YAAAAAA1:11110101", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ACTIVE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ACTIVE : DaliObjectBase
	{
		/// <summary>
		/// Reports whether the protector is active now. QUERY CURRENT PROTECTOR ENABLED, at 251,
		/// reports the setting instead.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ACTIVE() : base(DaliCommands.DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ACTIVE, DaliCommandType.Query, "YAAAAAA1:11110110", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_THERMAL_SHUT_DOWN
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_THERMAL_SHUT_DOWN : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110111 = 247.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_THERMAL_SHUT_DOWN() : base(DaliCommands.DEVICE_TYPE_3_QUERY_THERMAL_SHUT_DOWN, DaliCommandType.Query, "YAAAAAA1:11110111", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_THERMAL_OVERLOAD
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_THERMAL_OVERLOAD : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111000 = 248.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_THERMAL_OVERLOAD() : base(DaliCommands.DEVICE_TYPE_3_QUERY_THERMAL_OVERLOAD, DaliCommandType.Query, "YAAAAAA1:11111000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_REFERENCE_RUNNING
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_REFERENCE_RUNNING : DaliObjectBase
	{
		/// <summary>
		/// Can be polled after REFERENCE SYSTEM POWER to see whether the measurement is still
		/// running.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_REFERENCE_RUNNING() : base(DaliCommands.DEVICE_TYPE_3_QUERY_REFERENCE_RUNNING, DaliCommandType.Query, "YAAAAAA1:11111001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_REFERENCE_MEASUREMENT_FAILED
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_REFERENCE_MEASUREMENT_FAILED : DaliObjectBase
	{
		/// <summary>
		/// Read this once the reference run has stopped. The opcode 11111010 = 250.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_REFERENCE_MEASUREMENT_FAILED() : base(DaliCommands.DEVICE_TYPE_3_QUERY_REFERENCE_MEASUREMENT_FAILED, DaliCommandType.Query, "YAAAAAA1:11111010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ENABLED
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ENABLED : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111011 = 251. The answer reflects ENABLE or DISABLE CURRENT PROTECTOR.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ENABLED() : base(DaliCommands.DEVICE_TYPE_3_QUERY_CURRENT_PROTECTOR_ENABLED, DaliCommandType.Query, "YAAAAAA1:11111011", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_3_QUERY_EXTENDED_VERSION_NUMBER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111111 = 255, shared with every type.
		/// </summary>
		public Dali_DEVICE_TYPE_3_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_3_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_3_ENABLE_DEVICE_TYPE_3
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_3_ENABLE_DEVICE_TYPE_3 : DaliObjectBase
	{
		/// <summary>
		/// The second byte 00000011 = 3.
		/// </summary>
		public Dali_DEVICE_TYPE_3_ENABLE_DEVICE_TYPE_3() : base(DaliCommands.DEVICE_TYPE_3_ENABLE_DEVICE_TYPE_3, DaliCommandType.Special, "11000001:00000011", false, false) { }
	}
	#endregion
	#region 20 Part DEVICE_TYPE_4-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_4_REFERENCE_SYSTEM_POWER
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_REFERENCE_SYSTEM_POWER : DaliObjectBase
	{
		/// <summary>
		/// Same frame and flags as REFERENCE SYSTEM POWER in types 3 and 6. Only the enable command
		/// sent before it decides the target type.
		/// </summary>
		public Dali_DEVICE_TYPE_4_REFERENCE_SYSTEM_POWER() : base(DaliCommands.DEVICE_TYPE_4_REFERENCE_SYSTEM_POWER, DaliCommandType.Configuration, "YAAAAAA1:11100000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_SELECT_DIMMING_CURVE
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_SELECT_DIMMING_CURVE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100001 = 225. It is sent twice and gets no answer. The setting is read back
		/// through QUERY DIMMING CURVE at 238.
		/// </summary>
		public Dali_DEVICE_TYPE_4_SELECT_DIMMING_CURVE() : base(DaliCommands.DEVICE_TYPE_4_SELECT_DIMMING_CURVE, DaliCommandType.Configuration, "YAAAAAA1:11100001", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_DIMMING_CURVE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_DIMMING_CURVE : DaliObjectBase
	{
		/// <summary>
		/// Type 4 has queries at 238 and 239, below the usual 240 range. 11101110 = 238.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_DIMMING_CURVE() : base(DaliCommands.DEVICE_TYPE_4_QUERY_DIMMING_CURVE, DaliCommandType.Query, "YAAAAAA1:11101110", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_DIMMER_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_DIMMER_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11101111 = 239. It is shared with QUERY OUTPUT LEVEL in type 5.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_DIMMER_STATUS() : base(DaliCommands.DEVICE_TYPE_4_QUERY_DIMMER_STATUS, DaliCommandType.Query, "YAAAAAA1:11101111", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_FEATURES
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_FEATURES : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110000 = 240.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_FEATURES() : base(DaliCommands.DEVICE_TYPE_4_QUERY_FEATURES, DaliCommandType.Query, "YAAAAAA1:11110000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_FAILURE_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_FAILURE_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110001 = 241.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_FAILURE_STATUS() : base(DaliCommands.DEVICE_TYPE_4_QUERY_FAILURE_STATUS, DaliCommandType.Query, "YAAAAAA1:11110001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_DIMMER_TEMPERATURE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_DIMMER_TEMPERATURE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110010 = 242.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_DIMMER_TEMPERATURE() : base(DaliCommands.DEVICE_TYPE_4_QUERY_DIMMER_TEMPERATURE, DaliCommandType.Query, "YAAAAAA1:11110010", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_RMS_SUPPLY_VOLTAGE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_RMS_SUPPLY_VOLTAGE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110011 = 243.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_RMS_SUPPLY_VOLTAGE() : base(DaliCommands.DEVICE_TYPE_4_QUERY_RMS_SUPPLY_VOLTAGE, DaliCommandType.Query, "YAAAAAA1:11110011", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_SUPPLY_FREQUENCY
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_SUPPLY_FREQUENCY : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110100 = 244.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_SUPPLY_FREQUENCY() : base(DaliCommands.DEVICE_TYPE_4_QUERY_SUPPLY_FREQUENCY, DaliCommandType.Query, "YAAAAAA1:11110100", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_RMS_LOAD_VOLTAGE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_RMS_LOAD_VOLTAGE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110101 = 245.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_RMS_LOAD_VOLTAGE() : base(DaliCommands.DEVICE_TYPE_4_QUERY_RMS_LOAD_VOLTAGE, DaliCommandType.Query, "YAAAAAA1:11110101", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_RMS_LOAD_CURRENT
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_RMS_LOAD_CURRENT : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110110 = 246.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_RMS_LOAD_CURRENT() : base(DaliCommands.DEVICE_TYPE_4_QUERY_RMS_LOAD_CURRENT, DaliCommandType.Query, "YAAAAAA1:11110110", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_REAL_LOAD_POWER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_REAL_LOAD_POWER : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110111 = 247.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_REAL_LOAD_POWER() : base(DaliCommands.DEVICE_TYPE_4_QUERY_REAL_LOAD_POWER, DaliCommandType.Query, "YAAAAAA1:11110111", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_LOAD_RATING
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_LOAD_RATING : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111000 = 248.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_LOAD_RATING() : base(DaliCommands.DEVICE_TYPE_4_QUERY_LOAD_RATING, DaliCommandType.Query, "YAAAAAA1:11111000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_REFERENCE_RUNNING
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_REFERENCE_RUNNING : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111001 = 249.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_REFERENCE_RUNNING() : base(DaliCommands.DEVICE_TYPE_4_QUERY_REFERENCE_RUNNING, DaliCommandType.Query, "YAAAAAA1:11111001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_4_QUERY_REFERENCE_MEASUREMENT_FAILED
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_REFERENCE_MEASUREMENT_FAILED : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111010 = 250.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_REFERENCE_MEASUREMENT_FAILED() : base(DaliCommands.DEVICE_TYPE_4_QUERY_REFERENCE_MEASUREMENT_FAILED, DaliCommandType.Query, "YAAAAAA1:11111010", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_4_QUERY_EXTENDED_VERSION_NUMBER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111111 = 255.
		/// </summary>
		public Dali_DEVICE_TYPE_4_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_4_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_4_ENABLE_DEVICE_TYPE_4
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_4_ENABLE_DEVICE_TYPE_4 : DaliObjectBase
	{
		/// <summary>
		/// The second byte 00000100 = 4.
		/// </summary>
		public Dali_DEVICE_TYPE_4_ENABLE_DEVICE_TYPE_4() : base(DaliCommands.DEVICE_TYPE_4_ENABLE_DEVICE_TYPE_4, DaliCommandType.Special, "11000001:00000100", false, false) { }
	}
	#endregion
	#region 20 Part DEVICE_TYPE_5-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_1V_10V
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_1V_10V : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100000 = 224. It changes the output range, so it is sent twice.
		/// </summary>
		public Dali_DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_1V_10V() : base(DaliCommands.DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_1V_10V, DaliCommandType.Configuration, "YAAAAAA1:11100000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_0_10V
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_0_10V : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100001 = 225. It is the opposite range command to the one at 224.
		/// </summary>
		public Dali_DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_0_10V() : base(DaliCommands.DEVICE_TYPE_5_SET_OUTPUT_RANGE_TO_0_10V, DaliCommandType.Configuration, "YAAAAAA1:11100001", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_SWITCH_ON_INTERNAL_PULL_UP
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_SWITCH_ON_INTERNAL_PULL_UP : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100010 = 226.
		/// </summary>
		public Dali_DEVICE_TYPE_5_SWITCH_ON_INTERNAL_PULL_UP() : base(DaliCommands.DEVICE_TYPE_5_SWITCH_ON_INTERNAL_PULL_UP, DaliCommandType.Configuration, "YAAAAAA1:11100010", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_SWITCH_OFF_INTERNAL_PULL_UP
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_SWITCH_OFF_INTERNAL_PULL_UP : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100011 = 227. It undoes SWITCH ON INTERNAL PULL UP.
		/// </summary>
		public Dali_DEVICE_TYPE_5_SWITCH_OFF_INTERNAL_PULL_UP() : base(DaliCommands.DEVICE_TYPE_5_SWITCH_OFF_INTERNAL_PULL_UP, DaliCommandType.Configuration, "YAAAAAA1:11100011", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_STORE_DTR_AS_PHYSICAL_MINIMUM
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_STORE_DTR_AS_PHYSICAL_MINIMUM : DaliObjectBase
	{
		/// <summary>
		/// Stores the value already held in DTR. DTR must be loaded before both copies are sent.
		/// </summary>
		public Dali_DEVICE_TYPE_5_STORE_DTR_AS_PHYSICAL_MINIMUM() : base(DaliCommands.DEVICE_TYPE_5_STORE_DTR_AS_PHYSICAL_MINIMUM, DaliCommandType.Configuration, "YAAAAAA1:11100100", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_SELECT_DIMMING_CURVE
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_SELECT_DIMMING_CURVE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100101 = 229. This differs from 225 in type 4, so the opcode can't be
		/// copied across types.
		/// </summary>
		public Dali_DEVICE_TYPE_5_SELECT_DIMMING_CURVE() : base(DaliCommands.DEVICE_TYPE_5_SELECT_DIMMING_CURVE, DaliCommandType.Configuration, "YAAAAAA1:11100101", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_RESET_CONVERTER_SETTINGS
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_RESET_CONVERTER_SETTINGS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100110 = 230. It is sent twice.
		/// </summary>
		public Dali_DEVICE_TYPE_5_RESET_CONVERTER_SETTINGS() : base(DaliCommands.DEVICE_TYPE_5_RESET_CONVERTER_SETTINGS, DaliCommandType.Configuration, "YAAAAAA1:11100110", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_QUERY_DIMMING_CURVE
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_DIMMING_CURVE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11101110 = 238, the same as the type 4 dimming curve query.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_DIMMING_CURVE() : base(DaliCommands.DEVICE_TYPE_5_QUERY_DIMMING_CURVE, DaliCommandType.Query, "YAAAAAA1:11101110", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_QUERY_OUTPUT_LEVEL
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_OUTPUT_LEVEL : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11101111 = 239.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_OUTPUT_LEVEL() : base(DaliCommands.DEVICE_TYPE_5_QUERY_OUTPUT_LEVEL, DaliCommandType.Query, "YAAAAAA1:11101111", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_QUERY_CONVERTER_FEATURES
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_CONVERTER_FEATURES : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110000 = 240.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_CONVERTER_FEATURES() : base(DaliCommands.DEVICE_TYPE_5_QUERY_CONVERTER_FEATURES, DaliCommandType.Query, "YAAAAAA1:11110000", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_QUERY_FAILURE_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_FAILURE_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110001 = 241.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_FAILURE_STATUS() : base(DaliCommands.DEVICE_TYPE_5_QUERY_FAILURE_STATUS, DaliCommandType.Query, "YAAAAAA1:11110001", false, true) { }
	}
	/// <summary>
	/// DEVICE_TYPE_5_QUERY_CONVERTER_STATUS
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_CONVERTER_STATUS : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11110010 = 242.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_CONVERTER_STATUS() : base(DaliCommands.DEVICE_TYPE_5_QUERY_CONVERTER_STATUS, DaliCommandType.Query, "YAAAAAA1:11110010", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_5_QUERY_EXTENDED_VERSION_NUMBER
	/// Response:Yes
	/// Expected Backward Frame:Answer
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_QUERY_EXTENDED_VERSION_NUMBER : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11111111 = 255.
		/// </summary>
		public Dali_DEVICE_TYPE_5_QUERY_EXTENDED_VERSION_NUMBER() : base(DaliCommands.DEVICE_TYPE_5_QUERY_EXTENDED_VERSION_NUMBER, DaliCommandType.Query, "YAAAAAA1:11111111", false, true) { }
	}

	/// <summary>
	/// DEVICE_TYPE_5_ENABLE_DEVICE_TYPE_5
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_5_ENABLE_DEVICE_TYPE_5 : DaliObjectBase
	{
		/// <summary>
		/// The second byte 00000101 = 5.
		/// </summary>
		public Dali_DEVICE_TYPE_5_ENABLE_DEVICE_TYPE_5() : base(DaliCommands.DEVICE_TYPE_5_ENABLE_DEVICE_TYPE_5, DaliCommandType.Special, "11000001:00000101", false, false) { }
	}
	#endregion
	#region 20 Part DEVICE_TYPE_6-------------------------------------------------------
	/// <summary>
	/// DEVICE_TYPE_6_REFERENCE_SYSTEM_POWER
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_6_REFERENCE_SYSTEM_POWER : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100000 = 224. It is sent twice and gets no answer.
		/// </summary>
		public Dali_DEVICE_TYPE_6_REFERENCE_SYSTEM_POWER() : base(DaliCommands.DEVICE_TYPE_6_REFERENCE_SYSTEM_POWER, DaliCommandType.Configuration, "YAAAAAA1:11100000", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_6_ENABLE_CURRENT_PROTECTOR
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_6_ENABLE_CURRENT_PROTECTOR : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100001 = 225.
		/// </summary>
		public Dali_DEVICE_TYPE_6_ENABLE_CURRENT_PROTECTOR() : base(DaliCommands.DEVICE_TYPE_6_ENABLE_CURRENT_PROTECTOR, DaliCommandType.Configuration, "YAAAAAA1:11100001", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_6_DISABLE_CURRENT_PROTECTOR
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_6_DISABLE_CURRENT_PROTECTOR : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100010 = 226.
		/// </summary>
		public Dali_DEVICE_TYPE_6_DISABLE_CURRENT_PROTECTOR() : base(DaliCommands.DEVICE_TYPE_6_DISABLE_CURRENT_PROTECTOR, DaliCommandType.Configuration, "YAAAAAA1:11100010", true, false) { }
	}
	/// <summary>
	/// DEVICE_TYPE_6_SELECT_DIMMING_CURVE
	/// Response:None
	/// Expected Backward Frame:none
	/// Note: none
	/// </summary>	
	public class Dali_DEVICE_TYPE_6_SELECT_DIMMING_CURVE : DaliObjectBase
	{
		/// <summary>
		/// The opcode 11100011 = 227. In types 4 and 5 the dimming curve command uses other
		/// opcodes.
		/// </summary>
		public Dali_DEVICE_TYPE_6_SELECT_DIMMING_CURVE() : base(DaliCommands.DEVICE_TYPE_6_SELECT_DIMMING_CURVE, DaliCommandType.Configuration, "YAAAAAA1:11100011", true, false) { }
	}
	#endregion
}
