using System;
using System.IO;

namespace Codec
{
    /// <summary>
    /// Decodes the embedded string table. The encoded table is not part of this build, so every
    /// lookup through EmbeddedStringTable fails with a clear NotSupportedException.
    /// </summary>
    internal static class PayloadDecoder
    {
        internal static byte[] DecodeWithFallback(long key, Stream stream)
        {
            throw new NotSupportedException("The encoded string table of GarlaLio.Interface is not part of this build.");
        }
    }
}
