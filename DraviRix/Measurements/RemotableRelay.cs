/*
 * Server-side remoting object that forwards every IRelay call to the static Relay property, set
 * for instance by RelayRemotable.StartServer; with no target set each call returns false.
 */
using System;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for RemotableRelay.
    /// </summary>
    public class RemotableRelay : MarshalByRefObject, IRelay
    {
        /// <summary>
        /// Static, so all remote proxies and instances share one target.
        /// </summary>
        public static IRelay Relay { get; set; }

        public bool Start()
        {
            return Relay == null ? false : Relay.Start();
        }

        public bool Stop()
        {
            return Relay == null ? false : Relay.Stop();
        }

        public bool Open(int number, string message)
        {
            return Relay == null ? false : Relay.Open(number, message);
        }

        public bool IsOpen(int number)
        {
            // With no target, IsOpen and IsClosed both return false.
            return Relay == null ? false : Relay.IsOpen(number);
        }

        public bool Close(int number, string message)
        {
            return Relay == null ? false : Relay.Close(number, message);
        }

        public bool IsClosed(int number)
        {
            return Relay == null ? false : Relay.IsClosed(number);
        }
    }
}
