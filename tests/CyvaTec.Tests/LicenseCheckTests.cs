using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CyvaTec.Tests
{
    public class LicenseCheckTests
    {
        [Fact]
        public void WithoutTheNativeLicenseDll_TheProgramStaysUnlicensed()
        {
            var errors = new List<Exception>();
            // Collects the exceptions the check logs as errors; the test expects at least one,
            // because the native license library cannot be loaded.
            LicenseCheck.LogLicense += (message, type, e) => { if (type == LogLicenseEventType.Error) errors.Add(e); };
            LicenseCheck.SetLicenseServers(new List<string> { "http://127.0.0.1/" });
            LicenseCheck.LicensePath = Path.Combine(Path.GetTempPath(), "CyvaTec.Tests", "test.lic");

            Assert.False(LicenseCheck.IsActivated);
            Assert.False(LicenseCheck.IsDemo);
            Assert.Empty(LicenseCheck.GetActivationItems());
            Assert.Null(LicenseCheck.NextOnlineCheck);
            Assert.NotEmpty(errors);
        }
    }
}
