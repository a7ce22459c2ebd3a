using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace Tests.Licence
{
    /// <summary>
    /// The command-line program's licence check on the licence library's stand-in, which never
    /// holds an active licence.
    /// </summary>
    public class LicenceTests
    {
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// The test runner loads the assemblies from a shadow copy, where Mono does not find the
        /// licence stand-in; loaded here from the output folder, it is found by its name.
        /// </summary>
        static LicenceTests()
        {
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libPrivilegesWin32.so"), 2 | 0x100);
        }

        [Fact]
        public void LicenceCheckRefuses()
        {
            var privileges = new PrivilegeLicense();

            Assert.Empty(privileges.GetExtraValues());
            Assert.Empty(privileges.GetFlagValues());
            Assert.Equal("", privileges.GetVersionString());
            Assert.False(privileges.IsActivated2);
            Assert.NotEqual(ActivationStatus.Ok, privileges.CheckActivationStatus(false));
        }
    }
}
