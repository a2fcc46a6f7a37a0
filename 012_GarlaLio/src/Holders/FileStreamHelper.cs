/*
 * Copies bytes between files, arbitrary streams and MemoryStreams. File failures are rethrown as
 * an exception naming the path, with the original as inner exception.
 */
using System.IO;

namespace Holders
{
    internal class FileStreamHelper
    {
        #region " SaveStreamToFile / LoadFileIntoStream "

        /// <summary>
        /// Reads file f into output, replacing the previous contents. It returns false on success
        /// and wraps any failure in an exception carrying the path.
        /// </summary>
        public static bool LoadFileIntoStream(string f, MemoryStream output)
        {
            var errorOccured = false;
            try
            {
                // FileShare.ReadWrite lets the file be read while other handles have it open for
                // reading or writing.
                using (FileStream file = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Clearing first drops the old contents. After the copy Position sits at the
                    // end, so output must be rewound before reading.
                    output.SetLength(0);
                    file.CopyTo(output);
                    file.Close();
                }
                errorOccured = false;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Datei \"" + f + "\" konnte nicht geöffnet werden", ex);
            }
            return errorOccured;
        }

        public static bool SaveStreamToFile(string f, MemoryStream file)
        {
            var errorOccured = false;
            try
            {
                // FileMode.Create replaces an existing file. WriteTo writes the whole buffer
                // whatever the stream's Position is.
                using (FileStream fs = new FileStream(f, FileMode.Create))
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    file.WriteTo(fs);
                    fs.Close();
                    // The caller's MemoryStream is closed here and cannot be used afterwards.
                    file.Close();
                }
                // This method reports success with true.
                errorOccured = true;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Datei \"" + f + "\" konnte nicht gespeichert werden", ex);
            }
            return errorOccured;
        }

        #endregion
        #region "ReadAllBytes"

        public static byte[] ReadAllBytes(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];

            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Reads in 16 KiB chunks from input's current position until Read returns 0.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        public static MemoryStream CopyToMemoryStream(Stream input)
        {
            var ms = new MemoryStream();
            if (input != null)
            {
                byte[] buffer = ReadAllBytes(input);
                if (buffer != null)
                {
                    // Disposing this writer would close ms, which is returned open. Position is at
                    // the end after the write, and a null input gives an empty stream.
                    BinaryWriter br = new BinaryWriter(ms);
                    br.Write(buffer);
                }
            }

            return ms;
        }

        #endregion

    }
}
