/*
 * Static stream helpers for the Open XML code: they copy a MemoryStream to a new file, load a file
 * into a MemoryStream, and drain any stream into a byte array or a new MemoryStream. File errors
 * are rethrown as WriteFileException or ReadFileException, carrying the file name and the original
 * exception, so the bool results are true whenever the methods return.
 */
using System;
using System.IO;

namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    internal class IOHelper
    {

        public static bool WriteFileFromMemory(string filename, MemoryStream file)
        {
            bool returnValue = false;
            try
            {
                // CreateNew throws when the file already exists, and that error surfaces as
                // WriteFileException.
                using (FileStream fsOutput = new FileStream(filename, FileMode.CreateNew, FileAccess.Write))
                {
                    file.Position = 0;
                    file.CopyTo(fsOutput);
                    fsOutput.Position = 0;
                    // The caller's stream is closed here and cannot be used after a successful
                    // write.
                    file.Close();
                }
                returnValue = true;
            }
            catch (Exception ex)
            {
                throw new WriteFileException("Cannot write to file " + filename, ex);
            }

            return returnValue;
        }

        public static bool ReadFileIntoMemory(string filename, MemoryStream memory)
        {
            bool returnValue = false;
            try
            {
                // ReadWrite sharing lets the file be read while another process has it open for
                // writing.
                using (FileStream fsInput = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fsInput.Position = 0;
                    fsInput.CopyTo(memory);
                    // Bytes were appended at memory's current position; memory is then rewound to
                    // 0 for the caller.
                    memory.Position = 0;
                    fsInput.Close();
                }
                returnValue = true;
            }
            catch (Exception ex)
            {
                throw new ReadFileException("Cannot read from file " + filename, ex);
            }

            return returnValue;
        }

        public static byte[] Stream2ByteArray(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Reads from the input's current position, 16 KB at a time, until Read returns 0.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public static MemoryStream Stream2MemoryStream(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            if (stream != null)
            {
                byte[] result = Stream2ByteArray(stream);
                if (result != null)
                {
                    // The writer is not disposed, because that would close ms. ms is returned
                    // positioned at its end, so callers must rewind before reading; a null stream
                    // gives an empty stream.
                    BinaryWriter tempBw = new BinaryWriter(ms);
                    tempBw.Write(result);
                }
            }
            return ms;
        }
    }
}
