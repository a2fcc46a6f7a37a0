/*
 * Waits for any running GarlaLio process to exit, unpacks update archives (zip, tar,
 * gzip-compressed tar or bzip2-compressed tar) over the current directory, deletes the used
 * archives and their folder, and then starts GarlaLio.exe again. The command line picks the
 * source: "/all" takes every archive in the temp update folder, "/file=" takes one archive,
 * "/directory=" takes all archives in a folder, and no argument takes the newest archive in the
 * temp folder. The steps share static state: every message goes into the log list and is written
 * to a dated log file at the end. hasError makes the console wait for Enter, and needSelfUpdate is
 * set when the archive carries this updater's own files. Those files are parked in the temp
 * folder, the folder is kept, and PrisaBex.exe is started with "UpdateRunUpdate".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;

namespace RunUpdate
{
    class Program
    {
        /// <summary>
        /// Set by LogException, UnPack and the per-entry failure handler; OnErrorWait reads it,
        /// pauses and clears it.
        /// </summary>
        public static bool hasError = false;
        /// <summary>
        /// Set by UnPack when an entry is RunUpdate.exe or ICSharpCode.SharpZipLib.dll; it blocks
        /// DeleteUpdateDirectory and makes the finally block start PrisaBex.exe.
        /// </summary>
        public static bool needSelfUpdate = false;

        /// <summary>
        /// Collects every message; WriteLogfile writes it out only once, in Main's finally block.
        /// </summary>
        public static List<String> log = new List<String>();

        /// <summary>
        /// Search patterns for Directory.GetFiles; the "/file=" branch strips the "*" to get the
        /// suffix to match.
        /// </summary>
        public static string[] fileFormats = { "*.zip", "*.tar", "*.gzip", "*.bzip2" };

        /// <summary>
        /// Evaluated once at type initialisation as "&lt;current
        /// directory&gt;\yyyy.MM.dd-Update.log"; WriteLogfile relies on it ending in ".log".
        /// </summary>
        public static String logPath = Directory.GetCurrentDirectory() + "\\" +
            String.Format("{0:yyyy.MM.dd}", DateTime.Now) + "-Update.log";
        public static String tempDir = Path.GetTempPath() + "GarlaLio\\Update\\";
        /// <summary>
        /// Archive entries are extracted relative to the current directory, while the programs are
        /// started from this path, which is the same directory with a trailing backslash.
        /// </summary>
        public static String targetPath = Directory.GetCurrentDirectory() + "\\";
        static void Main(string[] args)
        {
            try
            {
                // The first element is the program's own path, so the loop below also visits it.
                string[] args2 = System.Environment.GetCommandLineArgs();
                log.Add("Das Update wird durchgeführt ... bitte warten.");
                Console.WriteLine("Das Update wird durchgeführt ... bitte warten.\n");

                log.Add("Warten auf das Schliessen des Programms GarlaLio. (alte Version)");
                Console.WriteLine("Warten auf das Schliessen des Programms GarlaLio. (alte Version)");

                DateTime stopTime = DateTime.Now.AddMinutes(5);
                // Polls with no pause until no process named GarlaLio remains; after five minutes
                // the exception jumps to the catch, and nothing is unpacked or started.
                while (System.Diagnostics.Process.GetProcessesByName("GarlaLio").Length != 0)
                {
                    if (DateTime.Now >= stopTime)
                        throw new Exception("Update wird Abgebrochen da GarlaLio nach 5 Minuten noch nicht geschlossen wurde.");
                }

                log.Add("Das Programm GarlaLio (alte Version) wurde geschlossen.");
                Console.WriteLine("Das Programm GarlaLio (alte Version) wurde geschlossen.");

                // Each recognised argument runs a full update cycle on its own, so two arguments
                // unpack, clean up and start GarlaLio twice.
                foreach (string filter in args2)
                {
                    if (filter == "/all")
                    {
                        CheckDirectoryExist(tempDir);

                        foreach (string fileFormat in fileFormats)
                            UpdateFiles(tempDir, fileFormat);

                        DeleteUpdateDirectory(tempDir);

                        OnErrorWait();

                        RunGarlaLio();
                    }
                    else if (filter.StartsWith("/file="))
                    {
                        string filePath = filter.Replace("/file=", "");
                        string Directory = filePath.Replace(Path.GetFileName(filePath), "");
                        CheckDirectoryExist(Directory);

                        // The match is case-sensitive, so "A.ZIP" matches no suffix and is neither
                        // unpacked nor deleted, though its folder is still checked and deletion is
                        // attempted.
                        foreach (string fileFormat in fileFormats)
                            if (filePath.EndsWith(fileFormat.Replace("*", "")))
                                UpdateFile(filePath);

                        DeleteUpdateDirectory(Directory);

                        OnErrorWait();

                        RunGarlaLio();
                    }
                    else if (filter.StartsWith("/directory="))
                    {
                        string directory = filter.Replace("/directory=", "");
                        CheckDirectoryExist(directory);

                        foreach (string fileFormat in fileFormats)
                            UpdateFiles(directory, fileFormat);

                        DeleteUpdateDirectory(directory);

                        OnErrorWait();

                        RunGarlaLio();
                    }

                    else if (args2.Count() == 1)
                    {
                        // Reached only when the program path is the sole element, so this branch
                        // runs exactly once, on that element.
                        CheckDirectoryExist(tempDir);

                        List<String> filePaths = new List<String>();

                        foreach (string fileFormat in fileFormats)
                            filePaths.AddRange(Directory.GetFiles(tempDir, fileFormat));

                        string filePath = string.Empty;

                        filePath = GetNewestFile(filePaths);

                        // With no archive in the temp folder the name is empty, nothing is
                        // unpacked, and GarlaLio is still started.
                        if (filePath != string.Empty)
                            UpdateFile(filePath);

                        DeleteUpdateDirectory(tempDir);

                        OnErrorWait();

                        RunGarlaLio();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole argument loop, so GarlaLio is not restarted; the
                // error is only logged and flagged.
                LogException(e);
            }
            finally
            {
                try
                {
                    // Runs on success and on failure, so the log file is written either way.
                    WriteLogfile();

                    // The temp folder was kept by DeleteUpdateDirectory in this case, so
                    // RunUpdate.exe or the library extracted there still exists when PrisaBex.exe
                    // starts.
                    if (needSelfUpdate)
                        Process.Start(targetPath + "PrisaBex.exe", "UpdateRunUpdate");
                }
                catch (Exception e)
                {
                    LogException(e);
                }
                // Pauses again if an error arose after the branch's own OnErrorWait, for example
                // in the catch above.
                OnErrorWait();
            }
        }

        /// <summary>
        /// Returns the path with the latest creation time, or an empty string for an empty list.
        /// For times 10:00, 12:00 and 11:00 the first sets date, the second replaces it, and the
        /// third is skipped; on equal times the earlier file is kept.
        /// </summary>
        private static String GetNewestFile(List<String> files)
        {
            String newestFile = string.Empty;
            DateTime? date = null;
            foreach (string file in files)
            {
                if (date != null && !(date < File.GetCreationTime(file)))
                    continue;

                date = File.GetCreationTime(file);
                newestFile = file;
            }
            return newestFile;
        }
        /// <summary>
        /// Only the outer message goes to the console; the inner message goes only to the log.
        /// </summary>
        private static void LogException(Exception e)
        {
            log.Add(e.Message);
            if (e.InnerException != null)
                log.Add(e.InnerException.Message);

            Console.WriteLine(e.Message);

            hasError = true;
        }

        /// <summary>
        /// Process.Start returns without waiting, so "finished" is logged as soon as the new
        /// GarlaLio has been launched.
        /// </summary>
        private static void RunGarlaLio()
        {
            log.Add("Das Programm GarlaLio (neue Version) wird gestartet.");
            Console.WriteLine("Das Programm GarlaLio (neue Version) wird gestartet.");
            System.Diagnostics.Process.Start(targetPath + "GarlaLio.exe");
            log.Add("Das Programm GarlaLio (neue Version) wurde gestartet.");
            Console.WriteLine("Das Programm GarlaLio (neue Version) wurde gestartet.");
            log.Add("Das Update ist nun fertiggestellt.");
            Console.WriteLine("Das Update ist nun fertiggestellt.");
        }

        /// <summary>
        /// Blocks on Console.ReadLine so the user can read the error output, then clears the flag
        /// so a later call does not wait again for the same error.
        /// </summary>
        private static void OnErrorWait()
        {
            if (hasError)
            {
                Console.ReadLine();
                hasError = false;
            }
        }

        #region HelpFunctions

        /// <summary>
        /// Skipped while needSelfUpdate is set, so files parked in the temp folder survive.
        /// Directory.Delete without the recursive flag removes only an empty folder; otherwise the
        /// IOException is printed, and the "deleted" messages are logged anyway.
        /// </summary>
        private static void DeleteUpdateDirectory(string directory)
        {
            if (Directory.Exists(directory) && !needSelfUpdate)
            {
                log.Add("Update Pfad: " + directory + " wird gelöscht");
                Console.WriteLine("Update Pfad: {0} wird gelöscht", directory);
                try
                {
                    Directory.Delete(directory);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e.Message);
                }
                log.Add("Update Pfad: " + directory + " wurde gelöscht");
                Console.WriteLine("Update Pfad: {0} wurde gelöscht", directory);
            }
        }
        /// <summary>
        /// Throws instead of returning false, so a missing folder aborts Main's loop through its
        /// catch.
        /// </summary>
        private static void CheckDirectoryExist(string directory)
        {
            log.Add("Überprüfe Updateverzeichnis: " + directory);
            Console.WriteLine("Überprüfe Updateverzeichnis: " + directory);
            if (!Directory.Exists(directory))
                throw new DirectoryNotFoundException("Updateverzeichnis: " + directory + " nicht vorhanden. Das Update wird abgebrochen.");
            else
            {
                log.Add("Updateverzeichnis: " + directory + " vorhanden");
                Console.WriteLine("Updateverzeichnis: " + directory + " vorhanden");
            }
        }
        /// <summary>
        /// Non-recursive search; subfolders are not scanned.
        /// </summary>
        private static void UpdateFiles(string directory, string format)
        {
            String[] filePaths = Directory.GetFiles(directory, format);
            if (filePaths.Length > 0)
            {
                foreach (string filePath in filePaths)
                    UpdateFile(filePath);
            }
        }

        /// <summary>
        /// UnPack's own errors, such as a corrupt archive, propagate out of here before
        /// File.Delete, so the archive stays on disk.
        /// </summary>
        private static void UpdateFile(string file)
        {
            log.Add("Bearbeite Update Datei: " + file + " (START)");
            Console.WriteLine("Bearbeite Update Datei: {0} (START)", file);

            log.Add("Update Typ: Compressed");
            Console.WriteLine("Update Typ: Compressed");
            UnPack(file);

            log.Add("Bearbeite Update Datei: " + file + " (ENDE)");
            Console.WriteLine("Bearbeite Update Datei: {0} (ENDE)", file);

            log.Add("Update Datei: " + file + " wird gelöscht");
            Console.WriteLine("Update Datei: {0} wird gelöscht", file);
            File.Delete(file);

            log.Add("Update Datei: " + file + " wurde gelöscht");
            Console.WriteLine("Update Datei: {0} wurde gelöscht", file);
        }

        /// <summary>
        /// Never overwrites an older log of the same day: for "2024.05.01-Update.log" it tries
        /// "...-Update(1).log", then "(2)" and so on until a free name is found. Any failure only
        /// prints a console message.
        /// </summary>
        private static void WriteLogfile()
        {
            try
            {
                int counter = 1;
                String path = logPath;
                while (path != string.Empty && File.Exists(path))
                {
                    // Each try inserts the counter before the four-character ".log" of the base
                    // name; without that ending the path becomes empty and nothing is written.
                    path = logPath.EndsWith(".log") ? logPath.Insert(logPath.Length - 4, "(" + counter + ")") : string.Empty;
                    counter++;
                }
                if (path != string.Empty && !File.Exists(path))
                    using (StreamWriter file = File.CreateText(path))
                        foreach (string something in log)
                            file.WriteLine(something);
            }
            catch
            {
                Console.WriteLine("Logfile konnte nicht ausgegeben werden.");
            }
        }
        /// <summary>
        /// Entries are read in order from a single forward-only stream; a missing file is silently
        /// ignored.
        /// </summary>
        private static void UnPack(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (Stream s = OpenArchive(filePath))
                {
                    ZipEntry theEntry;
                    while ((theEntry = GetNextEntry(s)) != null)
                    {
                        // Entry names are resolved against the current directory. "..\x.dll" or a
                        // rooted name like "C:\x.dll" ends up outside it and is skipped with an
                        // error flag rather than written.
                        if (!IsInsideDirectory(Directory.GetCurrentDirectory(), theEntry.Name))
                        {
                            log.Add("Update der Datei: " + theEntry.Name + " übersprungen. Der Pfad liegt außerhalb des Programmverzeichnisses.");
                            Console.WriteLine("Update der Datei: {0} übersprungen. Der Pfad liegt außerhalb des Programmverzeichnisses.", theEntry.Name);
                            hasError = true;
                            continue;
                        }

                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);

                        // Relative to the current directory, so subfolders are created next to the
                        // program files.
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(directoryName);

                        // A name that ends in a separator denotes a folder entry and produces no
                        // file.
                        if (fileName != String.Empty)
                        {
                            try
                            {
                                // The comparison is exact and case-sensitive on the full entry
                                // name, so only top-level entries with exactly these names are
                                // diverted to the temp folder.
                                if (theEntry.Name != "RunUpdate.exe" && theEntry.Name != "ICSharpCode.SharpZipLib.dll")
                                {
                                    log.Add("Update der Datei: " + theEntry.Name + " gestartet");
                                    Console.WriteLine("Update der Datei: " + theEntry.Name + " gestartet");
                                    ExtractSingleFile(s, theEntry.Name);
                                    log.Add("Update der Datei: " + theEntry.Name + " abgeschlossen");
                                    Console.WriteLine("Update der Datei: " + theEntry.Name + " abgeschlossen");
                                }
                                else
                                {
                                    log.Add("Vorbereitung des Updates der Datei: " + theEntry.Name + " gestartet");
                                    Console.WriteLine("Vorbereitung des Update der Datei: " + theEntry.Name + " gestartet");
                                    Directory.CreateDirectory(tempDir);
                                    // The running updater cannot overwrite its own executable or
                                    // loaded library, so these go to the temp folder for
                                    // PrisaBex.exe to handle.
                                    ExtractSingleFile(s, tempDir + theEntry.Name);
                                    needSelfUpdate = true;
                                    log.Add("Vorbereitung des Update der Datei: " + theEntry.Name + " abgeschlossen");
                                    Console.WriteLine("Vorbereitung des Update der Datei: " + theEntry.Name + " abgeschlossen");
                                }
                            }
                            catch
                            {
                                // Any extraction exception for this entry is reported as a locked
                                // or read-only file; the loop continues with the next entry.
                                log.Add("Update der Datei: " + theEntry.Name + " fehlgeschlagen. Die Datei ist schreibgeschützt oder wird gerade verwendet.");
                                Console.WriteLine("Update der Datei: {0} fehlgeschlagen. Die Datei ist schreibgeschützt oder wird gerade verwendet.", theEntry.Name);
                                hasError = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The type is chosen by the lower-cased extension alone; any extension other than the
        /// three tar forms is opened as zip. The returned stream owns the file stream and closes it
        /// on dispose.
        /// </summary>
        private static Stream OpenArchive(string filePath)
        {
            Stream file = File.OpenRead(filePath);
            switch (Path.GetExtension(filePath).ToLowerInvariant())
            {
                case ".tar": return new TarInputStream(file, Encoding.UTF8);
                case ".gzip": return new TarInputStream(new GZipInputStream(file), Encoding.UTF8);
                case ".bzip2": return new TarInputStream(new BZip2InputStream(file), Encoding.UTF8);
                default: return new ZipInputStream(file);
            }
        }
        // A tar entry is handed on as a zip entry of the same name; UnPack reads only the name.
        private static ZipEntry GetNextEntry(Stream s)
        {
            if (s is ZipInputStream zip)
                return zip.GetNextEntry();
            TarEntry entry = ((TarInputStream)s).GetNextEntry();
            return entry == null ? null : new ZipEntry(entry.Name);
        }
        /// <summary>
        /// The trailing separator keeps a sibling folder such as "C:\AppOld\" from passing as
        /// inside "C:\App\". Case is ignored, as in Windows paths.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, path));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Read on the archive stream returns data of the current entry only and 0 at its end, so
        /// this loop copies exactly one entry. File.Create replaces an existing file.
        /// </summary>
        private static void ExtractSingleFile(Stream s, string filename)
        {
            using (FileStream streamWriter = File.Create(filename))
            {
                int size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                    size = s.Read(data, 0, data.Length);
                    if (size > 0)
                        streamWriter.Write(data, 0, size);
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Copies a folder tree recursively, creating missing subfolders and overwriting existing
        /// files.
        /// </summary>
        private static void CopyDirectory(String sourcePath, String targetPath)
        {
            sourcePath = sourcePath.EndsWith(@"\") ? sourcePath : sourcePath + @"\";
            targetPath = targetPath.EndsWith(@"\") ? targetPath : targetPath + @"\";

            String[] directories = Directory.GetDirectories(sourcePath);
            String[] files = Directory.GetFiles(sourcePath);

            foreach (String directory in directories)
            {
                // Stripping the source prefix leaves the subfolder's relative name, which is
                // appended to the target path.
                String directoryPath = directory.Replace(sourcePath, string.Empty);

                if (!Directory.Exists(targetPath + directoryPath))
                    Directory.CreateDirectory(targetPath + directoryPath);

                CopyDirectory(directory, targetPath + directoryPath);
            }

            foreach (String file in files)
            {
                String fileName = Path.GetFileName(file);
                File.Copy(sourcePath + fileName, targetPath + fileName, true);
            }
        }

        #endregion 
    }
}
