/*
 * Routes every log message through one shared Logger to each registered LogSink; the multicast
 * sink field calls them in the order they were added.
 */
using System;
#pragma warning disable 1591

namespace DraviRix.Generic
{
  public sealed class Logger
  {
    private Logger()
    {
    }
    public static Logger Instance { get { return instance; } }
    public void AddSink(LogSink sink)
    {
      if (this.sink != null)
      {
        // A sink already in the invocation list is skipped, so adding the same one twice still
        // gives one call per message.
        foreach (LogSink registered in this.sink.GetInvocationList())
        {
          if (registered == sink)
          {
            return;
          }
        }
      }
      this.sink += sink;
    }

    public void RemoveSink(LogSink sink)
    {
      if (sink != null)
      {
        this.sink -= sink;
      }
    }

    public void ClearSinks()
    {
      if (this.sink != null)
      {
        // GetInvocationList returns a separate array, so removing from the field inside the loop
        // is allowed.
        foreach (LogSink registered in this.sink.GetInvocationList())
        {
          this.sink -= registered;
        }
      }
    }

    public void Log(Severity severity, String origin, String logMessage)
    {
      // With no sinks registered, messages are dropped.
      if (sink != null)
      {
        sink(severity, origin, logMessage);
      }
    }

    private LogSink sink = null;
    private static readonly Logger instance = new Logger();
  }

}
