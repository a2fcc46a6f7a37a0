using System;

namespace Holders
{
    /// <summary>
    /// Reads numbers from the encoded constant table by their byte offset. The table is not part of
    /// this build, so every read fails.
    /// </summary>
    internal static class EmbeddedData
    {
        internal static int ReadInt32(int offset)
        {
            throw Missing();
        }

        internal static int GetInt(int offset)
        {
            throw Missing();
        }

        internal static double ReadDouble(int offset)
        {
            throw Missing();
        }

        internal static double ToDoubleValue(int offset)
        {
            throw Missing();
        }

        private static NotSupportedException Missing()
        {
            return new NotSupportedException("The encoded table is not part of this build.");
        }
    }
}
