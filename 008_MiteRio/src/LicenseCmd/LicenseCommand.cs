/*
 * Runs one license command against a license stored in a file. It loads or creates the license,
 * merges it with the caller's settings, evaluates it locally, optionally calls the license web
 * service, folds the reply back into the license and writes it to the file again. Run is the entry
 * point and calls the private steps in order: loadOrCreateLicense, licenseEvaluationStart,
 * runInternetCheck, responseEvaluation and licenseEvaluationFinish. These steps share and change
 * _settings and _currentLicense. A static lock makes Run calls on all instances execute one at a
 * time.
 */
using MiteRio.Helper;
using MiteRio.License;
using MiteRio.License.Api;
using MiteRio.License.Constant;
using MiteRio.License.Data;
using MiteRio.License.ExceptionLicense;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiteRio.LicenseCmd
{
    public class LicenseCommand
    {
        protected LicenseCommands _cmd;
        /// <summary>
        /// Empty fields here are filled from the loaded license by loadOrCreateLicense, then read
        /// by every later step.
        /// </summary>
        protected ZalveTo _settings;
        /// <summary>
        /// Null until a Run loads or creates a license. Kept from the previous Run if a later load
        /// fails.
        /// </summary>
        protected LicenseData _currentLicense;
        public LicenseData CurrentLicense
        {
            get
            {
                return _currentLicense;
            }
        }
        /*** - constructor - must be executed - ***/
        public LicenseCommand(LicenseCommands cmd, ZalveTo settings)
        {
            // Only stores the command and settings; no license is read until Run.
            _cmd = cmd;
            _settings = settings;
        }

        /// <summary>
        /// Each overload copies a license value into a setting only when the setting counts as
        /// unset, so explicit settings win over the file. A string counts as unset when null or
        /// empty, a list when null.
        /// </summary>
        protected void loadSetting(ref string settingValue, string licenseValue)
        {
            if (string.IsNullOrEmpty(settingValue))
                settingValue = licenseValue;
        }

        /// <summary>
        /// A bool setting can only be raised to true. A true license value sets it, while false or
        /// null leaves it unchanged.
        /// </summary>
        protected void loadSetting(ref bool settingValue, bool? licenseValue)
        {
            if (licenseValue != null && licenseValue.Value)
                settingValue = licenseValue.Value;
        }

        /// <summary>
        /// An int counts as unset only when negative, and only a positive license value is taken.
        /// For example, port -1 with license 8080 becomes 8080, while port 0 stays 0.
        /// </summary>
        protected void loadSetting(ref int settingValue, int? licenseValue)
        {
            if (settingValue < 0 && licenseValue != null && licenseValue.Value > 0)
                settingValue = licenseValue.Value;
        }

        protected void loadSetting(ref List<string> settingValue, List<string> licenseValue)
        {
            if (settingValue == null)
                settingValue = licenseValue;
        }

        /// <summary>
        /// Returns Ok when the file loaded, LicenseFileDoesntExist when it was missing, and
        /// LicenseFileCorrupted when it was corrupt. Any other exception propagates to the caller.
        /// </summary>
        protected LicenseStatus loadOrCreateLicense()
        {
            LicenseStatus status = LicenseStatus.LicenseStatus_NotChecked;

            try
            {
                ILicense licenseSource = LicenseHelper.LicenseSourceFactory(LicenseSource.File, _settings);
                /*** - Load license - ***/
                _currentLicense = licenseSource.Load();

                
                // Missing settings are first filled from the file. Further down, the merged
                // settings are copied back into the license.
                loadSetting(ref _settings.SerialKey, _currentLicense.SerialKey());

                loadSetting(ref _settings.ProjectKey, _currentLicense.ClientProjectInfo.Key());
                loadSetting(ref _settings.LicenseServer, _currentLicense.LicenseServers());

                loadSetting(ref _settings.Proxy.Hostname, _currentLicense.ProxyInfo.Hostname);
                loadSetting(ref _settings.Proxy.Username, _currentLicense.ProxyInfo.Username);
                loadSetting(ref _settings.Proxy.Password, _currentLicense.ProxyInfo.Password);
                loadSetting(ref _settings.Proxy.Port, _currentLicense.ProxyInfo.Port);

                loadSetting(ref _settings.Username, _currentLicense.CustomerInfo.Username());
                loadSetting(ref _settings.Company, _currentLicense.CustomerInfo.Company());
                loadSetting(ref _settings.EMail, _currentLicense.CustomerInfo.EMail());

                loadSetting(ref _settings.Failover1, _currentLicense.Failover1());

                status = LicenseStatus.LicenseStatus_Ok;
            }
            catch (LicenseFileCorruptedException) { status = LicenseStatus.LicenseStatus_LicenseFileCorrupted; }
            catch (LicenseFileNotFoundException) { status = LicenseStatus.LicenseStatus_LicenseFileDoesntExist; }

            // A corrupt file skips this block, leaving _currentLicense as it was: null on a first
            // Run, otherwise the previous license.
            if (status == LicenseStatus.LicenseStatus_Ok || status == LicenseStatus.LicenseStatus_LicenseFileDoesntExist)
            {
                if (status == LicenseStatus.LicenseStatus_LicenseFileDoesntExist)
                {
                    // With no file, a new license is built from the user-defined settings and
                    // stamped with the library version and the current hardware ids.
                    _currentLicense = new LicenseData(_settings.UserDefinded);
                    _currentLicense.SetLicenseDLLVersion();
                    _currentLicense.HardwareInfo.SetHardwareIds();
                }

                // For both loaded and new licenses, the merged settings are written into the
                // license and the OS information is set again.
                _currentLicense.SetLicenseServers(_settings.LicenseServer);
                _currentLicense.SetSerialKey(_settings.SerialKey);
                _currentLicense.ClientProjectInfo.SetName(_settings.ProjectName);
                _currentLicense.ClientProjectInfo.SetKey(_settings.ProjectKey);
                _currentLicense.SoftwareInfo.SetOSInformation();

                _currentLicense.SoftwareInfo.SetIsTermineralServer(_settings.IsTerminalserver);
                _currentLicense.SoftwareInfo.SetProgramVersion(_settings.ProgramVersion);

                _currentLicense.ProxyInfo.SetHostname(_settings.Proxy.Hostname);
                _currentLicense.ProxyInfo.SetUsername(_settings.Proxy.Username);
                _currentLicense.ProxyInfo.SetPassword(_settings.Proxy.Password);
                _currentLicense.ProxyInfo.SetPort(_settings.Proxy.Port);

                _currentLicense.CustomerInfo.SetEMail(_settings.EMail);
                _currentLicense.CustomerInfo.SetCompany(_settings.Company);
                _currentLicense.CustomerInfo.SetUsername(_settings.Username);
            }
            return status;
        }

        /// <summary>
        /// NeedOnlineCheck and NeedActivationItems count as good, so Run continues to the next
        /// step; every other status stops evaluation.
        /// </summary>
        protected bool licenseStatusIsGood(LicenseStatus status)
        {
            switch (status)
            {
                case LicenseStatus.LicenseStatus_Ok:
                case LicenseStatus.LicenseStatus_NeedOnlineCheck:
                case LicenseStatus.LicenseStatus_NeedActivationItems:
                    return true;
                default:
                    return false;
            }
        }
        /*** - Control outside MiteRio - ***/
        public virtual LicenseStatus Run(bool forceInternetCheck, out LicenseData license, List<string> parameterList)
        {
            // The whole command, including reading and writing the file, runs under the shared
            // static lock.
            lock (_lock)
            {
                // Blank entries are dropped. If no parameters remain, a forced check is cancelled
                // for every command except GetModules. For example, Check with an empty list
                // contacts the service only when the license itself needs an online check.
                parameterList = parameterList.Where(x => !string.IsNullOrEmpty(x)).ToList();
                if (parameterList.Count == 0 && _cmd != LicenseCommands.GetModules)
                    forceInternetCheck = false;

                LicenseStatus status = LicenseStatus.LicenseStatus_NotChecked;
                LicenseStatus responseStatus = LicenseStatus.LicenseStatus_NotChecked;
                Dictionary<string, string> webResponse = null;
                status = loadOrCreateLicense();
                // license is assigned before evaluation, so the caller receives the same object
                // that later steps change, or null after a corrupt file on a first Run.
                license = _currentLicense;

                // A missing file returns LicenseFileDoesntExist, which is not a good status. That
                // Run therefore skips evaluation and returns it, although the newly built license
                // is still written.
                if (licenseStatusIsGood(status))
                {
                    status = licenseEvaluationStart();
                    if (licenseStatusIsGood(status))
                    {
                        // The service is called when forced or when the license reports a due
                        // online check. The check time, command and parameters are recorded on the
                        // license before runInternetCheck builds the request from the license's
                        // dictionary.
                        if (forceInternetCheck || status == LicenseStatus.LicenseStatus_NeedOnlineCheck)
                        {
                            _currentLicense.SetLastOnlineCheck();
                            _currentLicense.SetLicenseCmd(_cmd);
                            _currentLicense.SetActivationCmd(_cmd, parameterList);

                            responseStatus = runInternetCheck(out webResponse);

                            status = responseEvaluation(responseStatus, webResponse, parameterList);
                        }
                        // Without a forced check, licenseEvaluationFinish decides the status and
                        // overwrites anything responseEvaluation returned. With a forced check,
                        // the response evaluation stands.
                        if (!forceInternetCheck)
                            status = licenseEvaluationFinish();
                    }
                }

                /*** - write current License - ***/
                _currentLicense?.Write(LicenseSource.File, _settings);
                // The license has been written back to the file whatever the status, as long as a
                // license object exists.
                return status;
            }
        }


        /// <summary>
        /// The status starts as ErrorConnection, so any exception while building or sending the
        /// request returns that status with an empty response. The finally block clears the
        /// activation command from the license on every path.
        /// </summary>
        private LicenseStatus runInternetCheck(out Dictionary<string, string> response)
        {
            response = new Dictionary<string, string>();
            LicenseStatus status = LicenseStatus.LicenseStatus_ErrorConnection;
            try
            {
                var request = new License.WebServiceStubs.executeRequest();
                request.licenseVersion = AssemblyHelper.AssemblyVersion();
                request.projectKey = _settings.ProjectKey;
                request.serialKey = _settings.SerialKey;
                request.status = 1;
                request.b64LiceseData = "CpwDChhHOTgzWC1WSEtNNi02OFFZNy1WV0hXR1ISxAEKDgoGYWN0aXZlEgR0cnVlCg0KBGRlbW8SBWZhbHNlCg8KCWdyYWNlRGF5cxICMTIKEQoHcHJvamVjdBIGV3BTb2Z0ChUKDXByb2plY3RBY3RpdmUSBHRydWUKFQoMc3RvcENoZWNraW5nEgVmYWxzZQoYCgp1ZF9jb21wYW55Egpjb21wYW55IEFHChoKCHVkX2VtYWlsEg50ZXN0QGVtYWlsLmNvbQobCgt1ZF91c2VyTmFtZRIMVGVzdFVzZXJOYW1lIAAogNPzv8knMK+xq5jEJzivwabszSdCYQoUODA2djg5MnFhOXMzcWtmMGw0dmgSAWsaFHBldWZwNTN3c29nYWZ3Z2oxOGtjIhR4aG4xajBuYnRzb2kzYndmZTRhMSoUaWprdGl2bDNtMnE2cjEwamhobnYyADoAQgBKOEM6XFVzZXJzXGFsZ2hlXEFwcERhdGFcUm9hbWluZ1xMaWNQcm90ZWN0b3Jcd3Atc29mdDcubGljUgMwMDBYHhIAGJcEIAAojfvixsQnMkxodHRwOi8vbGljZW5zZW1hbmFnZXIuc3lubm90ZWNoLmRlL0V4ZWN1dGVMaWNlbnNlQWN0aW9uL0V4ZWN1dGVMaWNlbnNlQWN0aW9u";

                // All license values travel as name/value pairs built from the license's
                // dictionary.
                request.keyValuePairs = NameValueHelper.Dictionary2NameValuePair(_currentLicense.ToDictionary());
                License.WebServiceStubs.nameValuePair[] responseResult = null;

                // The API object's integer result is cast to LicenseStatus. A command with no API
                // class gets null from the factory, and the resulting exception ends in
                // ErrorConnection.
                status = (LicenseStatus)LicenseHelper.ApiFactory(_cmd, request, _settings).Execute(out responseResult);
                // A null result array becomes an empty dictionary.
                response = NameValueHelper.NameValuePair2Dictionary(responseResult);
                return status;
            }
            catch (Exception)
            {
                return status;
            }
            finally
            {
                _currentLicense.CleanActivationCmd();
            }
        }

        /*** - State evaluation preparation for execution of web request for License check - ***/
        private LicenseStatus licenseEvaluationStart()
        {
            // Checks run in a fixed order and the first failure wins: missing serial, malformed
            // serial, clock at or before the last check, changed hardware, then a due online
            // check.
            if (string.IsNullOrEmpty(_currentLicense.SerialKey()))
                return LicenseStatus.LicenseStatus_NeedSerial;

            if (!SerialKeyHelper.CheckSerialKey(_currentLicense.SerialKey()))
                return LicenseStatus.LicenseStatus_InvalidSerial;

            // A missing last-check date becomes DateTime.MinValue, which the current time always
            // passes. A clock at or before a stored check date fails.
            if (DateTime.UtcNow <= _currentLicense.LastCheck().GetValueOrDefault())
                return LicenseStatus.LicenseStatus_DateInvalid;

            bool hasHardwareChanged = true;
            // NONE fails only when all six components changed at once. NotCPUAndMotherboard fails
            // only when both the CPU and the motherboard changed. Each other Not case fails on its
            // single component. All and any unlisted value never fail.
            switch (_settings.Security.HardwareChangeAllowed)
            {
                case ZalveTo.VelvoBex.NONE:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasBiosChanged && _currentLicense.HardwareInfo.HasCPUChanged && _currentLicense.HardwareInfo.HasDiskChanged && _currentLicense.HardwareInfo.HasMotherboardChanged && _currentLicense.HardwareInfo.HasMACChanged && _currentLicense.HardwareInfo.HasGraphicChanged;
                    break;
                case ZalveTo.VelvoBex.NotCPUAndMotherboard:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasCPUChanged && _currentLicense.HardwareInfo.HasMotherboardChanged;
                    break;
                case ZalveTo.VelvoBex.NotBIOS:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasBiosChanged;
                    break;
                case ZalveTo.VelvoBex.NotDisk:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasDiskChanged;
                    break;
                case ZalveTo.VelvoBex.NotMAC:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasMACChanged;
                    break;
                case ZalveTo.VelvoBex.NotGraphic:
                    hasHardwareChanged = _currentLicense.HardwareInfo.HasGraphicChanged;
                    break;
                case ZalveTo.VelvoBex.All:
                default:
                    hasHardwareChanged = false;
                    break;
            }

            if (hasHardwareChanged)
                return LicenseStatus.LicenseStatus_InvalidHardware;

            if (_currentLicense.NeedOnlineCheck())
                return LicenseStatus.LicenseStatus_NeedOnlineCheck;

            return LicenseStatus.LicenseStatus_Ok;
        }

        /*** - checks after execution of web request for License check - ***/
        private LicenseStatus licenseEvaluationFinish()
        {
            // Project and expiry checks apply only to Activate and Check. The client project name
            // must match. The key must match unless the license's project key is empty.
            if (_cmd == LicenseCommands.Activate || _cmd == LicenseCommands.Check)
            {
                if (_currentLicense.ClientProjectInfo.Name() != _currentLicense.ProjectInfo.Name())
                    return LicenseStatus.LicenseStatus_InvalidProject;

                if (_currentLicense.ClientProjectInfo.Key() != _currentLicense.ProjectInfo.Key() && !string.IsNullOrEmpty(_currentLicense.ProjectInfo.Key()))
                    return LicenseStatus.LicenseStatus_InvalidProject;

                // A null Active flag is accepted; only an explicit false rejects the project.
                if (_currentLicense.ProjectInfo.Active() != null)
                    if (!_currentLicense.ProjectInfo.Active().Value)
                        return LicenseStatus.LicenseStatus_InvalidProject;

                if (_currentLicense.IsExpired)
                    return LicenseStatus.LicenseStatus_Expired;
            }
            if (_cmd == LicenseCommands.Activate || _cmd == LicenseCommands.Deactivate || _cmd == LicenseCommands.Check)
            {
                // Fails when the license is not active (null counts as inactive), has no
                // activation items, or has none marked active. For example, two items that are
                // both inactive give NeedActivationItems.
                if (!_currentLicense.Active().GetValueOrDefault() || _currentLicense.Activations.Count == 0 || _currentLicense.Activations.Where(x => x.Active.GetValueOrDefault()).ToList().Count == 0)
                    return LicenseStatus.LicenseStatus_NeedActivationItems;
            }
            return LicenseStatus.LicenseStatus_Ok;
        }


        /// <summary>
        /// Only an Ok call with a non-empty response changes the license; otherwise the incoming
        /// status passes through. Except for GetModules, the final status is stored as the last
        /// activation error.
        /// </summary>
        private LicenseStatus responseEvaluation(LicenseStatus status, Dictionary<string, string> response, List<string> parameterList)
        {
            if (status == LicenseStatus.LicenseStatus_Ok && response != null && response.Count > 0)
            {
                // These response keys are copied for every command before the command-specific
                // keys below.
                _currentLicense.CopyDefinedValues(response, "nextOnlineCheck");
                _currentLicense.CopyDefinedValues(response, "serialKey");
                _currentLicense.CopyDefinedValues(response, "active");
                _currentLicense.CopyDefinedValues(response, "graceDays");
                _currentLicense.CopyDefinedValues(response, "demo");
                _currentLicense.CopyDefinedValues(response, "lv");
                _currentLicense.CopyDefinedValues(response, "lastOnlineCheck");
                _currentLicense.CopyDefinedValues(response, "stopChecking");
                _currentLicense.CopyDefinedValues(response, "failover1");
                _currentLicense.CopyDefinedValues(response, "_pingServer");
                _currentLicense.CopyDefinedValues(response, "customerNo");
                _currentLicense.CopyDefinedValues(response, "customerFirstname");
                _currentLicense.CopyDefinedValues(response, "customerLastname");
                _currentLicense.CopyDefinedValues(response, "projectActive");
                _currentLicense.CopyDefinedValues(response, "projectKey");
                _currentLicense.CopyDefinedValues(response, "project");

                switch (_cmd)
                {
                    case LicenseCommands.Activate:
                    case LicenseCommands.Check:
                        // validTo is removed before copying, as are the four module keys for
                        // GetModules. The other keys are copied without any prior removal.
                        _currentLicense.RemoveInfos("validTo");
                        _currentLicense.CopyDefinedValues(response, "itemActive");
                        _currentLicense.CopyDefinedValues(response, "module");
                        _currentLicense.CopyDefinedValues(response, "serial");
                        _currentLicense.CopyDefinedValues(response, "validTo");

                        break;
                    case LicenseCommands.GetModules:
                        _currentLicense.RemoveInfos("moduleExpires");
                        _currentLicense.RemoveInfos("moduleActive");
                        _currentLicense.RemoveInfos("moduleIsInternal");
                        _currentLicense.RemoveInfos("moduleName");

                        _currentLicense.CopyDefinedValues(response, "moduleExpires");
                        _currentLicense.CopyDefinedValues(response, "moduleActive");
                        _currentLicense.CopyDefinedValues(response, "moduleIsInternal");
                        _currentLicense.CopyDefinedValues(response, "moduleName");
                        break;
                }
                // Refresh runs after all copies and before licenseEvaluationFinish checks the
                // updated license.
                _currentLicense.Refresh();
                status = licenseEvaluationFinish();
                if (status == LicenseStatus.LicenseStatus_Ok)
                {
                    // Each parameter is matched against the activation items: by name for
                    // Activate, by serial for Check and Deactivate. Unmatched parameters are
                    // ignored, and Refresh runs after each one.
                    foreach (string param in parameterList)
                    {
                        switch (_cmd)
                        {
                            case LicenseCommands.Activate:
                                var activationItemToActivate = _currentLicense.Activations.FirstOrDefault(x => x.Name == param);
                                if (activationItemToActivate != null)
                                {
                                    activationItemToActivate.Active = true;
                                    // Activating the item named Main marks the whole license as
                                    // activated.
                                    if (activationItemToActivate.Name == "Main")
                                        _currentLicense.SetInfo("_isActivated", bool.TrueString);
                                }
                                break;
                            case LicenseCommands.Check:
                                // The check time is set once per parameter. An item whose
                                // same-named module has expired is cleared and forces
                                // NeedActivationItems, and later parameters do not reset the
                                // status to Ok.
                                _currentLicense.SetLastCheck();
                                var activationItemToCheck = _currentLicense.Activations.FirstOrDefault(x => x.Serial == param);
                                if (activationItemToCheck != null && _currentLicense.Modules.FirstOrDefault(x => x.Name == activationItemToCheck.Name && x.IsExpired) != null)
                                {
                                    activationItemToCheck.Active = false;
                                    activationItemToCheck.Serial = string.Empty;
                                    status = LicenseStatus.LicenseStatus_NeedActivationItems;
                                }
                                break;
                            case LicenseCommands.Deactivate:
                                var activationItemToDeactivate = _currentLicense.Activations.FirstOrDefault(x => x.Serial == param);
                                if (activationItemToDeactivate != null)
                                {
                                    activationItemToDeactivate.Serial = string.Empty;
                                    activationItemToDeactivate.Active = false;
                                    // Deactivating the item named Main clears the license's
                                    // activated flag.
                                    if (activationItemToDeactivate.Name == "Main")
                                        _currentLicense.SetInfo("_isActivated", bool.FalseString);
                                }
                                break;
                        }
                        _currentLicense.Refresh();
                    }
                }
                else
                {
                    // Any failing finishing check marks the license as not activated.
                    _currentLicense.SetInfo("_isActivated", bool.FalseString);
                }
            }
            // GetModules leaves the stored last activation error unchanged.
            if (_cmd != LicenseCommands.GetModules)
                _currentLicense.SetActivationLastError(status);
            return status;
        }
        /// <summary>
        /// Static, so every instance shares this one lock and Run calls never overlap.
        /// </summary>
        private static object _lock = new Object();
    }
}
