/*
 * Static entry points built on the inherited license check. They open the manager and debug
 * dialogs, and run status and module updates on BackgroundWorker threads that report back through
 * OnOperationFinishedDelegate. They also take and return activation items, turn the raw module
 * info list into ModuleInfo objects, and ask a SOAP service which modules a serial key grants.
 * GetModuleInfos and SetDefaultModules share the "ls_defaultModules" key and the "<,>" separator,
 * so a change to one must be matched in the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CyvaTec.ClientSettings;
using CyvaTec.Entities;
using CyvaTec.InteropDLL;
using MiteRio.License.Constant;
using MiteRio.License.WebServiceStubs;

namespace CyvaTec
{
    public class LicenseManager : LicenseCheck
    {

        #region Public delegates

        /// <summary>
        /// The async methods pass their own name as operation, along with GetLastStatus() and
        /// IsActivated as read once the work has finished.
        /// </summary>
        public delegate void OnOperationFinishedDelegate(string operation, LicenseStatus status, bool isActive);

        #endregion

        #region Public methods

        public static void ShowDialog()
        {
            ShowDialog(null);
        }

        /// <summary>
        /// The view model gets both the window and the settings; ShowDialog blocks the caller until
        /// the window closes.
        /// </summary>
        public static void ShowDialog(Settings settings)
        {
            var win = new LicenseManagerWindow(settings);
            var vm = new LicenseManagerViewModel(win, settings);
            win.DataContext = vm;
            win.ShowDialog();
        }

        public static void ShowDebugWindow()
        {
            var win = new LicenseDebugWindow();
            win.ShowDialog();
        }

        /// <summary>
        /// Runs on the calling thread, which under AsyncUpdateLicenseStatus is the worker thread,
        /// so the deactivation message box is raised from there too.
        /// </summary>
        public static void UpdateLicenseStatus(bool forceInternetUpdate)
        {
            Check(forceInternetUpdate, false, false);
            if (IsLicenseKeyDeactivated)
                ShowDeactivatedLicenseMessage();
        }

        /// <summary>
        /// Does nothing for a null or empty list. Otherwise a worker thread returns every
        /// activation item whose module is named, with ids deduplicated. Example: items (module X,
        /// id 1), (X, 1) and (Y, 2) with list [X] return only [1].
        /// </summary>
        private static void DeactivateLicense(List<string> deactivatedModuleNames)
        {
            if (deactivatedModuleNames != null && deactivatedModuleNames.Count > 0)
            {
                var bw = new BackgroundWorker();
                bw.DoWork += delegate
                {
                    var allAis = GetActivationItems();

                    var releaseAIs = allAis.Where(ai => deactivatedModuleNames.Contains(ai.Module));
                    var aiIds = releaseAIs.Select(ai => ai.ActivationItemId).Distinct();
                    ReturnActivationItems(aiIds.ToList());
                };
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// RunWorkerCompleted fires after DoWork ends, even if it threw. The handler does not read
        /// e.Error, so onFinished then sees whatever status the check left behind.
        /// </summary>
        public static void AsyncUpdateLicenseStatus(bool forceInternetUpdate, OnOperationFinishedDelegate onFinished)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (s, e) => UpdateLicenseStatus(forceInternetUpdate);
            if (onFinished != null)
                bw.RunWorkerCompleted += (s, e) => onFinished("AsyncUpdateLicenseStatus", GetLastStatus(), IsActivated);
            bw.RunWorkerAsync();
        }

        public static void AsyncUpdateLicenseModules(OnOperationFinishedDelegate onFinished)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (s, e) => UpdateLicenseModules();
            if (onFinished != null)
                bw.RunWorkerCompleted +=
                    (s, e) => onFinished("AsyncUpdateLicenseModules", GetLastStatus(), IsActivated);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Uses the same flags that ProxyViewModel passes after changing the proxy.
        /// </summary>
        public static void ReLoadLicenseFile()
        {
            Check(false, true, true);
        }

        /// <summary>
        /// Takes items only for modules the user activated, then can list any that still lack one.
        /// </summary>
        public static void SilentTakeActivationItems(bool showMessageIfModulesMissing)
        {
            List<string> moduleNames = GetModuleInfos().Where(m => m.IsActivatedByUser).Select(m => m.Name).ToList();
            TakeActivationItems(moduleNames);

            if (showMessageIfModulesMissing) ShowMissingModulesMessage(moduleNames);
        }

        public static void ShowDeactivatedLicenseMessage()
        {
            MessageBox.Show(Properties.Resources.LicenseManager_ShowDeactivatedLicenseMessage_The_license_key_has_been_deactivated, Properties.Resources.LicenseManager_ShowDeactivatedLicenseMessage_Title_License, MessageBoxButton.OK,
                            MessageBoxImage.Error);
        }

        /// <summary>
        /// Lists the requested names that have no current activation item. Example: requested [A,
        /// B] with items only for A shows "B" and returns true. An empty request returns false with
        /// no message.
        /// </summary>
        public static bool ShowMissingModulesMessage(List<string> moduleNames)
        {
            List<string> currentModules = GetActivationItems().Select(ai => ai.Module).ToList();

            string[] missingModules = moduleNames.Except(currentModules).ToArray();
            if (missingModules.Length > 0)
            {
                string message = string.Format(Properties.Resources.LicenseManager_ShowMissingModulesMessage_No_free_activation_item_exists_for_the_following_modules___0_,
                                               string.Join(", ", missingModules));
                MessageBox.Show(message, Properties.Resources.LicenseManager_ShowMissingModulesMessage_No_free_activation_items,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return missingModules.Length > 0;
        }

        /// <summary>
        /// A null list does nothing; the ids go on in list order, with duplicates kept.
        /// </summary>
        public static void SilentReturnActivationItem(List<ActivationItem> activationItems)
        {
            if (activationItems != null)
            {
                List<string> activationItemIds = activationItems.Select(ai => ai.ActivationItemId).ToList();
                ReturnActivationItems(activationItemIds);
            }
        }

        public static void SilentReturnAllActivationItems()
        {
            ReturnAllActivationItems();
        }

        /// <summary>
        /// The default list is only filled when the ls_defaultModules entry has a non-null value;
        /// otherwise no module is marked default.
        /// </summary>
        public static List<ModuleInfo> GetModuleInfos()
        {
            List<string> defaultModules = new List<string>();
            var defaultInfo = GetInfoList().FirstOrDefault(i => i.Key == "ls_defaultModules");
            if (defaultInfo.Value != null)
                defaultModules = defaultInfo.Value.Split(new[] {"<,>"}, StringSplitOptions.None).ToList();

            var result = new List<ModuleInfo>();
            foreach (var module in GetModuleInfosList())
            {
                // The id is whatever follows the first seven characters, e.g. key "_module12"
                // gives "12". A key shorter than seven characters makes Substring throw.
                var id = module.Key.Substring("_module".Length);
                // The value is two flag characters followed by the name; a shorter one holds no module.
                if (module.Value == null || module.Value.Length < 2)
                    continue;

                // Only an uppercase 'T' sets a flag; any other character leaves it false. Example:
                // "TFName" is beta, not evaluation, and the name is built from "Name".
                bool isBetaModule = module.Value[0] == 'T';
                bool isEvaluationModule = module.Value[1] == 'T';

                string name = Marshalling.StringEncode(module.Value.Substring(2));
                // A module is default when its id exactly equals one of the split entries.
                bool isDefaultModule = defaultModules.Any(mid => mid == id);
                result.Add(new ModuleInfo(id, name, isBetaModule, isEvaluationModule, isDefaultModule));
            }
            return result;
        }

        /// <summary>
        /// Builds the binding in code: one-minute open, close and send timeouts, a ten-minute
        /// receive timeout, a 65536-byte reply limit and security mode None over plain http. A
        /// reply over the limit throws, and the catch in GetLicenseModules turns that into an empty
        /// or partial list.
        /// </summary>
        private static void loadGetLicenseModulesPortBinding(out System.ServiceModel.BasicHttpBinding binding, out System.ServiceModel.EndpointAddress endpoint)
        {
            binding = new System.ServiceModel.BasicHttpBinding();
            binding.Name = "GetLicenseModulesPortBinding";
            binding.CloseTimeout = System.TimeSpan.Parse("00:01:00");
            binding.OpenTimeout = System.TimeSpan.Parse("00:01:00");
            binding.ReceiveTimeout = System.TimeSpan.Parse("00:10:00");
            binding.SendTimeout = System.TimeSpan.Parse("00:01:00");
            binding.AllowCookies = false;
            binding.BypassProxyOnLocal = false;
            binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
            binding.MaxBufferSize = 65536;
            binding.MaxBufferPoolSize = 524288;
            binding.MaxReceivedMessageSize = 65536;
            binding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.TransferMode = System.ServiceModel.TransferMode.Buffered;
            binding.UseDefaultWebProxy = true;
            binding.ReaderQuotas.MaxDepth = 32;
            binding.ReaderQuotas.MaxStringContentLength = 8192;
            binding.ReaderQuotas.MaxArrayLength = 16384;
            binding.ReaderQuotas.MaxBytesPerRead = 4096;
            binding.ReaderQuotas.MaxNameTableCharCount = 16384;
            binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
            binding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
            binding.Security.Transport.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = "";
            binding.Security.Message.ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.UserName;
            binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
            endpoint = new System.ServiceModel.EndpointAddress("http://licensemanager.example:80/GetLicenseModules/GetLicenseModules");
        }

        /// <summary>
        /// Sends the serial key with a single pair cmd=getModules. Replies are read as ordered
        /// triples: moduleActive starts a new module, moduleName sets its name, and
        /// moduleIsInternal completes it and adds it. Example: moduleActive=true, moduleName=X,
        /// moduleIsInternal=false yields one active, non-internal module X. Names are matched by
        /// prefix, ignoring case.
        /// </summary>
        public static List<LicenseModule> GetLicenseModules(string serialKey)
        {
            List<LicenseModule> modules = new List<LicenseModule>();

            try
            {
                System.ServiceModel.BasicHttpBinding bindingGetLicenseModules = null;
                System.ServiceModel.EndpointAddress endpointGetLicenseModules = null;
                loadGetLicenseModulesPortBinding(out bindingGetLicenseModules, out endpointGetLicenseModules);
                GetLicenseModulesClient client = new GetLicenseModulesClient(bindingGetLicenseModules, endpointGetLicenseModules);
                executeRequest request = new executeRequest();
                request.serialKey = serialKey;
                var param = new nameValuePair();
                param.name = "cmd";
                param.value = "getModules";
                request.keyValuePairs = new nameValuePair[] { param };
                executeResponse data = client.getLicenseModules(request);

                // Only status code 1 is parsed; any other code returns the empty list.
                if (data.statusCode == 1)
                {
                    var pairs = data.keyValuePairs;
                    LicenseModule module = null;
                    foreach (var pair in pairs)
                    {
                        string propName = pair.name;
                        string propValue = Marshalling.StringEncode(pair.value);
                        if (propName.StartsWith("moduleActive", StringComparison.CurrentCultureIgnoreCase))
                        {
                            module = new LicenseModule();
                            module.Active = bool.Parse(propValue);
                        }
                        else if (propName.StartsWith("moduleName", StringComparison.CurrentCultureIgnoreCase))
                            module.Name = propValue;
                        else if (propName.StartsWith("moduleIsInternal", StringComparison.CurrentCultureIgnoreCase))
                        {
                            module.Internal = bool.Parse(propValue);
                            modules.Add(module);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return modules;
        }

        /// <summary>
        /// Matches by display name; names with no module are dropped, and a null list changes
        /// nothing.
        /// </summary>
        public static void SetDefaultModules(List<string> moduleNames)
        {
            if (moduleNames != null)
            {
                var modules = GetModuleInfos().Where(m => moduleNames.Contains(m.Name)).ToList();
                SetDefaultModules(modules);
            }
        }

        /// <summary>
        /// Stores ids joined by "&lt;,&gt;", the separator GetModuleInfos splits on; ids 3 and 7
        /// become "3&lt;,&gt;7".
        /// </summary>
        public static void SetDefaultModules(List<ModuleInfo> modules)
        {
            if (modules != null)
            {
                Dictionary<string, string> info = new Dictionary<string, string>();
                string[] ids = modules.Select(m => m.ModuleId).ToArray();
                info["ls_defaultModules"] = String.Join("<,>", ids);
                SetDefaultConfig(info);
            }
        }

        #endregion

    }
}
