/*
 * Defines one DaliObjectBase subclass per command. Each one has only a constructor, which passes
 * the base a DaliCommands103 constant, a DaliCommandType, a frame pattern and two flags. A pattern
 * is three 8-character bit fields separated by colons. Digits are fixed bits, and letters mark
 * positions filled in elsewhere. Instance queries share the first two fields "YAAAAAA1:XXXXXXXX"
 * and differ only in a fixed third byte. The Special commands each have their own fixed first
 * field.
 */
using DraviRix.Utilities;
namespace DraviRix.Dali
{
	/// <summary>
	/// The instance queries all pass InstanceQuery with flags false, true. Their third fields rise
	/// in binary from 10001000 to 10001111 here and then continue from 10010000 in the event-filter
	/// queries.
	/// </summary>
	public class Dali103_QUERY_PRIMARY_INSTANCE_GROUP : DaliObjectBase
	{
		public Dali103_QUERY_PRIMARY_INSTANCE_GROUP() : base(DaliCommands103.QUERY_PRIMARY_INSTANCE_GROUP,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001000",false,true){}
	}
	public class Dali103_QUERY_INSTANCE_GROUP_1 : DaliObjectBase
	{
		public Dali103_QUERY_INSTANCE_GROUP_1() : base(DaliCommands103.QUERY_INSTANCE_GROUP_1,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001001",false,true){}
	}
	public class Dali103_QUERY_INSTANCE_GROUP_2 : DaliObjectBase
	{
		public Dali103_QUERY_INSTANCE_GROUP_2() : base(DaliCommands103.QUERY_INSTANCE_GROUP_2,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001010",false,true){}
	}
	public class Dali103_QUERY_EVENT_SCHEME : DaliObjectBase
	{
		public Dali103_QUERY_EVENT_SCHEME() : base(DaliCommands103.QUERY_EVENT_SCHEME,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001011",false,true){}
	}
	public class Dali103_QUERY_INPUT_VALUE : DaliObjectBase
	{
		public Dali103_QUERY_INPUT_VALUE() : base(DaliCommands103.QUERY_INPUT_VALUE,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001100",false,true){}
	}
	public class Dali103_QUERY_INPUT_VALUE_LATCH : DaliObjectBase
	{
		public Dali103_QUERY_INPUT_VALUE_LATCH() : base(DaliCommands103.QUERY_INPUT_VALUE_LATCH,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001101",false,true){}
	}
	public class Dali103_QUERY_FEATURE_TYPE : DaliObjectBase
	{
		public Dali103_QUERY_FEATURE_TYPE() : base(DaliCommands103.QUERY_FEATURE_TYPE,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001110",false,true){}
	}
	public class Dali103_QUERY_NEXT_FEATURE_TYPE : DaliObjectBase
	{
		public Dali103_QUERY_NEXT_FEATURE_TYPE() : base(DaliCommands103.QUERY_NEXT_FEATURE_TYPE,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10001111",false,true){}
	}
	/// <summary>
	/// These three event-filter queries take the next consecutive third bytes, 10010000, 10010001
	/// and 10010010.
	/// </summary>
	public class Dali103_QUERY_EVENT_FILTER_0_7 : DaliObjectBase
	{
		public Dali103_QUERY_EVENT_FILTER_0_7() : base(DaliCommands103.QUERY_EVENT_FILTER_0_7,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10010000",false,true){}
	}
	public class Dali103_QUERY_EVENT_FILTER_8_15 : DaliObjectBase
	{
		public Dali103_QUERY_EVENT_FILTER_8_15() : base(DaliCommands103.QUERY_EVENT_FILTER_8_15,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10010001",false,true){}
	}
	public class Dali103_QUERY_EVENT_FILTER_16_23 : DaliObjectBase
	{
		public Dali103_QUERY_EVENT_FILTER_16_23() : base(DaliCommands103.QUERY_EVENT_FILTER_16_23,DaliCommandType.InstanceQuery,"YAAAAAA1:XXXXXXXX:10010010",false,true){}
	}
	/// <summary>
	/// TERMINATE is the only pattern with no letter positions, so its frame is fully fixed.
	/// </summary>
	public class Dali103_TERMINATE : DaliObjectBase
	{
		public Dali103_TERMINATE() : base(DaliCommands103.TERMINATE,DaliCommandType.Special,"11000001:00000000:00000000",false,false){}
	}
	/// <summary>
	/// INITIALISE and RANDOMISE are the only commands here whose first flag is true. INITIALISE
	/// also leaves its third byte open, while RANDOMISE fixes it at zero.
	/// </summary>
	public class Dali103_INITIALISE : DaliObjectBase
	{
		public Dali103_INITIALISE() : base(DaliCommands103.INITIALISE,DaliCommandType.Special,"11000001:00000001:XXXXXXXX",true,false){}
	}
	public class Dali103_RANDOMISE : DaliObjectBase
	{
		public Dali103_RANDOMISE() : base(DaliCommands103.RANDOMISE,DaliCommandType.Special,"11000001:00000010:00000000",true,false){}
	}
	/// <summary>
	/// Most Special commands share the first byte 11000001 and are told apart by the second byte.
	/// Here that byte counts up from 00000000 for TERMINATE to 00001010 for QUERY_SHORT_ADDRESS.
	/// </summary>
	public class Dali103_COMPARE : DaliObjectBase
	{
		public Dali103_COMPARE() : base(DaliCommands103.COMPARE,DaliCommandType.Special,"11000001:00000011:00000000",false,true){}
	}
	public class Dali103_WITHDRAW : DaliObjectBase
	{
		public Dali103_WITHDRAW() : base(DaliCommands103.WITHDRAW,DaliCommandType.Special,"11000001:00000100:00000000",false,false){}
	}
	/// <summary>
	/// The three SEARCHADDR commands differ only in the second byte, 00000101 to 00000111, and each
	/// leaves the third byte open.
	/// </summary>
	public class Dali103_SEARCHADDRH : DaliObjectBase
	{
		public Dali103_SEARCHADDRH() : base(DaliCommands103.SEARCHADDRH,DaliCommandType.Special,"11000001:00000101:XXXXXXXX",false,false){}
	}
	public class Dali103_SEARCHADDRM : DaliObjectBase
	{
		public Dali103_SEARCHADDRM() : base(DaliCommands103.SEARCHADDRM,DaliCommandType.Special,"11000001:00000110:XXXXXXXX",false,false){}
	}
	public class Dali103_SEARCHADDRL : DaliObjectBase
	{
		public Dali103_SEARCHADDRL() : base(DaliCommands103.SEARCHADDRL,DaliCommandType.Special,"11000001:00000111:XXXXXXXX",false,false){}
	}
	public class Dali103_PROGRAM_SHORT_ADDRESS : DaliObjectBase
	{
		public Dali103_PROGRAM_SHORT_ADDRESS() : base(DaliCommands103.PROGRAM_SHORT_ADDRESS,DaliCommandType.Special,"11000001:00001000:XXXXXXXX",false,false){}
	}
	public class Dali103_VERIFY_SHORT_ADDRESS : DaliObjectBase
	{
		public Dali103_VERIFY_SHORT_ADDRESS() : base(DaliCommands103.VERIFY_SHORT_ADDRESS,DaliCommandType.Special,"11000001:00001001:XXXXXXXX",false,true){}
	}
	public class Dali103_QUERY_SHORT_ADDRESS : DaliObjectBase
	{
		public Dali103_QUERY_SHORT_ADDRESS() : base(DaliCommands103.QUERY_SHORT_ADDRESS,DaliCommandType.Special,"11000001:00001010:00000000",false,true){}
	}
	/// <summary>
	/// This differs from the NO_REPLY form below only in the last bit of the second byte and the
	/// second flag: true here, false there.
	/// </summary>
	public class Dali103_WRITE_MEMORY_LOCATION : DaliObjectBase
	{
		public Dali103_WRITE_MEMORY_LOCATION() : base(DaliCommands103.WRITE_MEMORY_LOCATION,DaliCommandType.Special,"11000001:00100000:XXXXXXXX",false,true){}
	}
	public class Dali103_WRITE_MEMORY_LOCATION_NO_REPLY : DaliObjectBase
	{
		public Dali103_WRITE_MEMORY_LOCATION_NO_REPLY() : base(DaliCommands103.WRITE_MEMORY_LOCATION_NO_REPLY,DaliCommandType.Special,"11000001:00100001:XXXXXXXX",false,false){}
	}
	/// <summary>
	/// DTR0, DTR1, DTR2 and SEND_TESTFRAME use second bytes 00110000 to 00110011, with the third
	/// byte open.
	/// </summary>
	public class Dali103_DTR0 : DaliObjectBase
	{
		public Dali103_DTR0() : base(DaliCommands103.DTR0,DaliCommandType.Special,"11000001:00110000:XXXXXXXX",false,false){}
	}
	public class Dali103_DTR1 : DaliObjectBase
	{
		public Dali103_DTR1() : base(DaliCommands103.DTR1,DaliCommandType.Special,"11000001:00110001:XXXXXXXX",false,false){}
	}
	public class Dali103_DTR2 : DaliObjectBase
	{
		public Dali103_DTR2() : base(DaliCommands103.DTR2,DaliCommandType.Special,"11000001:00110010:XXXXXXXX",false,false){}
	}
	public class Dali103_SEND_TESTFRAME : DaliObjectBase
	{
		public Dali103_SEND_TESTFRAME() : base(DaliCommands103.SEND_TESTFRAME,DaliCommandType.Special,"11000001:00110011:XXXXXXXX",false,false){}
	}
	/// <summary>
	/// This and the two paired-DTR commands break from 11000001. Each has its own first byte and
	/// leaves both remaining bytes open.
	/// </summary>
	public class Dali103_DIRECT_WRITE_MEMORY : DaliObjectBase
	{
		public Dali103_DIRECT_WRITE_MEMORY() : base(DaliCommands103.DIRECT_WRITE_MEMORY,DaliCommandType.Special,"11000101:XXXXXXXX:XXXXXXXX",false,true){}
	}
	public class Dali103_DTR1_DTR0 : DaliObjectBase
	{
		public Dali103_DTR1_DTR0() : base(DaliCommands103.DTR1_DTR0,DaliCommandType.Special,"11000111:XXXXXXXX:XXXXXXXX",false,false){}
	}
	/// <summary>
	/// This is the last command defined. It has first byte 11001001 and flags false, false, like
	/// DTR1_DTR0.
	/// </summary>
	public class Dali103_DTR2_DTR1 : DaliObjectBase
	{
		public Dali103_DTR2_DTR1() : base(DaliCommands103.DTR2_DTR1,DaliCommandType.Special,"11001001:XXXXXXXX:XXXXXXXX",false,false){}
	}
}
