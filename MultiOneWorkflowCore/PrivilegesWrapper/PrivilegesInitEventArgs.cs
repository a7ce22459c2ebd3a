/*
 * Event data holding one boolean result, fixed when the object is constructed.
 */
using System;

namespace PrivilegesWrapper
{
    class PrivilegesInitEventArgs : EventArgs
    {
        internal PrivilegesInitEventArgs(bool result)
        {
            InitResult = result;
        }

        internal bool InitResult {get;}
    }
}
