/*
 * Wraps an IDali engine, forwards every bus call to it and, while recording is on, appends C#
 * statements to a text buffer that would repeat the same calls. Write decodes one- or two-byte
 * frames into DALI command objects. It builds an expression that recreates each one, adjusting
 * address, instance and opcode only where they differ from the command's defaults, and records it
 * as a Query or Command call. Frames it cannot decode are recorded as raw writes. Before each
 * recorded action, Prepare adds a Delay for pauses over 100 ms and assignments for changed timing
 * parameters. Read attaches the next answer to the last recorded query and passes it to the
 * observers, and MakeScript wraps the buffer in a complete Script class.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DraviRix.Generic;
using DraviRix.Utilities;


namespace DraviRix.Dali
{
  /// <summary>
  /// This class implements DALI recorder.
  /// It allows the user click thorugh GUI-interface and create macro.
  /// This code should be run without threads.
  /// </summary>
  public class DaliMacro : IDali, IBus, IMacroRecorder, IDaliObserver
  {  
    /// <summary>
    /// Inner engine that receives every call, whether or not recording is on; the constructor reads
    /// its parameters at once, so it must not be null.
    /// </summary>
    private IDali dali;
    /// <summary>
    /// Gates AddCode and the Prepare calls in Write, Start and Stop; Write, Read and the property
    /// setters still reach the inner engine when it is false.
    /// </summary>
    private bool running;
    /// <summary>
    /// Time of the last recorded action; HandleDelay measures the pause from here and resets it.
    /// </summary>
    private DateTime timestamp;
    /// <summary>
    /// Data byte of the most recent ENABLE_DEVICE_TYPE_X write; 0 means none is pending, and the
    /// next single-byte Write consumes it.
    /// </summary>
    private byte device_type;

    /// <summary>
    /// Parameter snapshots; HandleDaliParams emits an assignment for each one whose current inner
    /// value differs from its snapshot.
    /// </summary>
    ushort prev_HighTime;
    ushort prev_LowTime;
    ushort prev_postTxDelay;
    uint prev_SendTwiceTime;
    short prev_V_High;
    short prev_V_Low;
    byte prev_RiseTime;
    byte prev_FallTime;

    /// <summary>
    /// This variable is used to get answer from query command in Read()!
    /// </summary>
    IDaliObject last_query;

    /// <summary>
    /// Returns the recorded code until the moment.
    /// </summary>
    public string Code
    {
      // Each recorded statement is followed by \r\n, so a non-empty buffer always ends with a line
      // break.
      get { return the_code; }
    }    

    /// <summary>
    /// This is the original dali interface engine
    /// </summary>
    public IDali Dali
    {
      get { return dali; }
    }

    /// <summary>
    /// Constructor. The original interface must be given.
    /// </summary>
    public DaliMacro(IDali dali)
    {
      this.dali = dali;
      // Takes the first snapshot so that only later parameter changes become code.
      InitParams();
    }

    #region IMacroRecorder Members

    /// <summary>
    /// Clears the previously recorded code and starts the recording.
    /// </summary>
    public void Record()
    {
      running = true;
      // Recording restarts from an empty buffer; earlier code is lost here rather than in Stop or
      // Pause.
      the_code = "";
      // Re-snapshots so that changes made before recording started are not emitted.
      InitParams();
      // Without this reset, the first recorded action would get a Delay covering the whole time
      // since the last action or construction.
      timestamp = DateTime.Now;
    }

    /// <summary>
    /// Stops recording of the code, but does not clear the previously recorded code.
    /// </summary>
    void IMacroRecorder.Stop()
    {
      // Keeps the buffer; recording can only be switched on again through Record, which clears it.
      running = false;
    }

    /// <summary>
    /// Stops the recording.
    /// </summary>
    public void Pause()
    {
      // Has the same effect as IMacroRecorder.Stop.
      running = false;
    }

    /// <summary>
    /// Tells whether DaliMacro is currently running or not.
    /// </summary>
    public bool Running
    {
      get { return running; }
    }

    #endregion

    /// <summary>
    /// The C# code formatted as compilable code text.
    /// </summary>
    public string Script
    {
      get
      {
        // Built on each read from the current buffer and the inner engine's ResourceDescription,
        // so it reflects recording still in progress.
        return MakeScript(Code, ResourceDescription);
      }
    }

    private string the_code = "";

    /// <summary>
    /// This function simply puts a \r\n at the end, c#-code compatible!
    /// </summary>
    private static void AddString(ref string s, string add)
    {
      // Appends the text followed by \r\n, the separator PadTheCode later splits on.
      s = s + add + "\r\n";
    }

    /// <summary>
    /// This method is used to indent every line of the code with spaces. I.e. to prettify the code.
    /// </summary>
    private static string PadTheCode(string TheCode, int NumSpaces)
    {
      string result = "";
      // Because the buffer ends with \r\n, the split yields a trailing empty element.
      List<string> lines = new List<string>(Regex.Split(TheCode, "\r\n"));
      int n = lines.Count;
      int i = 0;
      foreach (string s in lines)
      {
        // Skips the last element, which is the empty one after the final break; e.g.
        // "a;\r\nb;\r\n" splits into 3 parts, and only "a;" and "b;" are kept.
        if (++i != n)
        {
          // PadLeft to NumSpaces plus the line length adds exactly NumSpaces leading spaces, so
          // NumSpaces 4 turns "b;" into "    b;".
          result = result + s.PadLeft(NumSpaces + s.Length) + "\r\n";
        }
      }

      return result;
    }
    
    /// <summary>
    /// Makes a c#-code from the recorded sequence
    /// </summary>
    public static string MakeScript(string TheCode, string resourceDescription)
    {
      // With nothing recorded, both DoScript bodies get an "Add code here" placeholder instead of
      // recorded content.
      bool noRecordedCode = TheCode.Length == 0;
      string s = "";

      AddString(ref s, "using System;");
      AddString(ref s, "using System.Windows.Forms;");
      AddString(ref s, "using System.Threading;");
      AddString(ref s, "using DraviRix.Dali;");
      AddString(ref s, "using DraviRix.Generic;");
      AddString(ref s, "using DraviRix.DaliBuster2;");
      AddString(ref s, "using DraviRix.DaliBuster2Driver;");
      AddString(ref s, "using DraviRix.Utilities;");
      AddString(ref s, "");
      AddString(ref s, "public class Script");
      AddString(ref s, "{");
      AddString(ref s, "  static ListBox lb;");
      AddString(ref s, "  static bool stop;");
      AddString(ref s, "  static bool consoleApp;");
      AddString(ref s, "  static Form parentForm;");
      AddString(ref s, "");
      AddString(ref s, "  // Recorded script/macro goes here");
      AddString(ref s, "  public static int DoScript(IDali dali)");
      AddString(ref s, "  {");
      AddString(ref s, "    int DeviceId = (dali is IDaliBuster2Dali) ? (dali as IDaliBuster2Dali).DeviceId : 0;");
      if (!noRecordedCode)
      {
         // The generated prelude declares dalifunc and answer, which every recorded Command and
         // Query line refers to.
         AddString(ref s, "    if(stop) return -1;");
         AddString(ref s, "    DaliFunctional dalifunc = new DaliFunctional(dali);");
         AddString(ref s, "    /* answer: 0..254 actual answer, -1 in case of no reply, -2 at collision, ");
         AddString(ref s, "               -3 IDaliObject was no query, -4 invalid bitcount, -5 failure   */");
         AddString(ref s, "    int answer = -1;");
         AddString(ref s, "");
         // Recorded lines are indented by 4 spaces to sit inside the generated DoScript(IDali)
         // body.
         s = s + PadTheCode(TheCode, 4);
      }
      else
      {
         AddString(ref s, "    // Add code here");
      }
      AddString(ref s, "    return 0;");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Database script goes here");
      AddString(ref s, "  public static int DoScript(DaliBuster2Monitor monitor)");
      AddString(ref s, "  {");
      AddString(ref s, "     int DeviceId = monitor.DeviceId;");
      // The monitor-based DoScript only receives the stop check; recorded code is never inserted
      // there.
      if (!noRecordedCode)
      {
        AddString(ref s, "    if(stop) return -1;");
      }
      else
      {
        AddString(ref s, "    // Add code here");
      }
      AddString(ref s, "    return 0;");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Entry point for scripting");
      AddString(ref s, "  public static void Scripting(IDali dali, ListBox lbox, Button[] buttons)");
      AddString(ref s, "  {");
      AddString(ref s, "    lb = lbox;");
      AddString(ref s, "    parentForm = Utils.GetFormFromParent(lb);");
      // The generated entry points index buttons 0 to 5, so the caller must pass at least six
      // buttons.
      AddString(ref s, "    buttons[0].Text = \"Stop\";");
      AddString(ref s, "    buttons[0].Click += new System.EventHandler(OnButtonPressed);");
      AddString(ref s, "    buttons[1].Visible = false; buttons[2].Visible = false; buttons[3].Visible = false; buttons[4].Visible = false; buttons[5].Visible = false;");
      AddString(ref s, "    Logger.Instance.AddSink(LogSink);");
      AddString(ref s, "    DoScript(dali);");
      AddString(ref s, "    Logger.Instance.RemoveSink(LogSink);");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Entry point for database scripting");
      AddString(ref s, "  public static void DatabaseScripting(DaliBuster2Monitor monitor, ListBox lbox, Button[] buttons)");
      AddString(ref s, "  {");
      AddString(ref s, "    lb = lbox;");
      AddString(ref s, "    parentForm = Utils.GetFormFromParent(lb);");
      AddString(ref s, "    buttons[0].Text = \"Stop\";");
      AddString(ref s, "    buttons[0].Click += new System.EventHandler(OnButtonPressed);");
      AddString(ref s, "    buttons[1].Visible = false; buttons[2].Visible = false; buttons[3].Visible = false; buttons[4].Visible = false; buttons[5].Visible = false;");
      AddString(ref s, "    Logger.Instance.AddSink(LogSink);");
      AddString(ref s, "    DoScript(monitor);");
      AddString(ref s, "    Logger.Instance.RemoveSink(LogSink);");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Entry point for macro");
      AddString(ref s, "  public static void Macro(IDali dali)");
      AddString(ref s, "  {");
      AddString(ref s, "    DoScript(dali);");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Entry point for CLI scripting");
      AddString(ref s, "  public static int Main(string arg)");
      AddString(ref s, "  {");
      AddString(ref s, "    return Main(new string[] {arg});");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Entry point for console app");
      AddString(ref s, "  public static int Main(string[] args)");
      AddString(ref s, "  {");
      AddString(ref s, "    int result = 0;");
      AddString(ref s, "");
      AddString(ref s, "    consoleApp = true;");
      AddString(ref s, "    Logger.Instance.AddSink(ConsoleLogger.Log);");
      AddString(ref s, "    IDali dali = null;");
      AddString(ref s, "    if (args[0] != null && args[0] != \"\")");
      AddString(ref s, "      dali = DaliFactory.Instance.GetIDali(args[0]);");
      // The recorded resource is baked in as a verbatim-string fallback used when args[0] is
      // empty; without it the generated Main leaves dali null and only logs a warning.
      if (resourceDescription != "")
      {
        AddString(ref s, "    else");
        AddString(ref s, "      dali = DaliFactory.Instance.GetIDali(@\"" + resourceDescription + "\");");
      }
      AddString(ref s, "    if(dali != null)");
      AddString(ref s, "    {");
      AddString(ref s, "       dali.Start();");
      AddString(ref s, "       result = DoScript(dali);");
      AddString(ref s, "       dali.Stop();");
      AddString(ref s, "    }");
      AddString(ref s, "    else");
      AddString(ref s, "      Logger.Instance.Log(Severity.Warning, \"Main\", \"Script aborted, dali==null\");");
      AddString(ref s, "");
      AddString(ref s, "    Logger.Instance.RemoveSink(ConsoleLogger.Log);");
      AddString(ref s, "    return result;");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Custom logsink");
      AddString(ref s, "  public static void LogSink(Severity severity, string origin, string logMessage)");
      AddString(ref s, "  {");
      AddString(ref s, "    if (severity != Severity.Detail)");
      AddString(ref s, "    {");
      AddString(ref s, "      // Threadsafety");
      // Log calls from a non-GUI thread are re-posted to the form's thread with BeginInvoke before
      // the ListBox is touched.
      AddString(ref s, "      if (parentForm.InvokeRequired)");
      AddString(ref s, "      {");
      AddString(ref s, "         parentForm.BeginInvoke((DraviRix.Generic.LogSink)LogSink, new object[] { severity, origin, logMessage });");
      AddString(ref s, "      }");
      AddString(ref s, "      else");
      AddString(ref s, "      {");
      AddString(ref s, "         lb.Items.Add(severity.ToString() + \"   \" + origin + \"   \" + logMessage);");
      AddString(ref s, "         lb.SelectedIndex = lb.Items.Count - 1;");
      AddString(ref s, "      }");
      AddString(ref s, "    }");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "  // Inject edges with DaliBuster");
      AddString(ref s, "  public static void InjectEdges(int DeviceId, DaliBuster2Edge[] edges)");
      AddString(ref s, "  {");
      AddString(ref s, "    DaliBuster2 buster2 = new DaliBuster2(DeviceId);");
      AddString(ref s, "    buster2.Start();");
      AddString(ref s, "    buster2.Injectors.FreestyleInjector.Reset();");
      AddString(ref s, "    buster2.Injectors.FreestyleInjector.Append(edges);");
      AddString(ref s, "    buster2.Injectors.FreestyleInjector.AppendIdle(1);");
      AddString(ref s, "    buster2.Injectors.FreestyleInjector.Save();");
      AddString(ref s, "    buster2.Injectors.FreestyleInjector.Start();");
      AddString(ref s, "    buster2.Stop();");
      AddString(ref s, "  }");
	  AddString(ref s, "");
      AddString(ref s, "  // Inject frames with DaliBuster");
      AddString(ref s, "  public static void InjectManchesterFrame(int DeviceId, byte[] data)");
      AddString(ref s, "  {");
      AddString(ref s, "    DaliBuster2 buster2 = new DaliBuster2(DeviceId);");
      AddString(ref s, "    buster2.Start();");
      // Computes the injector's timeTE by dividing a fixed microsecond value by the device's clock
      // tick interval.
      AddString(ref s, "    buster2.Injectors[0].timeTE = (ushort)(417 / buster2.ClockTickInterval);");
      AddString(ref s, "    byte bitCount = 0;");
      AddString(ref s, "    buster2.Injectors[0].Data = DaliBuster2Utils.CreateBiPhaseArray(data, out bitCount);");
      AddString(ref s, "    buster2.Injectors[0].numBits = bitCount;");
      AddString(ref s, "    buster2.Injectors[0].startDelay = 0;");
      AddString(ref s, "    buster2.Injectors[0].repeat = 1;");
      AddString(ref s, "    buster2.Injectors[0].Save();");
      AddString(ref s, "    buster2.Injectors[0].Start();");
      AddString(ref s, "    buster2.Stop();");
      AddString(ref s, "  }");
      AddString(ref s, "  // Called when stop button is pressed");
      AddString(ref s, "  public static void OnButtonPressed(object sender, System.EventArgs e)");
      AddString(ref s, "  {stop=true;}");
      AddString(ref s, "");
      AddString(ref s, "  // GUI thread delay function");
      AddString(ref s, "  public static void Delay(int msec)");
      AddString(ref s, "  {");
      // A console run blocks on a wait handle; in the GUI, the loop keeps pumping messages so the
      // Stop button can still set stop during a delay.
      AddString(ref s, "    if(consoleApp)");
      AddString(ref s, "      new AutoResetEvent(false).WaitOne(msec, false);");
      AddString(ref s, "    else");
      AddString(ref s, "    {");
      AddString(ref s, "      DateTime timestamp = DateTime.Now;");
      AddString(ref s, "      while ((DateTime.Now - timestamp).TotalMilliseconds < msec)");
      AddString(ref s, "        Application.DoEvents();");
      AddString(ref s, "    }");
      AddString(ref s, "  }");
      AddString(ref s, "");
      AddString(ref s, "}");
    
      return s;
    }

    private void AddCode(string s)
    {
      // Nothing is appended while recording is off, so HandleDelay and HandleDaliParams can call
      // this unconditionally.
      if (running)
      {
        the_code += s;
        the_code += "\r\n";
      }
    }

    private void InitParams()
    {
      // Reads straight from the inner engine rather than through this class's getters, although
      // both return the same values.
      prev_HighTime = dali.HighTime;
      prev_LowTime = dali.LowTime;
      prev_postTxDelay = dali.postTxDelay;
      prev_SendTwiceTime = dali.SendTwiceTime;
      prev_V_High = dali.V_High;
      prev_V_Low = dali.V_Low;
      prev_RiseTime = dali.RiseTime;
      prev_FallTime = dali.FallTime;
    }

    private void HandleDelay()
    {
      TimeSpan span = DateTime.Now - timestamp;
      // Pauses of 100 ms or less are not recorded; e.g. 250.7 ms since the last action gives
      // "Delay(250);" because the cast truncates.
      if (span.TotalMilliseconds > 100)
      {
        AddCode("Delay(" + ((UInt64)span.TotalMilliseconds).ToString() + ");");
      }
      // The timestamp is reset even when no Delay was emitted, so several short gaps never add up
      // to a recorded pause.
      timestamp = DateTime.Now;
    }

    private void HandleDaliParams()
    {
      if (!running)
        return;

      // The getters read the inner engine, so this compares the live value with the snapshot taken
      // by InitParams or by a setter.
      if (prev_HighTime != HighTime)
        AddCode("dali.HighTime = " + HighTime.ToString() + ";");
      if (prev_LowTime != LowTime)
        AddCode("dali.LowTime = " + LowTime.ToString() + ";");
      if (prev_postTxDelay != postTxDelay)
        AddCode("dali.postTxDelay = " + postTxDelay.ToString() + ";");
      if (prev_SendTwiceTime != SendTwiceTime)
        AddCode("dali.SendTwiceTime = " + SendTwiceTime.ToString() + ";");
      if (prev_V_High != V_High)
        AddCode("dali.V_High = " + V_High.ToString() + ";");
      if (prev_V_Low != V_Low)
        AddCode("dali.V_Low = " + V_Low.ToString() + ";");
      if (prev_RiseTime != RiseTime)
        AddCode("dali.RiseTime = " + RiseTime.ToString() + ";");
      if (prev_FallTime != FallTime)
        AddCode("dali.FallTime = " + FallTime.ToString() + ";");
    }

    private void Prepare()
    {
      // The Delay is emitted first, so in the script the pause comes before any parameter
      // assignments and the bus call.
      HandleDelay();
      HandleDaliParams();
    }

    #region IDali Members

    /// <summary>
    /// This method adds code to it's own "script", and calls 
    /// the original "dali.Write" method.
    /// </summary>
    public DaliResults Write(byte address, byte[] data, bool sendTwice)
    {
      // Frames longer than two bytes are rejected before recording, and the inner engine is not
      // called.
      if (data.Length > 2)
        return DaliResults.Fail;

      if (running)
        Prepare();

      IDaliObject obj;
      // handle direct shortadress commands
      if (data.Length == 1)
      {
        // A one-byte payload is an addressed 16-bit frame: address plus opcode.
        obj = DaliUtils.Convert(address, data[0]);
        if (device_type != 0)
        {
          // A pending device type selects a device-specific decode of the same frame; if that
          // gives null, the generic object is kept.
          IDaliObject devobj = DaliUtils.Convert(address, data[0], device_type, true);
          if (devobj != null)
            obj = devobj;
          // Cleared whether or not the device-specific decode succeeded, so a device type applies
          // to one following frame only.
          device_type = 0;
        }
      }
      // handle general commands
      else
      {
        // A two-byte payload is decoded as a 24-bit frame: address, instance, opcode.
        obj = DaliUtils.Convert(address, data[0], data[1]);
      }

      if (obj != null)
      {
        DaliAddress daliAddress = (DaliAddress)address;

        // A fresh object of the same command, built from its name, supplies the default address,
        // instance and opcode to compare against.
        IDaliObject defaultObject = DaliUtils.CreateDaliObjectFromName(obj.ToString());

        bool addressIsDefault = (int)daliAddress == defaultObject.Address;

        // daliAddress is passed by ref and may be rewritten with the decoded address for the
        // SetAddress call below.
        bool have_addr = DaliUtils.GetDaliAddress(obj, ref daliAddress);

        // For 16-bit frames the instance flags stay false, so no SetInstance wrapper can be added
        // for them.
        bool instanceIsDefault = false;
        bool opcodeIsDefault = false;
        bool instanceHasFreeBits = false;
        bool opcodeHasFreeBits = false;

        string code = "";

        // check direct shortadress commands
        if (data.Length == 1)
        {
          opcodeIsDefault = data[0] == defaultObject.Opcode;
          // An "X" in a pattern marks bits that can vary, so only then can a differing opcode be
          // expressed with SetOpcode.
          opcodeHasFreeBits = obj.OpcodePattern.Contains("X");
          code = "new Dali_" + DaliUtils.ToString(obj) + "()";
        }
        // check for general command
        else
        {
          //DALI-1 command
          instanceIsDefault = data[0] == defaultObject.Instance;
          opcodeIsDefault = data[1] == defaultObject.Opcode;
          instanceHasFreeBits = obj.InstancePattern.Contains("X");
          opcodeHasFreeBits = obj.OpcodePattern.Contains("X");

          // The Dali103_ prefix selects the 24-bit class, while Dali_ above selects the 16-bit
          // one.
          code = "new Dali103_" + DaliUtils.ToString(obj) + "()";
        }

        // adjust the address in code string, if neccessary
        if (have_addr && !addressIsDefault)
          code = string.Format("DaliUtils.SetAddress({0}, {1})", code, ("(byte)DaliAddress." + daliAddress.ToString()));

        // adjust the command in code string, if neccessary
        if (data.Length == 1)
        {
          // Wrappers nest with SetAddress innermost; e.g.
          // "DaliUtils.SetOpcode(DaliUtils.SetAddress(new Dali_NAME(), (byte)DaliAddress.A), 5)".
          if (opcodeHasFreeBits && !opcodeIsDefault)
            code = string.Format("DaliUtils.SetOpcode({0}, {1})", code, data[0].ToString());
        }
        else
        {
          // handle general command
          if (instanceHasFreeBits && !instanceIsDefault)
            code = string.Format("DaliUtils.SetInstance({0}, {1})", code, data[0].ToString());

          if (opcodeHasFreeBits && !opcodeIsDefault)
            code = string.Format("DaliUtils.SetOpcode({0}, {1})", code, data[1].ToString());
        }

        // Cleared before every decoded frame so that a Read following a non-query does not attach
        // its answer to an earlier query.
        last_query = null;

        // ENABLE_DEVICE_TYPE_X is still sent to the bus, but it produces no code line; its byte is
        // kept in device_type for decoding the next frame.
        if (obj.GetType() != typeof(Dali_ENABLE_DEVICE_TYPE_X))
        {
          if (obj.Query)
          {
            // The generated line stores the reply in answer; last_query lets the following Read
            // fill in the value and notify observers.
            AddCode(string.Format("answer = dalifunc.Query({0});", code));
            last_query = obj;
          }
          else
          {
            AddCode(string.Format("dalifunc.Command({0});", code));
            // Commands notify observers immediately, whereas queries are only reported once Read
            // has their answer.
            if (observer != null)
              observer(obj);
          }
        }
        else
        {
          device_type = data[0];
        }
      }
      else
      {
        // Undecodable frames are replayed as a raw Write; the bool is lower-cased because ToString
        // gives "True" or "False", which is not a C# literal.
        AddCode("dali.Write(" + address.ToString() + ",new byte[] {" + string.Join(",", data) + "}," + sendTwice.ToString().ToLower() + ");");
      }

      // Forwarded in every case where the frame was not rejected, including when recording is off.
      return dali.Write(address, data, sendTwice);
    }


    /// <summary>
    /// The original "Read" function. The answer of the last recorded query
    /// is stored in that query object and passed to the observers.
    /// </summary>
    public DaliResults Read(ref byte data)
    {
      // The inner read comes first; the stored value is taken from data whatever result the inner
      // engine returns.
      DaliResults result = dali.Read(ref data);
      if (last_query != null)
      {
        last_query.Value = data;
        if (observer != null)
          observer(last_query);
        // Cleared so that each query receives exactly one answer.
        last_query = null;
      }
      return result;
    }


    /// <summary>
    /// HighTime parameter used while recording.
    /// </summary>
    public ushort HighTime
    {
      get { return dali.HighTime; }
      // The snapshot takes the old inner value before the change, so the next Prepare sees a
      // difference; e.g. going from 417 to 500 emits "dali.HighTime = 500;".
      set { prev_HighTime = HighTime; dali.HighTime = value; }
    }

    /// <summary>
    /// LowTime parameter used while recording.
    /// </summary>
    public ushort LowTime
    {
      get { return dali.LowTime; }
      set { prev_LowTime = LowTime; dali.LowTime = value; }
    }

    /// <summary>
    /// postTxDelay parameter used while recording.
    /// </summary>
    public ushort postTxDelay
    {
      get { return dali.postTxDelay; }
      set { prev_postTxDelay = postTxDelay; dali.postTxDelay = value; }
    }

    /// <summary>
    /// SendTwice parameter used while recording.
    /// </summary>
    public uint SendTwiceTime
    {
      get { return dali.SendTwiceTime; }
      set { prev_SendTwiceTime = SendTwiceTime; dali.SendTwiceTime = value; }
    }

    /// <summary>
    /// V_High parameter used while recording.
    /// </summary>
    public short V_High
    {
      get { return dali.V_High; }
      set { prev_V_High = V_High; dali.V_High = value; }
    }

    /// <summary>
    /// V_Low parameter used while recording.
    /// </summary>
    public short V_Low
    {
      get { return dali.V_Low; }
      set { prev_V_Low = V_Low; dali.V_Low = value; }
    }

    /// <summary>
    /// RiseTime parameter used while recording.
    /// </summary>
    public byte RiseTime
    {
      get { return dali.RiseTime; }
      set { prev_RiseTime = RiseTime; dali.RiseTime = value; }
    }

    /// <summary>
    /// FallTime parameter used while recording.
    /// </summary>
    public byte FallTime
    {
      get { return dali.FallTime; }
      set { prev_FallTime = FallTime; dali.FallTime = value; }
    }

    public string ResourceDescription
    {
      // Read by Script and baked into the generated Main as the fallback resource.
      get { return dali.ResourceDescription; }
    }

    #endregion

    #region IBus Members

    public int BusId
    {
      get { return dali.BusId; }
    }


    public string Name
    {
      get { return dali.Name; }
    }

    public BusTypes BusType
    {
      get { return dali.BusType; }
    }

    public BusStatus BusStatus
    {
      get { return dali.BusStatus; }
    }

    /// <summary>
    /// Starts the original DALI engine and also adds code to
    /// script and script-callin.
    /// </summary>
    public BusResults Start()
    {
      if (running)
      {
        // Recorded before being forwarded, so the line is kept even if the inner Start fails.
        Prepare();
        AddCode("dali.Start();");
      }

      return dali.Start();
    }

    /// <summary>
    /// Stops the original DALI engine and also adds code to
    /// script and script-callin.
    /// </summary>
    public BusResults Stop()
    {
      if (running)
      {
        // Recorded before being forwarded, as in Start.
        Prepare();
        AddCode("dali.Stop();");
      }

      return dali.Stop();
    }

    #endregion


    #region Needed by IO
    /// <summary>
    /// Invoked by Write for decoded non-query commands and by Read for answered queries.
    /// </summary>
    private event DaliObserve observer;
    public void AddObserver(DaliObserve observer)
    {
      this.observer += observer;
    }
    public void RemoveObserver(DaliObserve observer)
    {
      this.observer -= observer;
    }
    #endregion


    public bool CheckProperties()
    {
      // Always throws; the recorder does not pass this call to the inner engine.
      throw new NotSupportedException();
    }

    public bool RunDiagnostics(out byte diag)
    {
      // diag comes from the inner engine, but its return value is discarded and true is always
      // returned.
      dali.RunDiagnostics(out diag);
      return true;
    }
  }
}
