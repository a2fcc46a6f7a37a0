/*
 * Turns the version of the assembly that holds this class into a single integer.
 */
using System;
using System.Reflection;

namespace MiteRio.Helper
{
    public static class AssemblyHelper
    {
        private static readonly Assembly _reference = typeof(AssemblyHelper).Assembly;
        private static readonly Version _dllversion = _reference.GetName().Version;

        public static int AssemblyVersion()
        {
            return Convert.ToInt32(string.Format("{0}{1}{2}{3}000", _dllversion.Major, _dllversion.Minor, _dllversion.Build, _dllversion.Revision));
        }
    }
}
