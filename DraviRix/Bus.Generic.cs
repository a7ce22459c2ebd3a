using DraviRix.Generic;

namespace DraviRix
{

  /// <summary>
  /// Status Codes returned by Bus methods
  /// </summary>
  public enum BusResults
  {
    /// <summary>
    /// Failures are negative, so callers can test for a result below zero.
    /// </summary>
    Success = 0,
    Fail = -1,
    Busy = -2,
    OK = Success,
    Ok = Success,
    AlreadyOpen = -3,
    Closed = -4,
    Error = -5,
    UnspecifiedError = -6
  }
  /// <summary>
  /// Operational Status for the Bus
  /// </summary>
  public enum BusStatus
  {
    /// <summary>
    /// Error is the only negative status; 0 to 3 rise as the bus moves toward Running, and the
    /// values after Running (4 to 10) are further states, not later steps.
    /// </summary>
    Error = -1,
    UnInitialized = 0,
    Stopped = 1,
    Initialized = 2,
    Running = 3,
    Uninitialized = UnInitialized,
    UnInitialised = UnInitialized,
    Probed = 4,
    Online = 5,
    Offline = 6,
    Ok = 7,
    OpenAndOk = 8,
    Closed = 9,
    Started = 10
  }

  /// <summary>
  /// Enumerates the different Bus Types that have been implemented so far
  /// </summary>
  public enum BusTypes
  {
    Unknown = 0,
    Dali = 1,
    Serial = 2,
    TCP = 3
  }

  /// <summary>
  /// General Purpose Interface Definition for an DraviRix Bus.
  /// </summary>
  public interface IBus
  {
    int BusId { get; }
    string Name { get; }
    BusTypes BusType { get; }
    BusStatus BusStatus { get; }

    BusResults Start();
    BusResults Stop();
  }
}
