/*
 * Relay contract: start, stop, open or close a numbered relay with a message, and query state.
 */
namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IRelay.
    /// </summary>
    public interface IRelay
    {
        bool Start();
        bool Stop();
        bool Open(int number, string message);
        bool IsOpen(int number);
        bool Close(int number, string message);
        bool IsClosed(int number);
    }
}
