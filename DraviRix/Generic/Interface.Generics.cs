using System;

namespace DraviRix.Generic
{

  /// <summary>
  /// Sniffer Interface
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public interface ISnifferInterface<T>
  {
    /// <summary>
    /// Get a token for the queue
    /// </summary>
    /// <returns></returns>
    int Attach();
    /// <summary>
    /// Return a token for the queue
    /// </summary>
    /// <param name="handle"></param>
    void Detach(int handle);
    /// <summary>
    /// Starts the driver
    /// </summary>
    void Start();
    /// <summary>
    /// Stops the driver, once every Start has been matched by a Stop
    /// </summary>
    void Stop();
    /// <summary>
    /// polling method to get an object from the queue
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    bool GetNextObject(int handle, ref T data, ref int QueueSize);
    /// <summary>
    /// get all of the items in the queue
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    T[] GetObjects(int handle);
    /// <summary>
    /// clears the contents of the queue
    /// </summary>
    /// <param name="handle"></param>
    void ClearQueue(int handle);
  }
}


namespace DraviRix.Generic
{

  /// <summary>
  /// The Severity of the log event
  /// </summary>
  public enum Severity
  {
    /// <summary>
    /// Normal Progess Message
    /// </summary>
    Info = 0,
    /// <summary>
    /// Warning of improper processing that does not interruot normal processing
    /// </summary>
    Warning = 1,
    /// <summary>
    /// Error that may interrupt normal processing but allows operation to continue.
    /// </summary>
    Error = 2,
    /// <summary>
    /// Halt is asserted before the driver terminates or exits a single operation.
    /// </summary>
    Halt = 3,
    /// <summary>
    /// Fatal Error that will invariably cause the system to terminate.
    /// </summary>
    Fatal = 4,
    /// <summary>
    /// Not Currently Used
    /// </summary>
    Report = 5,
    /// <summary>
    /// General Architectural Notes (as opposed to INFO which is an event)
    /// </summary>
    Message = 6,
    /// <summary>
    /// Not Currently Used
    /// </summary>
    Sanity = 7,
    /// <summary>
    /// Information that is not frequently needed
    /// </summary>
    Detail = 8,
    // Names the adapters and instruments log with; each keeps its own value, so loggers that
    // filter by name see it as written.
    Debug, DEBUG, Trace, Verbose, Informational, Information, INFORMATION, INFO, LOG_INFO, Notice,
    WARNING, ERROR, Exception, FAILURE, CriticalError, NONE, none
  }

  /// <summary>
  /// Delegate Definition of a Log Sink
  /// </summary>
  /// <param name="severity"></param>
  /// <param name="origin"></param>
  /// <param name="logMessage"></param>
  public delegate void LogSink(Severity severity, String origin, String logMessage);
}
