using System;
using System.IO;
using System.Linq;
using GarlaLio.DataBackup;
using GarlaLio.DataTransfer;
using Xunit;

namespace GarlaLio.Tests
{
    /// <summary>
    /// Each test gets its own temp folder; xunit creates a fresh instance per test and calls
    /// Dispose after it, so archives from one test never reach another.
    /// </summary>
    public class ClientsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "clients-" + Guid.NewGuid().ToString("N"));

        public ClientsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // J15: the .zap archive is compressed and encrypted on save and restored on load.
        [Fact]
        public void ZapArchiveRoundTripRestoresTheFile()
        {
            string source = Path.Combine(_dir, "temp.sdf.backup");
            string archive = Path.Combine(_dir, "client.zap");
            string restored = Path.Combine(_dir, "restored.sdf");
            // 5000 bytes repeating 0..6 (0,1,…,6,0,1,…), so the content compresses well and any
            // change is easy to spot.
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
            File.WriteAllBytes(source, data);

            new FileArchiver().CompressFile(source, archive, "secret");
            new FileArchiver().DecompressFile(archive, restored, "secret");

            // The archive must differ from the input, so the saved content is never the file
            // as-is.
            Assert.NotEqual(data, File.ReadAllBytes(archive));
            Assert.Equal(data, File.ReadAllBytes(restored));
            // No "client.zap.gz" may be left beside the archive once save and load are done.
            Assert.False(File.Exists(archive + ".gz"));
        }

        [Fact]
        public void ZapArchiveDoesNotOpenWithAnotherPassword()
        {
            string source = Path.Combine(_dir, "temp.sdf.backup");
            string archive = Path.Combine(_dir, "client.zap");
            File.WriteAllBytes(source, new byte[] { 1, 2, 3, 4, 5 });
            new FileArchiver().CompressFile(source, archive, "secret");

            // Any exception type passes; which one a wrong password raises is not pinned here.
            Assert.ThrowsAny<Exception>(() => new FileArchiver().DecompressFile(archive, Path.Combine(_dir, "x.sdf"), "other"));
        }

        // J16: check-out/in compares the local file with the server's by file version.
        [Fact]
        public void FileMatcherComparesLocalWithServerVersion()
        {
            // The check relies on xunit.core carrying a higher file version than
            // xunit.abstractions; if they ever match, the Newer and Older asserts fail.
            string newer = typeof(FactAttribute).Assembly.Location;        // xunit.core 2.9.x
            string older = typeof(Xunit.Abstractions.ITest).Assembly.Location; // xunit.abstractions 2.0.x
            string plain = Path.Combine(_dir, "plain.txt");
            File.WriteAllText(plain, "no version");

            Assert.Equal(MatchResult.Equal, FileMatcher.Match(newer, newer));
            Assert.Equal(MatchResult.Newer, FileMatcher.Match(newer, older));
            Assert.Equal(MatchResult.Older, FileMatcher.Match(older, newer));
            // A missing server file or a file without version info gives Undefined instead of
            // throwing.
            Assert.Equal(MatchResult.Undefined, FileMatcher.Match(newer, Path.Combine(_dir, "missing.exe")));
            Assert.Equal(MatchResult.Undefined, FileMatcher.Match(plain, newer));
        }
    }
}
