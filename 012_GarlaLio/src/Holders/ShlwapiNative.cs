using System.Runtime.InteropServices;
using System.Security;

namespace Holders
{
    [SuppressUnmanagedCodeSecurity]
    internal static class ShlwapiNative
    {
        /// <summary>
        /// Compares strings with digit runs as numbers, so "a2" sorts before "a10"; returns
        /// negative, zero or positive.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string first, string second);
    }
}
