/*
 * Imports the Windows shell function StrCmpLogicalW, which compares two strings so that embedded
 * numbers are ordered by their numeric value.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace GarlaLio.Helpers.Comparer
{
    [SuppressUnmanagedCodeSecurity]
    static class SafeNativeMethods
    {
        [DllImport("shlwapi.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);
    }
}
