using System.Runtime.InteropServices;

namespace PrivilegesWrapper
{
    /// <summary>
    /// Calls into the native licence library.
    /// </summary>
    public static class PrivilegesInterfaceWrapper
    {
        [DllImport("PrivilegesWin32.dll", EntryPoint = "CreateWorkflowLicense", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateWorkflowLicense();
    }
}
