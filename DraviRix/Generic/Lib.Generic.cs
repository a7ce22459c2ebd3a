using System;
using System.Globalization;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace DraviRix.Generic
{
  /// <summary>
  /// Static helpers shared by the console and debug-log sinks
  /// </summary>
  class BaseLogger
  {
    BaseLogger() { }
    /// <summary>
    /// Computed lazily once; the result only depends on the Severity names, so it is cached for
    /// every later call.
    /// </summary>
    private static int GetMaxSeverityLength()
    {
      if (!SeverityLenghtDetermined)
      {
        SeverityLength = 0;
        foreach (string S in Enum.GetNames(typeof(Severity)))
        {
          SeverityLength = Math.Max(SeverityLength, S.Length);
        }

        SeverityLenghtDetermined = true;
      }

      return SeverityLength;
    }
    public static string MakeLogString(Severity severity, string logMessage)
    {
      // Pads the severity name to one more than the longest name, so messages line up in a column;
      // with "CriticalError" and "Informational" as the longest (13), every name is padded to 14.
      return String.Format(CultureInfo.InvariantCulture, "{0,-" + (GetMaxSeverityLength() + 1).ToString(CultureInfo.InvariantCulture) + "}",
                          severity.ToString()) + " : " + logMessage;
    }

    /// <summary>
    /// Keeps only the text after the last dot, so "A.B.Sniffer" becomes "Sniffer"; a name without a
    /// dot comes back whole, since LastIndexOf gives -1 and the start index becomes 0.
    /// </summary>
    public static string StripNamespace(String origin)
    {
      return origin.Substring(origin.LastIndexOf(".", StringComparison.Ordinal) + ".".Length);
    }

    private static bool SeverityLenghtDetermined = false;
    private static int SeverityLength = 0;

  }

  /// <summary>
  /// A Console Based Logger for the DraviRix Log Subsystem
  /// </summary>
  public sealed class ConsoleLogger
  {
    private ConsoleLogger() { }

    /// <summary>
    /// Empty by default, so nothing is printed until filters are set.
    /// </summary>
    private static string severityFilters = "";

    public static void SetSeverityFilters(string severityFiltersIn)
    {
      severityFilters = severityFiltersIn;
    }

    /// <summary>
    /// Filtering is a substring match of the severity name against the filter string, so
    /// "Error,Fatal" enables both. Fatal, Error and Halt go to stderr and are also written to
    /// stdout.
    /// </summary>
    public static void Log(Severity severity, String origin, String logMessage)
    {
      if (severityFilters.Contains(severity.ToString()))
      {
        String line = BaseLogger.MakeLogString(severity, logMessage);
        if (severity == Severity.Fatal || severity == Severity.Error || severity == Severity.Halt)
        {
          System.Console.Error.WriteLine(line);
        }
        System.Console.WriteLine(line);
      }
    }

  }

  /// <summary>
  /// A Debuglog Logger for the DraviRix Log Subsystem
  /// </summary>
  public sealed class DebugLogLogger
  {
    private DebugLogLogger() { }

    private static string severityFilters = "";

    public static void SetSeverityFilters(string severityFiltersIn)
    {
      severityFilters = severityFiltersIn;
    }


    /// <summary>
    /// Uses the same substring filter as the console logger; the origin is shortened to its last
    /// dotted segment and padded to 30 characters.
    /// </summary>
    public static void Log(Severity severity, String origin, String logMessage)
    {
      if (severityFilters.Contains(severity.ToString()))
      {
        System.Diagnostics.Trace.WriteLine(String.Format("{0}  DraviRix  {1,-30}  {2}",
                                                         DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                                                         BaseLogger.StripNamespace(origin), BaseLogger.MakeLogString(severity, logMessage)));
      }
    }

  }

  /// <summary>
  /// Serialization Helpers
  /// </summary>
  public static class Serialization
  {
    /// <summary>
    /// Deserialize a 'C' Struct from a byte array
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public static T Deserialize<T>(Byte[] data) where T : struct
    {
      // The array must hold at least Marshal.SizeOf(T) bytes or Marshal.Copy throws; extra bytes
      // are ignored.
      int size = Marshal.SizeOf(typeof(T));
      IntPtr ptr = Marshal.AllocHGlobal(size);
      Marshal.Copy(data, 0, ptr, size);
      T s = (T)Marshal.PtrToStructure(ptr, typeof(T));
      Marshal.FreeHGlobal(ptr);
      return s;
    }

    /// <summary>
    /// Serialize to a 'C' Struct to a byte array
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="msg"></param>
    public static Byte[] Serialize<T>(T msg) where T : struct
    {
      // The returned array is exactly Marshal.SizeOf(T) bytes, in the marshalled layout rather
      // than the managed layout.
      int size = Marshal.SizeOf(typeof(T));
      Byte[] data = new Byte[size];
      IntPtr ptr = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(msg, ptr, false);
      Marshal.Copy(ptr, data, 0, size);
      Marshal.FreeHGlobal(ptr);
      return data;
    }
  }

  /// <summary>
  /// Fans captured items out to a separate queue for each attached client, driven by one background
  /// thread that is shared through Start/Stop reference counting.
  /// </summary>
  public abstract class SnifferInterfaceBase<T> : ISnifferInterface<T>
  {
    private object Mutex = new object();
    private object StartStopLock = new object();
    private System.Collections.Hashtable clients = new System.Collections.Hashtable();
    private int LastHandle = 0;
    private bool StopThread = false;
    protected System.Threading.Thread thread; // Runtime hook to the thread object

    protected delegate void OnThread();
    protected delegate void OnStart();
    protected delegate void OnStop();

    private int refCount = 0;

    // consumer interface calls
    private OnThread threadEvent;
    private OnStart startEvent;
    private OnStop stopEvent;

    protected void AddEvent(OnThread thread)
    {
      if (thread != null)
      {
        threadEvent += thread;
      }
    }

    protected void AddEvent(OnStart start)
    {
      if (start != null)
      {
        startEvent += start;
      }
    }

    protected void AddEvent(OnStop stop)
    {
      if (stop != null)
      {
        stopEvent += stop;
      }
    }


    /// <summary>
    /// Every attached client gets its own copy of the item reference; clients attached later do not
    /// see earlier items.
    /// </summary>
    protected void AddItem(T data)
    {
      foreach (System.Collections.Generic.List<T> Q in clients.Values)
      {
        Q.Add(data);
      }
    }

    /// <summary>
    /// This method is executed in its own thread until it is stopped.
    /// thread events are called at every 'loop'.
    /// </summary>
    private void ThreadFunc()
    {
      // While no thread event is registered the loop sleeps 10 ms per pass instead of spinning;
      // registered events run under the mutex, so client queue calls wait for each pass.
      do
      {
        if (threadEvent != null)
        {
          lock (Mutex)
          {
            if (threadEvent != null)
            {
              threadEvent();
            }
          }
        }
        else
        {
          System.Threading.Thread.Sleep(10);
        }
      }
      while (!this.StopThread);
    }

    #region ISnifferInterface Members

    /// <summary>
    /// Implements IsnifferInterface attach
    /// </summary>
    /// <returns></returns>
    public int Attach()
    {
      // Handles start at 1 and are never reused after Detach.
      lock (Mutex)
      {
        LastHandle++;
        System.Collections.Generic.List<T> data = new System.Collections.Generic.List<T>();
        clients.Add(LastHandle, data);
        return LastHandle;
      }
    }

    /// <summary>
    /// Implements IsnifferInterface detach
    /// </summary>
    /// <param name="handle"></param>
    public void Detach(int handle)
    {
      // Unknown or already detached handles are ignored.
      lock (Mutex)
      {
        if (clients.ContainsKey(handle))
        {
          clients.Remove(handle);
        }
      }
    }

    /// <summary>
    /// Implements IsnifferInterface start - manages internal state and starts thread when appropriate, using resources if needed
    /// </summary>
    public void Start()
    {
      Logger.Instance.Log(Severity.Detail, BaseLogger.StripNamespace(ToString()), BaseLogger.StripNamespace(ToString()) + "<" + BaseLogger.StripNamespace(typeof(T).ToString()) + "> Start() method called");
      lock (StartStopLock)
      lock (Mutex)
      {
        // Only the first Start creates the thread; startEvent runs before the thread starts, and
        // later calls only raise the count.
        if (this.refCount == 0)
        {
          StopThread = false;

          thread = new System.Threading.Thread(this.ThreadFunc);
          thread.Name = typeof(T).ToString();

          if (startEvent != null)
          {
            startEvent();
          }
          thread.Start();
          Logger.Instance.Log(Severity.Detail, BaseLogger.StripNamespace(ToString()), BaseLogger.StripNamespace(ToString()) + "<" + BaseLogger.StripNamespace(typeof(T).ToString()) + "> Started");
        }
        this.refCount++;
      }
    }

    /// <summary>
    /// Implements IsnifferInterface stop - manages internal state and stops thread and releases resources when appropriate
    /// </summary>
    public void Stop()
    {
      Logger.Instance.Log(Severity.Detail, BaseLogger.StripNamespace(ToString()), BaseLogger.StripNamespace(ToString()) + "<" + BaseLogger.StripNamespace(typeof(T).ToString()) + "> Stop() method called");
      // Extra Stop calls do not push the count below zero, so each one finds it at zero and
      // repeats the shutdown steps.
      lock (StartStopLock)
      {
      if (this.refCount > 0)
      {
        this.refCount--;
      }

      if (this.refCount == 0)
      {
        // The stop flag is set before Join so the loop ends after its current pass; stopEvent runs
        // only after the thread has finished.
        StopThread = true;

        if (thread != null)
        {
          thread.Join();
          thread = null;
        }

        if (stopEvent != null)
        {
          stopEvent();
        }

        Logger.Instance.Log(Severity.Detail, BaseLogger.StripNamespace(ToString()), BaseLogger.StripNamespace(ToString()) + "<" + BaseLogger.StripNamespace(typeof(T).ToString()) + "> Stopped");
      }
      }
    }

    /// <summary>
    /// Gets the next entry on the incoming Bus queue for a given handle
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool GetNextObject(int handle, ref T data, ref int QueueSize)
    {
      lock (Mutex)
      {
        // QueueSize reports the items left after the removal, and is 0 whenever nothing is
        // returned.
        QueueSize = 0;
        bool isValid = false;
        if (clients.ContainsKey(handle))
        {
          System.Collections.Generic.List<T> BusQueue = (System.Collections.Generic.List<T>)clients[handle];
          if (BusQueue.Count > 0)
          {
            data = BusQueue[0];
            BusQueue.RemoveAt(0);
            QueueSize = BusQueue.Count;
            isValid = true;
          }
        }
        return isValid;
      }
    }

    /// <summary>
    /// Does a Peek on the incoming Bus queue for a given handle (i.e. does not remove the item froim the queue)
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="position"></param>
    /// <param name="data"></param>
    /// <param name="QueueSize"></param>
    /// <returns></returns>
    public bool PeekObject(int handle, int position, ref T data, ref int QueueSize)
    {
      lock (Mutex)
      {
        QueueSize = 0;
        bool isValid = false;
        if (clients.ContainsKey(handle))
        {
          System.Collections.Generic.List<T> BusQueue = (System.Collections.Generic.List<T>)clients[handle];
          // A position at or past the end returns false; QueueSize here is the full count, because
          // nothing is removed.
          if (position < BusQueue.Count)
          {
            data = BusQueue[position];
            QueueSize = BusQueue.Count;
            isValid = true;
          }
        }
        return isValid;
      }
    }

    /// <summary>
    /// Returns all of the data on the incoming Bus queue for a given handle in one transaction.
    /// This call atomically gets all the outstanding data and deletes it from the queue.
    /// </summary>
    /// <param name="handle"></param>
    public T[] GetObjects(int handle)
    {
      lock (Mutex)
      {
        System.Collections.Generic.List<T> data = new System.Collections.Generic.List<T>();

        if (clients.ContainsKey(handle))
        {
          System.Collections.Generic.List<T> BusQueue = (System.Collections.Generic.List<T>)clients[handle];
          if (BusQueue.Count > 0)
          {
            data.AddRange(BusQueue);
            BusQueue.Clear();
          }
        }
        // An empty array is returned for an unknown handle or an empty queue, never null.
        return data.ToArray();
      }
    }

    /// <summary>
    /// Clears all cached data for a given handle without returning it.
    /// </summary>
    /// <param name="handle"></param>
    public void ClearQueue(int handle)
    {
      lock (Mutex)
      {
        if (clients.ContainsKey(handle))
        {
          ((System.Collections.Generic.List<T>)clients[handle]).Clear();
        }
      }
    }

    #endregion
  }
}

#pragma warning restore 1591
