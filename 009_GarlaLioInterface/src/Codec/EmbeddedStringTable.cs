/*
 * Loads a byte table from an assembly manifest resource once, in the static constructor, then
 * reads length-prefixed UTF-16 strings from it by byte offset. Callers hold fixed offsets, so
 * their first ReadString call triggers the load.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Codec
{
    internal class EmbeddedStringTable
    {
        internal static readonly byte[] compressedData;
        static EmbeddedStringTable()
        {
            if (compressedData == null)
            {
                string assemblyName = "V3BTb2Z0LkludGVyZmFjZSQ=";
                byte[] b = Convert.FromBase64String(assemblyName);
                assemblyName = Encoding.UTF8.GetString(b, 0, b.Length);
                Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName);
                compressedData = PayloadDecoder.DecodeWithFallback(0x61L, ms);
            }
        }

        /// <summary>
        /// The prefix is big-endian: a clear top bit means one byte, top bits 10 mean two bytes,
        /// top bits 11 mean four bytes, with the tag bits masked off.
        /// </summary>
        internal static string ReadString(int offset)
        {
            int length = 0;
            if ((compressedData[offset] & 0x80) == 0)
            {
                length = compressedData[offset];
                offset++;
            }
            else if ((compressedData[offset] & 0x40) == 0)
            {
                length = (compressedData[offset] & ~0x80) << 8;
                length |= compressedData[offset + 1];
                offset += 2;
            }
            else
            {
                length = (compressedData[offset] & ~0xC0) << 24;
                length |= compressedData[offset + 1] << 16;
                length |= compressedData[offset + 2] << 8;
                length |= compressedData[offset + 3];
                offset += 4;
            }
            if (length < 1)
                return string.Empty;
            // The length counts bytes, not characters, so a one-byte prefix of 72 yields a
            // 36-character string.
            string s = Encoding.Unicode.GetString(compressedData, offset, length);
            return string.Intern(s);
        }
    }
}
