/*
 * In-memory relay for running without hardware: it remembers the state of relays 0 to 19, logs
 * each open or close message, and always reports success.
 */
using DraviRix.Generic;


namespace DraviRix.Measurements
{
    internal class RelayStub : IRelay
    {
        private enum stubRelayStatusTypes
        {
            open,
            closed
        }

        /// <summary>
        /// Enum fields default to the first member, so all relays start open; a number outside 0 to
        /// 19 throws IndexOutOfRangeException.
        /// </summary>
        private stubRelayStatusTypes[] stubRelayStatus = new stubRelayStatusTypes[20];

        public RelayStub()
        {
        }

        /// <summary>
        /// Setting an already open relay changes nothing; the return is true in either case.
        /// </summary>
        bool IRelay.Open(int Number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (stubRelayStatus[Number] != stubRelayStatusTypes.open)
            {
                stubRelayStatus[Number] = stubRelayStatusTypes.open;
            }
            return true;
        }

        bool IRelay.IsOpen(int Number)
        {
            return stubRelayStatus[Number] == stubRelayStatusTypes.open;
        }

        bool IRelay.Close(int Number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (stubRelayStatus[Number] != stubRelayStatusTypes.closed)
            {
                stubRelayStatus[Number] = stubRelayStatusTypes.closed;
            }

            return true;
        }

        bool IRelay.IsClosed(int Number)
        {
            return stubRelayStatus[Number] == stubRelayStatusTypes.closed;
        }

        /// <summary>
        /// Nothing to connect, so Start and Stop just succeed.
        /// </summary>
        bool IRelay.Start()
        {
            return true;
        }

        bool IRelay.Stop()
        {
            return true;
        }
    }
}
