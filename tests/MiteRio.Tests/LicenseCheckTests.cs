using System;
using System.IO;
using MiteRio.License;
using MiteRio.License.Constant;
using Xunit;

namespace MiteRio.Tests
{
    /// <summary>
    /// Each test gets its own licence folder. Dispose checks that it exists because a test may
    /// never create it.
    /// </summary>
    public class LicenseCheckTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "MiteRio.Tests", Guid.NewGuid().ToString("N"));

        private string LicensePath => Path.Combine(_folder, "test.lic");

        /// <summary>The licence servers point at this machine, where only the refusing stand-in may listen.</summary>
        private ZalveTo Settings(string serial)
        {
            var settings = new ZalveTo(LicensePath, "15", "16.0") { ProjectName = "test", SerialKey = serial, Failover1 = "https://127.0.0.1" };
            settings.LicenseServer.Add("https://127.0.0.1");
            return settings;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void BadSerial_FirstCheckCreatesTheFile_NextGivesInvalidSerial()
        {
            var client = new global::MiteRio.MiteRio(Settings("NOT-A-SERIAL"));
            // The order matters: the first check finds no file and writes one, and the second
            // reads that file and rejects the serial.
            Assert.Equal(LicenseStatus.LicenseStatus_LicenseFileDoesntExist, client.Check());
            Assert.True(File.Exists(LicensePath));
            Assert.Equal(LicenseStatus.LicenseStatus_InvalidSerial, client.Check());
        }

        [Fact]
        public void CorruptedFile_GivesLicenseFileCorrupted()
        {
            Directory.CreateDirectory(_folder);
            // Text that is not a licence must report Corrupted rather than InvalidSerial.
            File.WriteAllText(LicensePath, "this is no licence");
            var client = new global::MiteRio.MiteRio(Settings("NOT-A-SERIAL"));
            Assert.Equal(LicenseStatus.LicenseStatus_LicenseFileCorrupted, client.Check());
        }
    }
}
