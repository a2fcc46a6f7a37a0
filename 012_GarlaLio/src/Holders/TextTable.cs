using System;

namespace Holders
{
    /// <summary>
    /// Reads a text of the encoded text tables by table name and index (called as _(table, index)).
    /// The tables are not part of this build, so every read fails.
    /// </summary>
    internal static class TextTable
    {
        internal static string _(string table, int index)
        {
            throw new NotSupportedException("The encoded table is not part of this build.");
        }
    }
}
