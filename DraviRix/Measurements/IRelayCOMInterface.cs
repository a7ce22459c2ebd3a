/*
 * COM-exposed control surface that RelayRemotable implements to host a relay server on a TCP port
 * and register native callback pointers.
 */
using System.Runtime.InteropServices;


namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IRelayCOMInterface.
    /// </summary>
    [ComVisible(true)]
    [Guid("D4660088-308E-49fb-AB1A-77224F3FF851")]
    public interface IRelayCOMInterface
    {
        int StartServer(int port);
        int Stop();
        void SetIRelayCallback(int CallbackNumber, int Callback);
    }
}
