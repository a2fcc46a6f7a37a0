using MiteRio.Helper;
using MiteRio.License.Constant;
using MiteRio.License.Data;
using MiteRio.LicenseCmd;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MiteRio.License {
    public class LicenseData
    {
        #region check cmd variables
        /// <summary>
        /// all command variables  used during an online connection
        /// </summary>
        private string[] cmd_list = new List<string> {
            "takeActivationItem",
            "myActivationItem",
            "returnActivationItem",
            "cmd"
        }.ToArray();
        #endregion
        #region private member

        private Dictionary<string, string> _data;

        #endregion private member

        #region constructor

        /// <summary>
        /// Creates a license data instance from the given dictionary
        /// </summary>
        /// <param name="licenseData">already read dictionary</param>
        public LicenseData(Dictionary<string, string> licenseData) {
            _data = licenseData ?? throw new ArgumentNullException(nameof(licenseData));
        }
        /// <summary>
        /// This flag is set by any SetInfo that adds or alters a value; Write persists only when it
        /// is set and then clears it.
        /// </summary>
        public bool LicenseHasChanged { get; private set; } = false;

        /// <summary>
        /// Creates a license data instance from the given Json
        /// </summary>
        /// <param name="json">the license as Json</param>
        public LicenseData(string json) {
            if (json == null) {
                throw new ArgumentNullException(nameof(json));
            }

            fromJson(json);
        }

        #endregion constructor

        #region properties

        private List<Activation> _activations;

        public List<Activation> Activations {
            get {
                if (_activations == null) {
                    _activations = new List<Activation>();
                    if (_data != null) {
                        // Activations are rebuilt from numbered key groups, e.g. "itemActive3"
                        // reads "module3", "serial3" and "itemActive3" into activation number 3.
                        List<string> aCodes = _data.Keys.Where(x => x.StartsWith("itemActive")).ToList();

                        foreach (string aCode in aCodes) {
                            // The index is the trailing run of digits, counted over the whole key,
                            // so digits must appear only at the end; "itemActive12" gives "12".
                            string num = aCode.Substring(aCode.Length - aCode.ToList().Count(char.IsDigit));
                            string nameCode = "module" + num;
                            string serialCode = "serial" + num;
                            string activeCode = "itemActive" + num;

                            GetInfo(nameCode, out string aModule);
                            GetInfo(serialCode, out string aSerial);


                            // An activation is kept only if the module is named, is not the
                            // "NO_FREE_ITEM" placeholder and the serial passes the serial check.
                            if (aModule != "NO_FREE_ITEM" && !string.IsNullOrEmpty(aModule) && SerialKeyHelper.CheckActivationSerial(aSerial)) {

                                // A missing active flag is treated as inactive.
                                GetInfo(activeCode, out bool? aActive);
                                var activation = new Activation(
                                    this,
                                    int.Parse(num),
                                    aModule,
                                    aSerial,
                                    aActive ?? false
                                );

                                _activations.Add(activation);
                            }
                        }
                    }
                }
                return _activations;
            }
        }

        public List<Module> _modules;

        public List<Module> Modules {
            get {
                if (_modules == null) {
                    _modules = new List<Module>();
                    if (_data != null) {
                        // Every "moduleNameN" key yields a module even when its other fields are
                        // missing; those come through as null.
                        List<string> aCodes = _data.Keys.Where(x => x.StartsWith("moduleName")).ToList();

                        foreach (string aCode in aCodes) {
                            string num = aCode.Substring(aCode.Length - aCode.ToList().Count(char.IsDigit));
                            string nameCode = "moduleName" + num;
                            string internalCode = "moduleIsInternal" + num;
                            string activeCode = "moduleActive" + num;
                            string expiresCode = "moduleExpires" + num;

                            GetInfo(nameCode, out string module);
                            GetInfo(internalCode, out bool? internalmodule);
                            GetInfo(activeCode, out bool? active);
                            GetInfo(expiresCode, out DateTime? expires);

                            // int.Parse throws if a "moduleName" key has no trailing digits, since
                            // num is then empty.
                            var modules = new Module(this, int.Parse(num), module, internalmodule, active, expires);

                            _modules.Add(modules);
                        }
                    }
                }
                return _modules;
            }
        }

        private SoftwareInfo _sofwareInfo;

        public SoftwareInfo SoftwareInfo {
            get {
                if (_sofwareInfo == null) {
                    _sofwareInfo = new SoftwareInfo(this);
                }
                return _sofwareInfo;
            }
        }

        private CustomerInfo _customerInfo;

        public CustomerInfo CustomerInfo {
            get {
                if (_customerInfo == null) {
                    _customerInfo = new CustomerInfo(this);
                }
                return _customerInfo;
            }
        }

        private ProjectInfo _projectInfo;

        public ProjectInfo ProjectInfo {
            get {
                if (_projectInfo == null) {
                    _projectInfo = new ProjectInfo(this);
                }
                return _projectInfo;
            }
        }
        private ClientProjectInfo _clientprojectInfo;

        public ClientProjectInfo ClientProjectInfo {
            get {
                if (_clientprojectInfo == null) {
                    _clientprojectInfo = new ClientProjectInfo(this);
                }
                return _clientprojectInfo;
            }
        }

        private HardwareInfo _hardwareInfo;

        public HardwareInfo HardwareInfo {
            get {
                if (_hardwareInfo == null) {
                    _hardwareInfo = new HardwareInfo(this);
                }
                return _hardwareInfo;
            }
        }

        private ProxyInfo _proxyInfo;

        public ProxyInfo ProxyInfo {
            get {
                if (_proxyInfo == null) {
                    _proxyInfo = new ProxyInfo(this);
                }
                return _proxyInfo;
            }
        }
        #endregion properties

        /// <summary>
        /// resets all cached views on the data
        /// </summary>
        public void Refresh() {
            // These views are cached lazily; changes made directly to the dictionary stay hidden
            // until Refresh clears the caches.
            _activations = null;
            _modules = null;
            _sofwareInfo = null;
            _projectInfo = null;
            _customerInfo = null;
            _hardwareInfo = null;
            _clientprojectInfo = null;
            _proxyInfo = null;
        }

        #region getter / setter methods

        #region global getter / setter
        public bool? Active() {
            GetInfo("active", out bool? result);
            return result;
        }


        public bool? Demo() {
            GetInfo("demo", out bool? result);
            return result;
        }

        /// <summary>
        /// get the number of grace days
        /// </summary>
        public int? GraceDays() {
            GetInfo("graceDays", out int? result);
            return result;
        }

        public string Failover1() {
            GetInfo("failover1", out string result);
            return result;
        }

        public string PingServer() {
            GetInfo("_pingServer", out string result);
            return result;
        }

        public string SerialKey() {
            GetInfo("serialKey", out string result);
            return result;
        }

        public bool? StopChecking() {
            GetInfo("stopChecking", out bool? result);
            return result;
        }

        public int? LicenseDLLVersion() {
            GetInfo("lv", out int? result);
            return result;
        }

        /// <summary>
        /// sets the licensemanger DLL version
        /// </summary>
        public void SetLicenseDLLVersion() {
            SetInfo("lv", AssemblyHelper.AssemblyVersion().ToString());
        }

        public bool NeedOnlineCheck() {
            if (MandatoryNextOnlineCheck() == null) {
                // With no next-check date an online check is always required.
                return true;
            }
            // Example: next check 2020-01-10 plus 5 grace days gives 2020-01-15; a last check on
            // 2020-01-16 requires going online.
            if (LastCheck() > MandatoryNextOnlineCheck()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// returns the time to send a online check
        /// </summary>
        public DateTime? MandatoryNextOnlineCheck() {
            if (NextOnlineCheck() != null && GraceDays() != null) {
                return NextOnlineCheck().Value.AddDays(GraceDays().Value);
            }
            // Without grace days this returns the plain next-check date; when that date is missing
            // too, the value is DateTime.MinValue rather than null.
            return NextOnlineCheck().GetValueOrDefault();
        }

        public bool IsExpired {
            get {
                // Expiry is judged against the stored last-check date, not the clock, and only
                // when both the expiry date and grace days exist.
                if (ExperationDate() != null && GraceDays() != null) {
                    return LastCheck().Value >= ExperationDate().Value;
                }
                return false;
            }
        }

        /// <summary>
        /// sets the activation Status on inactive for each activation
        /// </summary>
        public void DeactiveAllActivations() {
            foreach (var item in this.Activations) {
                item.Active = false;
            }
        }
        /// <summary>
        /// cleans all command variables for an online connection
        /// </summary>
        public void CleanActivationCmd() {
            foreach (string cmd in cmd_list) {
                this.RemoveInfos(cmd);
            }
        }

        /// <summary>
        /// get last statuscode for an activation or deactivation
        /// </summary>
        public LicenseStatus LastActivationError() {
            GetInfo("_lasterror", out string status);

            var result = LicenseStatus.LicenseStatus_NotChecked;
            if (!string.IsNullOrEmpty(status)) {
                // Enum.Parse throws if the stored text is not a LicenseStatus name.
                result = (LicenseStatus)Enum.Parse(typeof(LicenseStatus), status);
            }
            return result;
        }

        /// <summary>
        /// sets last statuscode for an activation or deactivation
        /// </summary>
        public void SetActivationLastError(LicenseStatus statusCode) {
            SetInfo("_lasterror", statusCode.ToString());
        }

        /// <summary>
        /// get list of modules defined for default i.e. no activation given
        /// </summary>
        public string ModulesDefault() {
            GetInfo("ls_defaultModules", out string modules);
            return modules;
        }

        /// <summary>
        /// set list of modules defined for default i.e. no activation given
        /// </summary>
        public void SetModulesDefault(string modules) {
            SetInfo("ls_defaultModules", modules);
        }

        /// <summary>
        /// sets the parameters for an online connection via webService
        /// </summary>
        public void SetActivationCmd(LicenseCommands cmd, List<string> parameterList) {
            // The index is numbered by position in the list, e.g. "takeActivationItem0" and
            // "takeActivationItem1"; commands other than these three write nothing.
            int i = 0;
            foreach (var activation in parameterList) {
                switch (cmd) {
                    case LicenseCommands.Activate:
                        SetInfo("takeActivationItem" + i, activation);
                        break;
                    case LicenseCommands.Check:
                        SetInfo("myActivationItem" + i, activation);
                        break;
                    case LicenseCommands.Deactivate:
                        SetInfo("returnActivationItem" + i, activation);
                        break;
                    default:
                        break;
                }
                i++;
            }
        }

        /// <summary>
        /// sets the command varibale for an online connection via webService
        /// </summary>
        public void SetLicenseCmd(LicenseCommands cmd) {
            SetInfo("cmd", LicenseHelper.CommandFactory(cmd));
        }

        /// <summary>
        /// sets all LicenseServers as List
        /// </summary>
        public void SetLicenseServers(List<string> licenseServers) {
            SetInfos("_licServer", licenseServers);
        }

        /// <summary>
        /// returns all LicenseServer as List
        /// </summary>
        public List<string> LicenseServers() {
            GetInfos("_licServer", out List<string> LicenseServerList);
            return LicenseServerList;
        }

        /// <summary>
        ///  returns all PingServer as List
        /// </summary>
        public List<string> PingServers() {
            GetInfos("_pingServer", out List<string> PingServerList);
            return PingServerList;
        }

        /// <summary>
        /// sets the time of last check
        /// </summary>
        public void SetLastCheck() {
            // Dates only move forward: a clock set back earlier than the stored date leaves the
            // value unchanged.
            if (DateTime.UtcNow > LastCheck().GetValueOrDefault()) {
                SetInfo("lastcheck", DateTime.UtcNow.ToString("yyyy-MM-dd"));
            }
        }


        /// <summary>
        /// sets the day in which send a check to the server 
        /// </summary>
        public void SetNextOnlineCheck() {
            if (DateTime.UtcNow > NextOnlineCheck().GetValueOrDefault()) {
                SetInfo("nextOnlineCheck", DateTime.UtcNow.ToString("yyyy-MM-dd"));
            }
        }

        /// <summary>
        /// sets the day when last succesfull send of a server check
        /// </summary>
        public void SetLastOnlineCheck() {
            if (DateTime.UtcNow > LastOnlineCheck().GetValueOrDefault()) {
                SetInfo("lastOnlineCheck", DateTime.UtcNow.ToString("yyyy-MM-dd"));
            }
        }

        /// <summary>
        /// sets the activation Serial
        /// </summary>
        public void SetSerialKey(string serialKey) {
            SetInfo("serialKey", serialKey);
        }

        /// <summary>
        /// get the day in which send a check to the server 
        /// </summary>
        public DateTime? NextOnlineCheck() {
            GetInfo("nextOnlineCheck", out DateTime? result);
            return result;
        }

        /// <summary>
        /// get the day when last give succesfull send of a server check
        /// </summary>
        public DateTime? LastOnlineCheck() {
            GetInfo("lastOnlineCheck", out DateTime? result);
            return result;
        }

        /// <summary>
        /// get the expiration date of the license
        /// </summary>
        public DateTime? ExperationDate() {
            GetInfo("validTo", out DateTime? result);
            return result;
        }

        /// <summary>
        /// get the day the recent check was made. 
        /// confirms whether the current system time was not set more backwards than the time of last check
        /// </summary>
        public DateTime? LastCheck() {
            GetInfo("lastcheck", out DateTime? result);
            return result;
        }
        #endregion  global getter / setter

        #region additonalInfos MethodGroups userDeinefinfos, UserDefines and StatusInfos
        /// <summary>
        /// key will be set to all infos which starts with key and has an number behind 
        /// key = info, infos are info0, info1, infoX  
        /// </summary>
        public void CopyDefinedValues(Dictionary<string, string> userDefined, string key) {
            // The key is put into the pattern unescaped, so regex characters in it change what
            // matches; it matches the bare key or the key followed by digits.
            var rgx = new Regex("^(" + key + "[0-9]+|" + key + ")$");
            foreach (var item in userDefined.Where(x => rgx.IsMatch(x.Key)).ToList()) {
                this.SetInfo(item.Key, item.Value);
            }
        }

        /// <summary>
        /// sets a info by its key with the value
        /// if key and value are match, the value for key will be replaced
        /// </summary>
        public void SetInfo(string key, string value) {
            if (_data.ContainsKey(key)) {
                // Writing an identical value does not mark the license as changed, so Write can
                // skip an unneeded save.
                if (_data[key] != value) {
                    _data[key] = value;
                    LicenseHasChanged = true;
                }
            } else {
                _data.Add(key, value);
                LicenseHasChanged = true;
            }
        }

        /// <summary>
        /// sets a List of infos by its key with the value
        /// if ley's one of the keys and values are match, the value for that key will be replaced
        /// </summary>
        public void SetInfos(string key, List<string> values) {
            int i = 0;
            foreach (var item in values) {
                // Items are stored as key0, key1, ...; keys with higher numbers left from a longer
                // earlier list are not removed.
                string keyC = string.Format("{0}{1}", key, i);
                SetInfo(keyC, item);
                i++;
            }
        }

        /// <summary>
        ///  return an info for the key as datetime, otherwise null
        /// </summary>
        public void GetInfo(string key, out DateTime? result) {
            result = null;
            if (_data.ContainsKey(key)) {
                string value = string.Empty;
                if (_data.TryGetValue(key, out value)) {
                    // Values must be exactly "yyyy-MM-dd", or ParseExact throws FormatException.
                    result = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        ///  return an info for the key as bool , otherwise null
        /// </summary>
        public void GetInfo(string key, out bool? result) {
            result = null;
            if (_data.ContainsKey(key)) {
                string value = string.Empty;
                if (_data.TryGetValue(key, out value)) {
                    // Convert.ToBoolean accepts only "True"/"False" in any case and throws on
                    // other text; a null value gives false.
                    result = Convert.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// return an info for the key as string , otherwise null
        /// </summary>
        public void GetInfo(string key, out string result) {
            result = null;
            if (_data.ContainsKey(key)) {
                string value = string.Empty;
                if (_data.TryGetValue(key, out value)) {
                    result = value;
                }
            }
        }

        /// <summary>
        /// returns a List of infos by its key
        /// </summary>
        public void GetInfos(string key, out List<string> result) {
            result = new List<string>();
            // Order follows dictionary key order, not the numeric suffix.
            var rgx = new Regex("^(" + key + "[0-9]+|" + key + ")$");
            var allKeys = _data.Keys.Where(x => rgx.IsMatch(x)).ToList();
            foreach (string keyItr in allKeys) {
                this.GetInfo(keyItr, out string value);
                result.Add(value);
            }
        }

        /// <summary>
        /// deletes an info by its key
        /// </summary>
        public void RemoveInfo(string key) {
            if (_data.Count > 0) {
                _data.Remove(key);
            }
        }

        /// <summary>
        /// deletes all infos by its key with a number ending, or the key
        /// </summary>
        public void RemoveInfos(string key) {
            var rgx = new Regex("^(" + key + "[0-9]+|" + key + ")$");
            var allKeys = _data.Keys.Where(x => rgx.IsMatch(x)).ToList();
            foreach (string keyItr in allKeys) {
                RemoveInfo(keyItr);
            }
        }


        /// <summary>
        /// returns the info for the key as an Int, otherwise Null. Int must not be negative
        /// </summary>
        public void GetInfo(string key, out int? result) {
            result = null;
            int x_result;
            if (_data.ContainsKey(key)) {
                string value = string.Empty;
                if (_data.TryGetValue(key, out value)) {
                    if (int.TryParse(value, out x_result)) {
                        // Negative or non-numeric values read as null instead of throwing.
                        if (x_result >= 0) {
                            result = x_result;
                        }
                    }
                }
            }
        }
        #endregion additonalInfos MethodGroups userDeinefinfos, UserDefines and StatusInfos

        #endregion getter / setter methods

        /// <summary>
        /// Returns the Dictionary
        /// </summary>
        public Dictionary<string, string> ToDictionary() {
            // This returns the live dictionary, not a copy; edits through it skip
            // LicenseHasChanged and the cached views.
            return _data;
        }

        /// <summary>
        /// writes the license to the given source if it has changed
        /// </summary>
        /// <param name="source">LicenseSource</param>
        /// <param name="setting">LicenseSetting</param>
        public void Write(LicenseSource source, ZalveTo setting) {
            ILicense emptyLic = LicenseHelper.LicenseSourceFactory(source, setting);
            if (LicenseHasChanged) {
                emptyLic.Write(this);
                LicenseHasChanged = false;
            }
            // The source is unlocked whether or not anything was written.
            emptyLic.UnLock();
        }

        /// <summary>
        /// returns a Json as String
        /// </summary>
        public string ToJson() {
            return DictionaryHelper.DictionaryToJson(_data);
        }

        /// <summary>
        /// sets a Json as String
        /// </summary>
        private void fromJson(string json) {
            _data = DictionaryHelper.JsonToDictionary(json);
        }
    }
}
