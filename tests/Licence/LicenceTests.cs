using Xunit;

namespace Tests.Licence
{
    /// <summary>
    /// The command-line program's licence check on the licence library's stand-in, which never
    /// holds an active licence.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void LicenceCheckRefuses()
        {
            MultiOneWorkflowCore.WorkflowLicenseFactory.CreateLicense();
            var privileges = new PrivilegeLicense();

            Assert.Empty(privileges.GetExtraValues());
            Assert.Empty(privileges.GetFlagValues());
            Assert.Equal("", privileges.GetVersionString());
            Assert.False(privileges.IsActivated2);
            Assert.NotEqual(ActivationStatus.Ok, privileges.CheckActivationStatus(false));
        }
    }
}
