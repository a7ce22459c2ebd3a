/*
 * Event data giving the found-device count and the last DALI address found.
 */
using System;

namespace DraviRix.Dali
{
    public class CommissioningEventArgs : EventArgs
    {
        public int NumberOfFoundDevices { get; set; }
        public DaliAddress LastDaliAddressFound { get; set; }
    }
}
