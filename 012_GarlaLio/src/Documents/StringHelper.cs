using System;
using System.IO;
using System.Linq;

namespace GarlaLio.Documents
{
    /// <summary>
    /// String helpers of the page printing (file names, message texts).
    /// </summary>
    public static class StringHelper
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Makes a file name out of a page name: characters a file name may not hold become '_'.
        /// </summary>
        public static string SyncFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        public static string CombineWithNewLine(string first, string second)
        {
            return first + Environment.NewLine + second;
        }
    }
}
