using System;
using System.Net.NetworkInformation;

namespace MiteRio.Software {
    public static class OperatingSystem {
        /// <summary>
        /// Retrieve version and service pack level for currently running Windows operating system.
        /// </summary>
        public static string OSVersion() {
            var os = Environment.OSVersion;
            return os.VersionString;
        }
        /// <summary>
        /// Retrieve the platform of the currently running operating system.
        /// </summary>
        public static string OSPlatform() {
            var os = Environment.OSVersion;
            return os.Platform.ToString();
        }
        /// <summary>
        /// Retrieves the username of the currently logged in user.
        /// </summary>
        /// <returns>Username of currently logged in user.</returns>
        public static string OSUsername() {
            if (!string.IsNullOrEmpty(Environment.UserDomainName)) {
                return Environment.UserDomainName + "\\" + Environment.UserName;
            }
            return Environment.UserName;
        }
        /// <summary>
        /// Retrieves the host name of this machine.
        /// </summary>
        /// <returns>Host name of this machine.</returns>
        public static string OSDomainNameService() {
            // The host name comes from the IP stack properties; null falls back to an empty string
            // so callers never get null.
            return IPGlobalProperties.GetIPGlobalProperties().HostName ?? "";
        }
        /// <summary>
        /// Retrieve the processor count for this computer.
        /// </summary>
        /// <returns>Processor count.</returns>
        public static int ProcessorCores() {
            return Environment.ProcessorCount;
        }
        /// <summary>
        /// Check if Operating system is 32- or 64-bit
        /// </summary>
        /// <returns>x86 or x64 Architecture as string.</returns>
        public static string OSArchitecture() {
            // This reports the operating system's bitness, which can differ from the process: a
            // 32-bit process on 64-bit Windows gives "x64" here but "x86" from
            // ProcessArchitecture.
            return Environment.Is64BitOperatingSystem ? "x64" : "x86";
        }
        /// <summary>
        /// Check if process is 32- or 64-bit
        /// </summary>
        /// <returns>x86 or x64 Architecture as string.</returns>
        public static string ProcessArchitecture() {
            return Environment.Is64BitProcess ? "x64" : "x86";
        }
    }
}
