/*
 * Persists a LicenseData to the file at the setting's LicensePath, as its JSON text passed through
 * PseudoCrypt, and coordinates access with a sibling lock file. Load waits while a lock file
 * younger than 20 seconds exists, creates its own lock, then reads, decrypts and parses the file.
 * That lock stays until UnLock deletes it or a later IsLocked finds it older than 20 seconds.
 * Write creates the folder if needed and overwrites the file.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using MiteRio.License.ExceptionLicense;
using MiteRio.License.Constant;
using System.Threading;
using MiteRio.Crypt;
using System.Xml.XPath;

namespace MiteRio.License.Source
{
    public class LicenseFile : ILicense
    {
        private ZalveTo _setting;

        /// <summary>
        /// The lock file sits beside the license file; for example, "lic.dat" gives "lic.dat.lock".
        /// </summary>
        protected string LockFilename
        {
            get { return _setting.LicensePath + ".lock"; }
        }

        public LicenseFile(ZalveTo setting)
        {
            if (setting == null)
                throw new ArgumentNullException("setting");
            _setting = setting;
        }

        public LicenseStatus Lock()
        {
            try
            {
                // Creates an empty file, replacing any existing one, and closes it at once; any
                // failure is reported as LicenseFileCannotLock instead of being thrown.
                System.IO.File.Create(LockFilename).Dispose();
                return LicenseStatus.LicenseStatus_NotChecked;
            }
            catch
            {
                return LicenseStatus.LicenseStatus_LicenseFileCannotLock;
            }
        }

        public void UnLock()
        {
            System.IO.File.Delete(LockFilename);
        }
        

        public bool IsLocked()
        {
            if (System.IO.File.Exists(LockFilename))
            {
                var file = new FileInfo(LockFilename);
                var ticks = DateTime.UtcNow;
                // CreationTime is local time, so it is converted to UTC before comparing it with
                // UtcNow. A lock created 25 s ago is deleted and reported free, while one created
                // 5 s ago still counts as held.
                var created = file.CreationTime;
                created = created.ToUniversalTime();
                if (ticks >= created.AddSeconds(20))
                {
                    UnLock();
                    return false;
                }
                else { return true; }
            }
            return false;
        }

        public bool Write(LicenseData licenseData)
        {
            bool result = false;

            string folder = Path.GetDirectoryName(_setting.LicensePath);
            // When the path is a bare filename, the folder part is empty, nothing is written and
            // false is returned.
            if (!string.IsNullOrEmpty(folder))
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                try
                {
                    using (var descTextStream = new StreamWriter(_setting.LicensePath, false, Encoding.UTF8))
                    {
                        var temp = PseudoCrypt.Encrypt(licenseData.ToJson());
                        descTextStream.Write(temp);
                        result = true;
                    }
                }
                catch (Exception)
                {
                    // Failures while opening, serialising, encrypting or writing all become this
                    // one exception, and the original exception is dropped. Folder creation sits
                    // outside the try, so it throws its own exceptions.
                    throw new LicenseFileUnableToWriteException();
                }
            }
            return result;
        }

        public LicenseData Load()
        {
            if (string.IsNullOrEmpty(_setting.LicensePath) || !System.IO.File.Exists(_setting.LicensePath))
            {
                throw new LicenseFileNotFoundException();
            }

            /**
             * When not writing anything into the lockfile
             * it is safe to check if the lockfile
             * is time out by adding 20 seconds to the
             * creation time. It is not longer than 20s
             * locked.
             * 
             * While the lockfile is held, poll
             * every 500 ms until it is released
             * or has timed out.
             */
            while (IsLocked())
            {
                Thread.Sleep(500);
            }

            // lock the lockfile
            Lock();

            // Errors while opening or reading the file are not wrapped; only decryption and
            // parsing failures become LicenseFileCorruptedException.
            using (var textReader = new StreamReader(_setting.LicensePath, Encoding.UTF8))
            {
                var jsonString = textReader.ReadToEnd();

                try
                {
                    jsonString = PseudoCrypt.Decrypt(jsonString);
                    return new LicenseData(jsonString);
                }
                catch (Exception)
                {
                    throw new LicenseFileCorruptedException();
                }
            }
        }
    }
}
