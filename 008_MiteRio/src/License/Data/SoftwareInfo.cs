/*
 * Stores and reads operating system details, the terminal server flag and the program version in a
 * LicenseData. OS values are captured only through SetOSInformation, which calls four private
 * setters; each setter queries MiteRio.Software.OperatingSystem and passes the result to the
 * parent. The terminal flag and the program version come from the caller. The getters read the
 * parent each time, so they return the captured values, not the current system state.
 */
using System;
using MiteRio.License.Constant;
using MiteRio.Hardware;
using MiteRio.Software;

namespace MiteRio.License.Data
{
    public class SoftwareInfo
    {
        LicenseData _parent;

        public SoftwareInfo(LicenseData parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
        }

        public string OSVersion()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_osversion, out retVal);
            return retVal;
        }
        public string OSUsername()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_osusername, out retVal);
            return retVal;
        }
        public string OSArchitecture()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_osarchitecure, out retVal);
            return retVal;
        }
        public string OSDomaiNameService()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_osmachinename, out retVal);
            return retVal;
        }

        /// <summary>
        /// Captures architecture, version, machine name and user name, in that order. Call it
        /// before reading the OS getters; otherwise they return whatever the parent holds for unset
        /// keys.
        /// </summary>
        public void SetOSInformation()
        {
            SetOSArchitecture();
            SetOSVersion();
            SetOSDomaiNameService();
            SetOSUsername();
        }

        public bool? IsTerminal()
        {
            bool? retVal;
            _parent.GetInfo(LicenseKeyword.key_ud_isterminal, out retVal);
            return retVal;
        }

        public string ProgramVersion()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_ud_programversion, out retVal);
            return retVal;
        }

        /// <summary>
        /// The flag is stored as "True" or "False" and read back through the bool? overload in
        /// IsTerminal.
        /// </summary>
        public void SetIsTermineralServer(bool isTerminal)
        {
            _parent.SetInfo(LicenseKeyword.key_ud_isterminal, isTerminal.ToString());
        }

        public void SetProgramVersion(string version)
        {
            _parent.SetInfo(LicenseKeyword.key_ud_programversion, version);
        }

        void SetOSVersion()
        {
            // The global:: prefix makes the name resolve to MiteRio.Software.OperatingSystem
            // rather than to any other OperatingSystem type in scope.
            _parent.SetInfo(LicenseKeyword.key_osversion, global::MiteRio.Software.OperatingSystem.OSVersion());
        }
        void SetOSArchitecture()
        {
            _parent.SetInfo(LicenseKeyword.key_osarchitecure, global::MiteRio.Software.OperatingSystem.OSArchitecture());
        }
        void SetOSUsername()
        {
            _parent.SetInfo(LicenseKeyword.key_osusername, global::MiteRio.Software.OperatingSystem.OSUsername());
        }
        void SetOSDomaiNameService()
        {
            _parent.SetInfo(LicenseKeyword.key_osmachinename, global::MiteRio.Software.OperatingSystem.OSDomainNameService());
        }
    }
}
