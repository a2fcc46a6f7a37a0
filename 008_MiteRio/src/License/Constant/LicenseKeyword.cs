/*
 * Central table of string constants shared by the license code: the date format, the command
 * names, and the keys under which the Data classes store and read values through
 * LicenseData.SetInfo and GetInfo. Keys are plain strings, so changing one here changes what is
 * written and read everywhere it is used, and a value already stored under the old key is no
 * longer found under the new one.
 */
namespace MiteRio.License.Constant
{
    public class LicenseKeyword
    {
        #region data_type
        
        /// <summary>
        /// Custom DateTime format with a four-digit year, a two-digit month and a two-digit day
        /// joined by hyphens, and no time part.
        /// </summary>
        public const string format_date = "yyyy-MM-dd";

        #endregion


        #region command

        /// <summary>
        /// Command strings; each is an exact, case-sensitive literal.
        /// </summary>
        public const string cmd_activate = "takeActivationItem";
        public const string cmd_check = "myActivationItem";
        public const string cmd_deactivate = "returnActivationItem";
        public const string cmd_cmd = "cmd";

        #endregion

        #region key_license

        public const string key_license_serialKey = "serialKey";
        public const string key_license_lastcheck = "lastcheck";
        public const string key_license_stopchecking = "stopChecking";
        public const string key_license_nextonlinecheck = "nextOnlineCheck";
        public const string key_license_lastonlinecheck = "lastOnlineCheck";
        public const string key_license_demo = "demo";
        public const string key_license_active = "active";
        public const string key_license_graceDays = "graceDays";
        public const string key_license_dll_version = "lv";
        public const string key_license_validto = "validTo";
        public const string key_license_lasterror = "_lasterror";

        /// <summary>
        /// Customer keys, read and written by CustomerInfo.
        /// </summary>
        public const string key_customer_no = "customerNo";
        public const string key_customer_Firstname = "customerFirstname";
        public const string key_customer_Lastname = "customerLastname";
        public const string key_clientproject_name = "clientProject";
        public const string key_clientproject_key = "clientProjectKey";

        public const string key_project_name = "project";
        public const string key_project_key = "projectKey";
        public const string key_project_active = "projectActive";

        public const string key_service_failover = "failover1";
        public const string key_service_ping = "_pingServer";
        public const string key_service = "_licServer";
        public const string key_log_flags = "_dbgFlags";
        public const string key_log_filePath = "_dbgFilePath";
        /// <summary>
        /// The hh0 to hh5 keys hold the identifiers that HardwareInfo copies from FingerPrint, one
        /// key per component.
        /// </summary>
        public const string key_hardware_fingerprint = "hhfingerprint";
        public const string key_hardware_motherboard = "hh0";
        public const string key_hardware_cpu = "hh1";
        public const string key_hardware_graphic = "hh2";
        public const string key_hardware_bios = "hh3";
        public const string key_hardware_mac = "hh4";
        public const string key_hardware_disk = "hh5";
        /// <summary>
        /// Operating system keys, filled by SoftwareInfo.SetOSInformation.
        /// </summary>
        public const string key_osusername = "hhUser";
        public const string key_osmachinename = "hhComputerDNS";
        public const string key_osversion = "hhOS";
        public const string key_osarchitecure = "hhArch";

        public const string key_activation_MainModuleName = "Main";
        /// <summary>
        /// Activation keys are prefixes: Activation appends its Index, so the entry at index 2
        /// writes its state under "itemActive2" and its serial under "serial2".
        /// </summary>
        public const string key_activation_active = "itemActive";
        public const string key_activation_serial = "serial";
        public const string key_activation_module = "module";
        public const string key_activation_gui_activated = "_isActivated";

        public const string key_moduleName = "moduleName";
        public const string key_moduleExpires = "moduleExpires";
        public const string key_moduleIsInternal = "moduleIsInternal";
        /// <summary>
        /// Also a prefix: Module appends its Index, so module 0 stores its flag under
        /// "moduleActive0".
        /// </summary>
        public const string key_moduleIsActive = "moduleActive";

        public const string key_modulesDefault = "ls_defaultModules";
        /// <summary>
        /// Proxy settings used by ProxyInfo; the port is stored as text.
        /// </summary>
        public const string key_proxy_host = "_proxyHost";
        public const string key_proxy_user = "_proxyUsername";
        public const string key_proxy_pass = "_proxyPassword";
        public const string key_proxy_port = "_proxyPort";
        /// <summary>
        /// The ud_ keys are split between two classes: CustomerInfo uses the email, company and
        /// user name keys, and SoftwareInfo uses the terminal and program version keys.
        /// </summary>
        public const string key_ud_isterminal = "ud_terminalServer";
        public const string key_ud_programversion = "ud_programVersion";
        public const string key_ud_email = "ud_email";
        public const string key_ud_company = "ud_company";
        public const string key_ud_username = "ud_userName";
        #endregion


    }
}
