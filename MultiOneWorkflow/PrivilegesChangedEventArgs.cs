/*
 * Carries the bool that the native privileges callback reported to PrivilegeStatusChanged
 * subscribers.
 */
using System;

internal class PrivilegesChangedEventArgs : EventArgs
{
    private readonly bool _result;

    internal PrivilegesChangedEventArgs(bool result)
    {
        _result = result;
    }

    internal bool Result
    {
        get { return _result; }
    }
}
