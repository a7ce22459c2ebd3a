using System;
using DraviRix.Generic;
using DraviRix.Utilities;

/// <summary>
/// All DALI stuff is in this namespace.
/// </summary>
namespace DraviRix.Dali
{
  /// <summary>
  /// Base class of every DALI command class, addressed commands as well as broadcast and
  /// special commands.
  /// </summary>
  public abstract class DaliObjectBase : IDaliObject
  {
    /// <summary>
    /// Static, so a change through DefaultAddress affects only objects constructed afterwards, as
    /// Initialize reads it then.
    /// </summary>
    private static byte defaultAddr = 255;
    private static byte defaultInstance = 254;

    private DaliCommands command;
    /// <summary>
    /// DALI-1 objects set it in their constructor; 16-bit objects keep RESET.
    /// </summary>
    private DaliCommands103 command103 = DaliCommands103.RESET;
    private DaliCommandType type;
    private bool sendTwice;
    private bool query;

    private byte[] data;
    private byte opcode;

    private byte val;
    private DaliResults readResult = DaliResults.NoDataAvail; // read result...
    private byte numberBitForwardFrame;
    private byte addr = defaultAddr;
    private byte instance = defaultInstance;
    private string pattern;

    /// <summary>
    /// Constructor of special and broadcast commands...
    /// </summary>
    protected DaliObjectBase(DaliCommands command, DaliCommandType type, string pattern, bool SendTwice = false, bool Query = false)
    {
      // 16 bits means an address byte and an opcode byte; 24 bits adds an instance byte between
      // them.
      numberBitForwardFrame = 16;
      this.command = command;
      Initialize(type, pattern, SendTwice, Query);
    }

    /// <summary>
    /// Constructor of special and broadcast commands DALI-1...
    /// </summary>
    protected DaliObjectBase(DaliCommands103 command103, DaliCommandType type, string pattern, bool SendTwice, bool Query)
    {
      numberBitForwardFrame = 24;
      this.command103 = command103;
      Initialize(type, pattern, SendTwice, Query);
    }

    private void Initialize(DaliCommandType type, string pattern, bool SendTwice, bool Query)
    {
      this.type = type;
      this.pattern = pattern;
      sendTwice = SendTwice;
      query = Query;
      // Timing and voltage defaults for every command object; Write and Read copy them onto the
      // bus when SetDaliParamsFromObject is true.
      HighTime = 417;
      LowTime = 417;
      FallTime = 3;
      RiseTime = 3;
      V_High = 16000;
      V_Low = 0;
      SendTwiceTime = 15000;
      postTxDelay = 10000;

      addr = defaultAddr;
      // The pattern is laid out as 8-character fields separated by one character: address at 0,
      // then instance at 9 and opcode at 18 for 24 bits, or opcode at 9 for 16 bits.
      addr = Utils.SetByteFromPattern(this.pattern.Substring(0, 8), addr);

      if (numberBitForwardFrame == 16)
      {
        opcode = Utils.SetByteFromPattern(this.pattern.Substring(9, 8), opcode);
        // data holds the payload after the address byte: { opcode } for 16 bits and { instance,
        // opcode } for 24 bits. The Instance and Opcode setters keep it in step.
        data = new byte[] { opcode };
      }
      else
      {
        instance = defaultInstance;
        instance = Utils.SetByteFromPattern(this.pattern.Substring(9, 8), instance);
        opcode = Utils.SetByteFromPattern(this.pattern.Substring(18, 8), opcode);
        data = new byte[] { instance, opcode };
      }
    }

    private DaliObjectBase()
    {
    }

    #region IDaliObject Members

    /// <summary>
    /// Default address used for broadcast and special commands only.
    /// The address given in the constructor of an concrete DaliObject
    /// class overrides this setting. Default value is 255.
    /// '0' in pattern means that defaultaddress is the same as normal address.
    /// </summary>
    public static byte DefaultAddress
    {
      get { return defaultAddr; }
      set { defaultAddr = value; }
    }

    /// <summary>
    /// Default instance byte used for broadcast and special commands only.
    /// The instance byte given in the constructor overrides this setting.
    /// Default value is 254.
    /// '0' in pattern means that defaultaddress is the same as normal address.
    /// </summary>
    public static byte DefaultInstance
    {
      get { return defaultInstance; }
      set { defaultInstance = value; }
    }

    public DaliCommands Command {
      get { return command; }
    }

    public DaliCommands103 Command103
    {
      get { return command103; }
    }
    /// <summary>
    /// Gets the command type.
    /// </summary>
    public DaliCommandType Type
    {
      get { return type; }
    }

    /// <summary>
    /// Gets the size of the Dali-1 command.
    /// </summary>
    public byte NumberBitForwardFrame
    {
      get { return numberBitForwardFrame; }
    }

    /// <summary>
    /// Gets/sets the address byte.
    /// Note: It is checked against the address pattern.
    /// </summary>
    public byte Address
    {
      get { return addr; }
      // Setting the address does not change data, since the address byte is passed to the bus on
      // its own.
      set { addr = Utils.SetByteFromPattern(AddressPattern, value); }
    }

    /// <summary>
    /// Only if the frame is dali-1
    /// Gets/sets the instance byte.
    /// Note: It is checked against the instance pattern.
    /// </summary>
    public byte Instance
    {
      get { return instance; }
      set { 
        instance = Utils.SetByteFromPattern(InstancePattern, value);
        // For a 16-bit frame only the field is changed, and data, which has no instance byte,
        // stays as it is.
        if (NumberBitForwardFrame == 24)
         data[0] = instance;
      }
    }

    /// <summary>
    /// Gets/sets the opcode byte.
    /// Note: It is checked against the opcode pattern.
    /// </summary>
    public byte Opcode
    {
      get { return opcode; }
      set { 
        opcode = Utils.SetByteFromPattern(OpcodePattern, value);
        if (NumberBitForwardFrame == 16)
         data[0] = opcode;
        else if (NumberBitForwardFrame == 24)
          data[1] = opcode;
      }
    }

    /// <summary>
    /// Gets the pattern. This is usefull only for programmer purpose
    /// (reading command), regular usage will not use it.
    /// First 8 bits crrespond to address pattern, next 8 bits corresponds
    /// to opcode pattern. '0' stands for zero bit pattern, '1' stand for one
    /// bit pattern and 'X' stands for default bit.
    /// </summary>
    public string Pattern
    {
      get { return pattern; }
    }

    /// <summary>
    /// Gets the address pattern, it is the first 8 bits of the Pattern property.
    /// </summary>
    public string AddressPattern
    {
      get { return pattern.Substring(0, 8); }
    }

    /// <summary>
    /// Gets the instance pattern, it is the second 8 bits of the Pattern property, if the command is a DALI_1.
    /// </summary>
    public string InstancePattern
    {
      get
      {
        if (NumberBitForwardFrame == 16)
          return "";
        else
          return pattern.Substring(9, 8);
      }
      set
      {
        string s = pattern.Substring(0, 9);
        s += value;
        if (NumberBitForwardFrame == 24)
          s += pattern.Substring(17);
        pattern = s;
      }
    }
    /// <summary>
    /// Gets the opcode pattern, it is the second opr third byte of the Pattern property, depending on the number of bits of the frame.
    /// </summary>
    public string OpcodePattern {
      get {
        if (NumberBitForwardFrame == 16)
          return pattern.Substring(9, 8);
        else
          return pattern.Substring(18, 8);
      }
      set
      {
        string s = pattern.Substring(0, NumberBitForwardFrame == 16 ? 9 : 18);
        s += value;
        pattern = s;
      }
    }

    /// <summary>
    /// Gets/sets the value for write commands, or gets the result of
    /// a read command after calling Read(IDali dali).
    /// </summary>
    public byte Value
    {
      get { return val; }
      set { val = value; }
    }

    /// <summary>
    /// Indicates if the preceding Device Type Selection command is neccessary. This is always true
    /// if the Command is an Application Extended Command.
    /// </summary>
    public bool ApplicationExtended
    {
      get { return DaliUtils.IsApplExtended(AddressPattern, OpcodePattern); }
    }

    /// <summary>
    /// Gets/sets flag for sending the command twice. Default is false.
    /// </summary>
    public bool SendTwice
    {
      get { return sendTwice; }
      set { sendTwice = value; }
    }

    /// <summary>
    /// Gets flag if the command is causing a response or not.
    /// Set by the Query argument of the constructor.
    /// </summary>
    public bool Query
    {
      get { return query; }
    }

    /// <summary>
    /// Gets the result of the Read command.
    /// </summary>
    public DaliResults ReadResult
    {
      get { return readResult; }
      set { readResult = value; }
    }

    /// <summary>
    /// Sends this DALI command to the dali bus. The timing properties
    /// are taken from the IDali interface.
    /// Note: this method does not use the returned value by backward frame!
    /// </summary>
    /// <param name="dali">the IDali interface</param>
    /// <returns>success or fail</returns>
    public DaliResults Write(IDali dali, bool SetDaliParamsFromObject)
    {
      if (SetDaliParamsFromObject)
        DaliUtils.SetIDaliParamsFromIDaliObject(this, dali);

      if (ApplicationExtended && Command != DaliCommands.QUERY_EXTENDED_VERSION_NUMBER) //Client ask also not to send the preceding command
      {
        // The device type sent before an application extended command is taken from bits 16 and up
        // of the command's enum value.
        byte[] devicetype = new byte[] { (byte)(((int)Command) >> 16) };
        DaliResults result = dali.Write(new Dali_ENABLE_DEVICE_TYPE_X().Address, devicetype, false);

        // When the device type selection fails, the command itself is not sent.
        if (result != DaliResults.Success)
          return result;
      }

      return dali.Write(addr, data, sendTwice);
    }

    /// <summary>
    /// Sends this DALI command to the dali bus. The timing properties
    /// are taken from the IDali interface.
    /// Note: this method does not use the returned value by backward frame!
    /// </summary>
    /// <param name="dali">the IDali interface</param>
    /// <returns>success or fail</returns>
    public DaliResults Write(IDali dali)
    {
      return Write(dali, true);
    }

    /// <summary>
    /// Send the command through the dali bus, and reads the 
    /// result if available. The result is stored in the 
    /// private member "val"
    /// </summary>
    /// <param name="dali">the IDali interface</param>
    public DaliResults Read(IDali dali, bool SetDaliParamsFromObject)
    {
      if (SetDaliParamsFromObject)
        DaliUtils.SetIDaliParamsFromIDaliObject(this, dali);

      // Stays Unimplemented for non-queries, which send nothing.
      readResult = DaliResults.Unimplemented;

      if (!query)
        return readResult; // this is not a query

      // The parameters were just applied above, and Write applies them again when the flag is set.
      readResult = Write(dali, SetDaliParamsFromObject);
      if (readResult != DaliResults.Success)
        return readResult; // write failure

      readResult = dali.Read(ref val);
      return readResult;
    }

    /// <summary>
    /// Send the command through the dali bus, and reads the 
    /// result if available. The result is stored in the 
    /// private member "val"
    /// </summary>
    /// <param name="dali">the IDali interface</param>
    public DaliResults Read(IDali dali)
    {
      return Read(dali, true);
    }

    /// <summary>
    /// In case the dali parameter is of IDaliDebug interface type the next answer 
    /// will be filled with the ExpectedAnswer parameter!
    /// </summary>
    public DaliResults Read(IDali dali, int ExpectedResult, bool SetDaliParamsFromObject)
    {
      // With the sanity-check stub the expected value is not used, so that stub can keep its own
      // answer sequence.
      if (dali is IDaliDebug && !(dali as IDaliDebug).IsSanityCheck)
        (dali as IDaliDebug).ExpectedAnswers = new int[] { ExpectedResult };

      return Read(dali, SetDaliParamsFromObject);
    }

    /// <summary>
    /// In case the dali parameter is of IDaliDebug interface type the next answer 
    /// will be filled with the ExpectedAnswer parameter!
    /// </summary>
    public DaliResults Read(IDali dali, int ExpectedResult)
    {
      return Read(dali, ExpectedResult, true);
    }


    #endregion

    #region IDali Members

    /// <summary>
    /// Placeholder.
    /// </summary>
    public ushort HighTime { get; set; }

    /// <summary>
    /// Placeholder.
    /// </summary>
    public ushort LowTime { get; set; }

    /// <summary>
    /// Placeholder.
    /// </summary>
    public ushort postTxDelay { get; set; }

    /// <summary>
    /// Placeholder.
    /// </summary>
    public byte FallTime { get; set; }
    /// <summary>
    /// Placeholder.
    /// </summary>
    public byte RiseTime { get; set; }
    /// <summary>
    /// Placeholder.
    /// </summary>
    public short V_High { get; set; }
    /// <summary>
    /// Placeholder.
    /// </summary>
    public short V_Low { get; set; }
    /// <summary>
    /// Placeholder.
    /// </summary>
    public uint SendTwiceTime { get; set; }

    #endregion



  }



  /// <summary>
  /// This is a stub to help SanityCheck to work.
  /// Use this IDali stub instead of the real one to 
  /// have a test about correctness of your protocol
  /// more correct....
  /// 
  /// I assume, that this stub is used in Read mode!!
  /// </summary>
  class DaliSanityCheckStub : IDali, IBus, IDaliDebug, DraviRix.Generic.IExpectedAnswerProvider
  {
    #region private members

    /// <summary>
    /// Queue of replies that Read hands out in order; -1 means no reply and -2 means collision.
    /// </summary>
    int[] ExpectedAnswers;
    int CurrentExpectedAnswer;

    private void Init()
    {
      // Only SendTwiceTime gets a value here; every other parameter starts at its type's default.
      SendTwiceTime = 80000;
    }
    #endregion

    #region constructors + destructors

    public DaliSanityCheckStub(string resourceDescription)
    {
      ResourceDescription = resourceDescription;
      Init();
    
      Logger.Instance.Log(Severity.Detail, this.ToString(), "Creating a " + this.GetType().ToString() + " DALI adaptor");
    }
    #endregion

    #region IDali interface

    DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
    {
      // log it
      string line = "";
      for (int bytecounter = 0; bytecounter < data.Length; bytecounter++)
        line += " 0x" + data[bytecounter].ToString("x2");

      Logger.Instance.Log(Severity.Info, this.ToString(), string.Format
        ("IDali.Write: 0x{0:x2}{1}, Sendtwice: {2}, result: {3}", address, line, sendTwice, DaliResults.Success));

      // Every write succeeds and is only logged, so no frame reaches a real bus.
      return DaliResults.Success;
    }

    DaliResults IDali.Read(ref byte data)
    {
      DaliResults result = DaliResults.NoDataAvail;

      // data is 0 for every result that is not a success.
      data = 0;

      if (expectedAnswerProvider != null)
      {
        string s = expectedAnswerProvider.GetNextValue();
        int val = -1;
        // A value that does not parse gives Fail; val stays -1, so the method returns Fail and not
        // NoDataAvail.
        try { val = int.Parse(s); }
        catch { result = DaliResults.Fail; }
        if (val == -2)
          result = DaliResults.Collision;

        if ((val != -1) && (val != -2))
        {
          // The cast keeps only the low 8 bits, so values outside 0..255 wrap.
          data = (byte)val;
          return DaliResults.Success;
        }
      }
      else
      {
        // With no answers left the result is Fail; a -1 entry gives NoDataAvail.
        if (ExpectedAnswers.Length == 0)
        {
          result = DaliResults.Fail;
        }
        else if ((ExpectedAnswers.Length - 1) < CurrentExpectedAnswer)
        {
          result = DaliResults.Fail;
        }
        else
        {
          int val = ExpectedAnswers[CurrentExpectedAnswer++];
          if (val == -2)
            result = DaliResults.Collision;
          if ((val != -1) && (val != -2))
          {
            data = (byte)val;
            return DaliResults.Success;
          }
        }
      }

      // log it
      Logger.Instance.Log(Severity.Info, this.ToString(), string.Format
        ("IDali.Read: 0x{0:x2}, result: {1}", data, result));

      return result;
    }

    short IDali.V_High
    {
      get;
      set;
    }

    short IDali.V_Low
    {
      get;
      set;
    }

    byte IDali.RiseTime
    {
      get;
      set;
    }

    byte IDali.FallTime
    {
      get;
      set;
    }

    ushort IDali.HighTime
    {
      get;
      set;
    }

    ushort IDali.LowTime
    {
      get;
      set;
    }

    ushort IDali.postTxDelay
    {
      get;
      set;
    }

    public uint SendTwiceTime { get; set; }

    /// <summary>
    /// Gets the description string of the resource.
    /// It is only meaningful for the DaliBuster2Driver bus,
    /// where the description is parsed to create the appropriate object.
    /// </summary>
    public string ResourceDescription { get; private set; }
    #endregion

    #region IBus interface
    int IBus.BusId
    {
      get { throw new System.NotSupportedException(); }
    }

    string IBus.Name
    {
      get { throw new System.NotSupportedException(); }
    }

    BusTypes IBus.BusType
    {
      get { throw new System.NotSupportedException(); }
    }

    BusStatus IBus.BusStatus
    {
      get { throw new System.NotSupportedException(); }
    }

    BusResults IBus.Start()
    {
      return BusResults.Success;
    }

    BusResults IBus.Stop()
    {
      return BusResults.Success;
    }
    #endregion

    #region Answer Provider

    private DraviRix.Generic.IExpectedAnswer expectedAnswerProvider;

    public void SetProvider(DraviRix.Generic.IExpectedAnswer answer)
    {
      expectedAnswerProvider = answer;
    }

    int[] IDaliDebug.ExpectedAnswers
    {
      get
      {
        return ExpectedAnswers;
      }

      set
      {
        ExpectedAnswers = value;
        // Setting a new array always starts again from its first answer.
        CurrentExpectedAnswer = 0;
      }
    }

    public string ReadInputData
    {
      get
      {
        // Each read consumes the provider's next value, so it moves forward the same sequence that
        // Read uses.
        if (expectedAnswerProvider != null)
          return expectedAnswerProvider.GetNextValue();
        return "";
      }
    }
    #endregion

    public bool IsSanityCheck
    {
      get { return true; }
    }
    public bool CheckProperties()
    {
      throw new NotSupportedException();
    }

    public bool RunDiagnostics(out byte diag)
    {
      throw new NotSupportedException();
    }
  }
}
