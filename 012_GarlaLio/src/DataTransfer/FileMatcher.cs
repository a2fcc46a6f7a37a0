using System;
using System.Diagnostics;
using System.IO;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Compares the local file with the one on the server before a check-out or check-in.
    /// </summary>
    public static class FileMatcher
    {
        /// <summary>
        /// Returns Undefined when either file is missing or has no readable version. Newer and
        /// Older describe the local file relative to the server file.
        /// </summary>
        public static MatchResult Match(string localFilePath, string serverFilePath)
        {
            var localVersion = GetFileVersion(localFilePath);
            var serverVersion = GetFileVersion(serverFilePath);
            if (localVersion == null || serverVersion == null)
            {
                return MatchResult.Undefined;
            }
            if (localVersion > serverVersion)
            {
                return MatchResult.Newer;
            }
            if (localVersion < serverVersion)
            {
                return MatchResult.Older;
            }
            return MatchResult.Equal;
        }

        private static Version GetFileVersion(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }
            var info = FileVersionInfo.GetVersionInfo(filePath);
            if (info.FileVersion == null)
            {
                return null;
            }
            return new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }
    }
}
