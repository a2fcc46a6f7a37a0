using System;

namespace Holders
{
    /// <summary>
    /// Reads strings from the encoded string pool by their index. The pool is not part of this
    /// build, so every read fails.
    /// </summary>
    internal static class StringPool
    {
        internal static string ReadPackedString(int index)
        {
            throw Missing();
        }

        internal static string GetString2(int index)
        {
            throw Missing();
        }

        private static NotSupportedException Missing()
        {
            return new NotSupportedException("The encoded table is not part of this build.");
        }
    }
}
