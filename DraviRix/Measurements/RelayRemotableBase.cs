/*
 * Lets native code implement IRelay by handing in function pointers that become delegates; each
 * delegate reports through a ref int where 0 means success. Every IRelay call first forwards to
 * the Relay proxy when one is set, and otherwise invokes the matching handler, falling back to a
 * default result when no handler is registered.
 */
using System;
using System.Runtime.InteropServices;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Callback signatures for native code; message strings are marshalled as BSTRs and the outcome
    /// is written into result.
    /// </summary>
    public delegate void RelayStart(ref int result);
    public delegate void RelayStop(ref int result);
    public delegate void RelayOpen(int number, [MarshalAs(UnmanagedType.BStr)] string message, ref int result);
    public delegate void RelayIsOpen(int number, ref int result);
    public delegate void RelayClose(int number, [MarshalAs(UnmanagedType.BStr)] string message, ref int result);
    public delegate void RelayIsClosed(int number, ref int result);



    /// <summary>
    /// Summary description for RelayRemotableBase.
    /// </summary>
    public abstract class RelayRemotableBase : IRelay
    {
        /// <summary>
        /// Remote proxy set by the client constructor of RelayRemotable; when non-null it takes
        /// precedence over every handler.
        /// </summary>
        protected RemotableRelay Relay;
        protected RelayStart RelayStartHandler;
        protected RelayStop RelayStopHandler;
        protected RelayOpen RelayOpenHandler;
        protected RelayClose RelayCloseHandler;
        protected RelayIsOpen RelayIsOpenHandler;
        protected RelayIsClosed RelayIsClosedHandler;

        /// <summary>
        /// Slot numbers: 0 start, 1 stop, 2 open, 3 close, 4 IsClosed, 5 IsOpen; any other number
        /// is ignored. The pointer arrives as a 32-bit int and is wrapped in an IntPtr, and a later
        /// call with the same slot replaces the earlier handler.
        /// </summary>
        public void SetIRelayCallbackEx(int CallbackNumber, int Callback)
        {
            switch (CallbackNumber)
            {
                case 0:
                    RelayStartHandler = (RelayStart)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayStart));
                    break;
                case 1:
                    RelayStopHandler = (RelayStop)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayStop));
                    break;
                case 2:
                    RelayOpenHandler = (RelayOpen)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayOpen));
                    break;
                case 3:
                    RelayCloseHandler = (RelayClose)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayClose));
                    break;
                case 4:
                    RelayIsClosedHandler = (RelayIsClosed)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayIsClosed));
                    break;
                case 5:
                    RelayIsOpenHandler = (RelayIsOpen)
                    Marshal.GetDelegateForFunctionPointer(new IntPtr(Callback), typeof(RelayIsOpen));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drops all handlers; afterwards, with no proxy set, Start reports success and every other
        /// call reports false.
        /// </summary>
        public int StopEx()
        {
            RelayStartHandler = null;
            RelayStopHandler = null;
            RelayOpenHandler = null;
            RelayCloseHandler = null;
            RelayIsOpenHandler = null;
            RelayIsClosedHandler = null;

            return 0;
        }

        bool IRelay.Start()
        {
            if (Relay != null) return Relay.Start();

            // Defaults to 0, unlike the other calls, so Start succeeds when no handler is
            // registered.
            int result = 0;
            if (RelayStartHandler != null)
            {
                RelayStartHandler(ref result);
            }

            return (result == 0);
        }

        bool IRelay.Stop()
        {
            if (Relay != null) return Relay.Stop();

            // Defaults to -1, so without a handler the call reports failure.
            int result = -1;
            if (RelayStopHandler != null) 
            {
                RelayStopHandler(ref result);
            }

            return (result == 0);
        }

        /// <summary>
        /// Open, IsOpen, Close and IsClosed are public as well as IRelay members, unlike Start and
        /// Stop, which are only reachable through IRelay.
        /// </summary>
        public bool Open(int number, string message)
        {
            if (Relay != null) return Relay.Open(number, message);

            int result = -1;
            if (RelayOpenHandler != null)
            {
                RelayOpenHandler(number, message, ref result);
            }

            return (result == 0);
        }

        public bool IsOpen(int number)
        {
            if (Relay != null) return Relay.IsOpen(number);

            // Result 0 means open; with no handler both IsOpen and IsClosed report false, so
            // neither state is claimed.
            int result = -1;
            if (RelayIsOpenHandler != null)
            {
                RelayIsOpenHandler(number, ref result);
            }

            return (result == 0);
        }

        public bool Close(int number, string message)
        {
            if (Relay != null) return Relay.Close(number, message);

            int result = -1;
            if (RelayCloseHandler != null)
            {
                RelayCloseHandler(number, message, ref result);
            }


            return (result == 0);
        }

        public bool IsClosed(int number)
        {
            if (Relay != null) return Relay.IsClosed(number);

            int result = -1;
            if (RelayIsClosedHandler != null)
            {
                RelayIsClosedHandler(number, ref result);
            }

            return (result == 0);
        }
    }

}
