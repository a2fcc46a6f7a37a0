/*
 * Runs RunUpdate.exe as a separate process against a throwaway program folder and temp folder, and
 * judges what it did with an update package only by the files and log it leaves behind. Each test
 * builds a zip or tar either in an incoming folder or in the GarlaLio/Update staging folder under
 * temp. It then runs the updater with a /file= argument or with none, and reads the program
 * folder, the staging folder and the dated update log. Dispose removes the whole root, so nothing
 * carries over between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace RunUpdate.Tests
{
    // Runs RunUpdate.exe through its Main in its own process, from a program folder of its own,
    // with TMPDIR pointing at a temp folder of its own (Mono's Path.GetTempPath reads it).
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, and the GUID gives each instance its own root
        /// folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "RunUpdateTests-" + Guid.NewGuid().ToString("N"));
        private readonly string program;
        private readonly string temp;

        public ProgramTests()
        {
            program = Directory.CreateDirectory(Path.Combine(root, "program")).FullName;
            temp = Directory.CreateDirectory(Path.Combine(root, "temp")).FullName;
        }

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// Where the updater stages files it cannot put in place itself; it is under temp because
        /// the updater takes its temp path from the environment set in Run.
        /// </summary>
        private string StagingFolder => Path.Combine(temp, "GarlaLio", "Update");

        /// <summary>
        /// The updater writes its log into its working directory, the program folder, under a name
        /// of the form yyyy.MM.dd-Update.log.
        /// </summary>
        private string LogText => File.ReadAllText(Path.Combine(program, DateTime.Now.ToString("yyyy.MM.dd") + "-Update.log"));

        /// <summary>
        /// Each entry's content is "content of " plus its name, so an assertion can tell which
        /// entry a file came from; the archive's folder is created first.
        /// </summary>
        private static void MakeZip(string path, params string[] names)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var zip = new ZipOutputStream(File.Create(path)))
                foreach (var name in names)
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    var bytes = Encoding.UTF8.GetBytes("content of " + name);
                    zip.Write(bytes, 0, bytes.Length);
                }
        }

        private void Run(string arguments)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RunUpdate.exe");
            // Under Mono the exe is started through the mono launcher with its quoted path;
            // otherwise it is started directly.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arguments)
            {
                WorkingDirectory = program,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // TMPDIR, TMP and TEMP all point at the test's temp folder, so the temp path resolves
            // there on Mono and on .NET alike.
            info.EnvironmentVariables["TMPDIR"] = temp + "/";
            info.EnvironmentVariables["TMP"] = temp;
            info.EnvironmentVariables["TEMP"] = temp;
            using (var process = Process.Start(info))
            {
                // Closing input keeps the updater from waiting on a prompt, and reading all output
                // before waiting keeps a full pipe from blocking it; the run may take at most 60
                // seconds.
                process.StandardInput.Close();
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "RunUpdate did not end");
            }
        }

        [Fact]
        public void FileArgument_UnpacksIntoProgramFolder_DeletesArchive_WritesLog()
        {
            var zip = Path.Combine(root, "incoming", "update.zip");
            // The docs/ entry checks that subfolders are created while unpacking.
            MakeZip(zip, "readme.txt", "docs/a.txt");

            Run("/file=" + zip);

            Assert.Equal("content of readme.txt", File.ReadAllText(Path.Combine(program, "readme.txt")));
            Assert.Equal("content of docs/a.txt", File.ReadAllText(Path.Combine(program, "docs", "a.txt")));
            Assert.False(File.Exists(zip));
            Assert.Contains("Update der Datei: docs/a.txt abgeschlossen", LogText);
        }

        [Fact]
        public void FileArgument_UnpacksTarPackage()
        {
            var tar = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "incoming")).FullName, "update.tar");
            using (var stream = new TarOutputStream(File.Create(tar), Encoding.UTF8))
            {
                var entry = TarEntry.CreateTarEntry("a.txt");
                // The size must match the single byte written before CloseEntry.
                entry.Size = 1;
                stream.PutNextEntry(entry);
                stream.WriteByte((byte)'x');
                stream.CloseEntry();
            }

            Run("/file=" + tar);

            Assert.Equal("x", File.ReadAllText(Path.Combine(program, "a.txt")));
        }

        [Fact]
        public void FileArgument_StagesSelfUpdateWhenTheUpdateFolderIsAbsent()
        {
            var zip = Path.Combine(root, "incoming", "update.zip");
            // A package that carries the updater itself goes to the staging folder instead of
            // overwriting the running exe.
            MakeZip(zip, "RunUpdate.exe");

            Run("/file=" + zip);

            Assert.Equal("content of RunUpdate.exe", File.ReadAllText(Path.Combine(StagingFolder, "RunUpdate.exe")));
        }

        [Fact]
        public void EntryOutsideProgramFolder_IsSkipped()
        {
            var zip = Path.Combine(root, "incoming", "update.zip");
            // "../outside.txt" would land in root, beside the program folder; it is skipped and
            // logged while the other entries still unpack.
            MakeZip(zip, "../outside.txt", "inside.txt");

            Run("/file=" + zip);

            Assert.False(File.Exists(Path.Combine(root, "outside.txt")));
            Assert.True(File.Exists(Path.Combine(program, "inside.txt")));
            Assert.Contains("../outside.txt übersprungen", LogText);
        }

        [Fact]
        public void NoArgument_StagesSelfUpdateInTempUpdateFolder()
        {
            // With no argument the updater takes update.zip from the staging folder: RunUpdate.exe
            // and the zip library stay staged, other files go to the program folder, and the zip
            // is deleted.
            MakeZip(Path.Combine(StagingFolder, "update.zip"), "RunUpdate.exe", "ICSharpCode.SharpZipLib.dll", "a.txt");

            Run("");

            Assert.Equal("content of RunUpdate.exe", File.ReadAllText(Path.Combine(StagingFolder, "RunUpdate.exe")));
            Assert.True(File.Exists(Path.Combine(StagingFolder, "ICSharpCode.SharpZipLib.dll")));
            Assert.False(File.Exists(Path.Combine(program, "RunUpdate.exe")));
            Assert.True(File.Exists(Path.Combine(program, "a.txt")));
            Assert.False(File.Exists(Path.Combine(StagingFolder, "update.zip")));
        }

        [Fact]
        public void NoArgument_EmptyUpdateFolder_GoesOnToStartGarlaLio()
        {
            // An empty staging folder is removed, and the updater logs that it is starting the
            // program.
            Directory.CreateDirectory(StagingFolder);

            Run("");

            Assert.Contains("Das Programm GarlaLio (neue Version) wird gestartet.", LogText);
            Assert.False(Directory.Exists(StagingFolder));
        }
    }
}
