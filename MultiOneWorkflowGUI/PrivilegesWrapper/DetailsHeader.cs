using System;
using System.Runtime.InteropServices;

namespace PrivilegesWrapper
{
    /// <summary>
    /// The list the licence library hands out for its displayable details: Details points to
    /// NumberOfDetails entries. Field order sets the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DetailsHeader
    {
        public IntPtr Details;

        public int NumberOfDetails;
    }

    /// <summary>
    /// One name/details pair of that list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DetailEntry
    {
        public string Name;

        public string Details;
    }
}
