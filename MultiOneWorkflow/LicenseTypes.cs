using System.Runtime.InteropServices;

// The licence library's features, plugins, their operations and the proxy-settings result, under
// their obfuscated names; passed to and returned from PrivilegesWin32 by value. Their members are
// hidden, and nothing in this program names one.
internal enum ao { }

internal enum an { }

internal enum aq { }

internal enum ap { }

internal enum ar { }

/// <summary>
/// One name/details pair of the records an ActivationDetailList points to.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct ax
{
    public string Name;

    public string Details;
}
