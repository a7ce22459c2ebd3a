/*
 * Relay that asks the operator to switch by hand: each change of state shows a modal message box
 * with the given text and blocks until OK is pressed, then records the new state for relays 0 to
 * 19. Requests that match the recorded state only log the message.
 */
using System;
using System.Windows.Forms;
using DraviRix.Generic;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for RelayUser.
    /// </summary>
    internal class RelayUser : IRelay
    {
        private enum userRelayStatusTypes
        {
            open,
            closed
        }

        /// <summary>
        /// All 20 entries start as open, so the first Open of any relay shows no dialog; numbers
        /// outside 0 to 19 throw.
        /// </summary>
        private userRelayStatusTypes[] userRelayStatus = new userRelayStatusTypes[20];

        public RelayUser()
        {
        }

        bool IRelay.Open(int Number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (userRelayStatus[Number] != userRelayStatusTypes.open)
            {
                MessageBox.Show(message, "Action required", MessageBoxButtons.OK);
                userRelayStatus[Number] = userRelayStatusTypes.open;
            }
            return true;
        }

        bool IRelay.IsOpen(int Number)
        {
            // Reports the recorded state only; nothing checks that the operator actually switched
            // anything.
            return userRelayStatus[Number] == userRelayStatusTypes.open;
        }

        bool IRelay.Close(int Number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (userRelayStatus[Number] != userRelayStatusTypes.closed)
            {
                MessageBox.Show(message, "Action required", MessageBoxButtons.OK);
                userRelayStatus[Number] = userRelayStatusTypes.closed;
            }
            return true;
        }

        bool IRelay.IsClosed(int Number)
        {
            return userRelayStatus[Number] == userRelayStatusTypes.closed;
        }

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
