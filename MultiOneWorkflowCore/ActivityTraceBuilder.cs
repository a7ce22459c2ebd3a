/*
 * Keeps a bounded trace of activity start and end lines for the executor. Each record is formatted
 * with an invariant-culture timestamp and the activity id, then appended to a queue. The oldest
 * lines are dropped once more than 100 are held. TraceLines returns a copy, prefixed with a clip
 * marker when anything was dropped, and Reset empties the trace for a new run.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using ActivitiesInterface;

internal class ActivityTraceBuilder
{
    public enum ActivityResult
    {
        Unknown = 0,
        Success,
        Failure,
        Cancel,
        Retry,
        Skip,
        Terminated,
    }

    /// <summary>
    /// For example, the 101st record dequeues the first one, leaves 100 lines and sets _clipped, so
    /// TraceLines then returns 101 entries including the marker.
    /// </summary>
    private const int MAX_TRACE_LENGTH = 100;
    private readonly Queue<string> _activityTrace;
    private bool _clipped;

    public ActivityTraceBuilder()
    {
        _activityTrace = new Queue<string>();
        _clipped = false;
    }

    public List<string> TraceLines
    {
        get
        {
            // A new list on each call, so callers cannot alter the stored queue.
            var lines = new List<string>();

            if (_clipped)
            {
                lines.Add(Strings.TraceClippedMarker);
            }

            lines.AddRange(_activityTrace);

            return lines;
        }
    }

    public void Reset()
    {
        _activityTrace.Clear();
        _clipped = false;
    }

    /// <summary>
    /// Only Success, Failure and Terminated have their own text; Cancel, Retry, Skip and Unknown
    /// all use the generic ended text.
    /// </summary>
    public void RecordActivityResult(IActivity activity, ActivityResult result, string activityId)
    {
        var resultText = Strings.TraceResultEnded;
        
        if (result == ActivityResult.Success)
        {
            resultText = Strings.TraceResultSuccess;
        }
        else if (result == ActivityResult.Failure)
        {
            resultText = Strings.TraceResultFailure;
        }
        else if (result == ActivityResult.Terminated)
        {
            resultText = Strings.TraceResultTerminated;
        }

        AddTraceMessage(string.Format(Strings.TraceResultLineFormat, GetMessageTimestamp(), activityId, resultText));
    }

    public void RecordActivityStarted(IActivity activity, string activityId)
    {
        AddTraceMessage(string.Format(Strings.TraceStartedLineFormat, GetMessageTimestamp(), activityId));
    }

    private void AddTraceMessage(string message)
    {
        _activityTrace.Enqueue(message);

        while (_activityTrace.Count > MAX_TRACE_LENGTH)
        {
            _activityTrace.Dequeue();
            _clipped = true;
        }
    }

    /// <summary>
    /// The invariant culture keeps the timestamp format the same whatever culture the calling
    /// thread has.
    /// </summary>
    private string GetMessageTimestamp()
    {
        return System.DateTime.Now.ToString(CultureInfo.InvariantCulture);
    }
}
