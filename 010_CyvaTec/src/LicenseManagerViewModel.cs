/*
 * Backs the WPF license window by copying license holder data and module activation state from
 * LicenseCheck and LicenseManager into bindable properties, and writing edits back before any
 * activation call. The constructor refreshes the module catalogue, then UpdateLicenseData pulls
 * the stored values, chooses which of activate, deactivate and refresh is enabled, and rebuilds
 * the module list through LoadModules. Activate, deactivate and refresh run their license call on
 * a BackgroundWorker with IsBusy raised. On completion they reload everything through
 * UpdateLicenseData and turn LicenseCheck.GetLastStatus into a message box through
 * GetErrorMessage. Field settings from Settings decide which inputs are mandatory or read-only,
 * IDataErrorInfo reports validation per property, and closing the window saves the form data and
 * the requested module names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using JetBrains.Annotations;
using CyvaTec.ClientSettings;
using CyvaTec.Commands;
using CyvaTec.Entities;
using CyvaTec.InteropDLL;
using CyvaTec.Properties;
using CyvaTec.ViewModel;
using MiteRio.License.Constant;

namespace CyvaTec
{
    /// <summary>
    /// Each property setter returns early when the value is unchanged, so PropertyChanged fires
    /// only on real changes. Setters of the state flags also re-announce the read-only properties
    /// and requery the commands.
    /// </summary>
    public class LicenseManagerViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Member Variables

        /// <summary>
        /// License number that LoadModules last asked LicenseCheck to refresh modules for. It
        /// starts null, so while LicenseNumber is also null no refresh is requested.
        /// </summary>
        private string _lastLicenseNumber;
        /// <summary>
        /// Every module of the current license, internal ones included. It is readonly and is
        /// emptied and refilled in place by LoadModules, so views bound through PublicModules must
        /// be told to re-read it.
        /// </summary>
        private readonly ObservableCollection<ModuleListBoxItem> _modules = new ObservableCollection<ModuleListBoxItem>();
        private DelegateCommand _activateLicenseCommand;
        private DelegateCommand _deactivateLicenseCommand;
        private DelegateCommand _refreshInactiveLicenseCommand;
        private DelegateCommand _closeCommand;
        private DelegateCommand _showProxySettingsCommand;

        private string _licenseStateText;
        private readonly LicenseManagerWindow _window;
        private readonly Settings _windowSettings;
        private string _companyName;
        private string _userName;
        private string _familyName;
        private string _forename;
        private string _userDefined1;
        private string _userDefined2;
        private string _licenseNumber;
        /// <summary>
        /// Volatile because the background jobs run on other threads. It is set before each job
        /// starts and cleared in the job's completion handler.
        /// </summary>
        private volatile bool _isBusy;
        private string _eMail;
        private string _busyMessage;
        /// <summary>
        /// Starts true so activation is offered before any license data is read, although the
        /// constructor overwrites it through UpdateLicenseData.
        /// </summary>
        private bool _canActivate = true;
        private bool _canDeactivate;
        private bool _canRefreshExpired;
        /// <summary>
        /// Copy of LicenseCheck.HasActivationItem as of the last UpdateLicenseData call.
        /// </summary>
        private bool _isActivated;
        #endregion

        #region Public Properties

        /// <summary>
        /// A lazy filter evaluated afresh on every read, so LoadModules raises PropertyChanged for
        /// it after rebuilding _modules.
        /// </summary>
        public IEnumerable<ModuleListBoxItem> PublicModules
        {
            get { return _modules.Where(m => m.IsPublic); }
        }

        /// <summary>
        /// False whenever LoadModules left the list empty or only internal modules were loaded, for
        /// example with an empty license number or a deactivated key.
        /// </summary>
        public bool ShowModules
        {
            get { return PublicModules.Any(); }
        }

        //A list of module names which should be checked on startup or which has been checked by the user
        public List<string> RequestedActivationModuleNames
        {
            // Internal modules are always included, public ones only when activated. Example: A
            // (public, activated), B (public, not activated), C (internal) gives [A, C]. Each call
            // builds a new list, so ActivateLicense() can append to it safely.
            get
            {
                return _modules.Where(m => (m.IsActivated || !m.IsPublic)).Select(m => m.Name).ToList();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes to Closing before anything else so that saving on close is in place from the
        /// start. The module catalogue is then refreshed before UpdateLicenseData reads activation
        /// state.
        /// </summary>
        public LicenseManagerViewModel(LicenseManagerWindow window, Settings windowSettings)
        {
            _isBusy = false;
            BusyMessage = Resources.LicenseManagerViewModel_LicenseManagerViewModel_Please_wait____;
            _licenseStateText = Resources.LicenseManagerViewModel_LicenseManagerViewModel_Dash;

            _windowSettings = windowSettings;
            _window = window;
            _window.Closing += window_Closing;

            // With no cached module infos the update runs synchronously. Otherwise it runs
            // asynchronously and rebuilds the list again once it finishes.
            var moduleInfos = LicenseManager.GetModuleInfos();
            if (moduleInfos == null || moduleInfos.Count == 0)
            {
                LicenseCheck.UpdateLicenseModules();
            }
            else
            {
                LicenseManager.AsyncUpdateLicenseModules(
                    delegate { this.LoadModules(); });
            }

            // Fills every bound field and button flag and already builds the module list from
            // whatever module infos are present now.
            UpdateLicenseData();
            // Replaces the dash placeholder set above with an empty string.
            UpdateStateText();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Asks LicenseCheck for the license's modules only when the trimmed license number differs
        /// from the last one used, then rebuilds the list from LicenseManager.GetModuleInfos. A
        /// module counts as activated when any activation item names it. Example: activation items
        /// for "Main" and "Reports" mark the Reports row as checked and leave a "Charts" row
        /// unchecked.
        /// </summary>
        private void LoadModules()
        {
            if (_lastLicenseNumber != LicenseNumber)
            {
                LicenseCheck.UpdateLicenseModules(); //Gets the modules which are available with the current license id.
                _lastLicenseNumber = LicenseNumber;
            }

            // Clearing before the check means that an empty license number or a deactivated key
            // leaves no modules at all.
            _modules.Clear();

            if (!string.IsNullOrEmpty(LicenseNumber) && !LicenseCheck.IsLicenseKeyDeactivated)
            {
                var activationItems = LicenseCheck.GetActivationItems();

                var license_modules = LicenseManager.GetModuleInfos();
                foreach (var m in license_modules)
                {
                    var isActivated = activationItems.Any(ai => ai.Module == m.Name);
                    // The list item's public flag is the inverse of the module's internal flag,
                    // which is what PublicModules and RequestedActivationModuleNames filter on.
                    _modules.Add(new ModuleListBoxItem(m.ModuleId, isActivated, m.Name, !m.IsInternal));
                }
            }

            // Both properties are computed from _modules, so their change has to be announced by
            // hand.
            OnPropertyChanged(nameof(ShowModules));
            OnPropertyChanged(nameof(PublicModules));
        }

        /// <summary>
        /// Reloads the form from LicenseCheck and sets the buttons. If the license is not active
        /// but still holds a "Main" activation item, only refresh is allowed. Otherwise activate
        /// and deactivate are exclusive, following HasActivationItem. Example: HasActivationItem
        /// true with IsActivated true enables only deactivation.
        /// </summary>
        private void UpdateLicenseData()
        {
            LicenseNumber = LicenseCheck.LicenseKey;
            CompanyName = LicenseCheck.Company;
            UserName = LicenseCheck.UserName;
            EMail = LicenseCheck.Email;

            // GetInfo falls back to the configured default of the field. That default is null when
            // the settings have no entry for the field type.
            UserDefined1 = LicenseCheck.GetInfo("ud_userDefined1", GetFieldDefaultValue(FieldType.UserDefined1));
            UserDefined2 = LicenseCheck.GetInfo("ud_userDefined2", GetFieldDefaultValue(FieldType.UserDefined2));
            FamilyName = LicenseCheck.GetInfo("ud_familyName", GetFieldDefaultValue(FieldType.FamilyName));
            Forename = LicenseCheck.GetInfo("ud_forename", GetFieldDefaultValue(FieldType.Forename));

            // HasActivationItem and LicenseCheck.IsActivated are separate checks; the branch below
            // relies on them disagreeing.
            IsActivated = LicenseCheck.HasActivationItem;
            if (!LicenseCheck.IsActivated && LicenseCheck.GetActivationItems().Any(ai => ai.Module == "Main"))
            {
                CanActivate = false;
                CanDeactivate = false;
                CanRefreshInactive = true;
            }
            else
            {
                CanActivate = !IsActivated;
                CanDeactivate = IsActivated;
                CanRefreshInactive = false;
            }

            // Runs last so that the module check marks reflect the activation items just read.
            LoadModules();
        }

        /// <summary>
        /// Company, user name and email are always written. The four extra parameters are written
        /// only when the window settings contain a field of that type, so with no field settings
        /// only the first three reach LicenseCheck. Called before activation and refresh jobs and
        /// when the window closes.
        /// </summary>
        private void SetLicenseData()
        {
            // The null-conditional keeps a missing Settings object from throwing and makes the
            // whole parameter block below skip.
            var fieldSettings = _windowSettings?.Fields;
            LicenseCheck.Company = CompanyName;
            LicenseCheck.UserName = UserName;
            LicenseCheck.Email = EMail;
            if (fieldSettings != null)
            {
                if (fieldSettings.Any(f => f.FieldType == FieldType.UserDefined1))
                {
                    LicenseCheck.SetParam("ud_userDefined1", UserDefined1);
                }
                if (fieldSettings.Any(f => f.FieldType == FieldType.UserDefined2))
                {
                    LicenseCheck.SetParam("ud_userDefined2", UserDefined2);
                }
                if (fieldSettings.Any(f => f.FieldType == FieldType.FamilyName))
                {
                    LicenseCheck.SetParam("ud_familyName", FamilyName);
                }
                if (fieldSettings.Any(f => f.FieldType == FieldType.Forename))
                {
                    LicenseCheck.SetParam("ud_forename", Forename);
                }
            }
        }

        /// <summary>
        /// Only clears the text; nothing else in this class assigns LicenseStateText.
        /// </summary>
        private void UpdateStateText()
        {
            LicenseStateText = string.Empty;
        }

        #endregion

        #region Public Commands
        /// <summary>
        /// Plain auto property without change notification.
        /// </summary>
        public bool ShowCompany { get; set; }

        /// <summary>
        /// Each command is created on first read and cached, so bindings and
        /// RaiseCanExecuteCommandsChanged always refer to the same instance.
        /// </summary>
        public DelegateCommand ShowProxySettingsCommand
        {
            get
            {
                if (_showProxySettingsCommand == null)
                {
                    _showProxySettingsCommand = new DelegateCommand(ShowProxySettings);
                }
                return _showProxySettingsCommand;
            }
        }

        /// <summary>
        /// Opens the proxy dialog modally with the same Settings object this window uses. It is
        /// owned by the license window when one exists, so it stays on top of it.
        /// </summary>
        private void ShowProxySettings()
        {
            var view = new ProxyView(_windowSettings);
            view.DataContext = new ProxyViewModel(view);
            if (_window != null)
            {
                view.Owner = _window;
            }
            view.ShowDialog();
        }

        public DelegateCommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new DelegateCommand(CloseWindow);
                }
                return _closeCommand;
            }
        }

        /// <summary>
        /// Setting DialogResult requires a window opened with ShowDialog. Close then raises
        /// Closing, which saves the data.
        /// </summary>
        private void CloseWindow()
        {
            _window.DialogResult = true;
            _window.Close();
        }

        /// <summary>
        /// Runs on every close path, not only CloseCommand. Failures are logged rather than
        /// rethrown and the close is never cancelled, so the window still closes when saving fails.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                SetLicenseData();
                // Stores the current module choice as the default set, using the same rule as
                // RequestedActivationModuleNames.
                LicenseManager.SetDefaultModules(RequestedActivationModuleNames);
            }
            catch (Exception ex)
            {
                LicenseCheck.OnLogLicense("window_Closing", LogLicenseEventType.Error, ex);
            }
        }

        public DelegateCommand ActivateLicenseCommand
        {
            get
            {
                if (_activateLicenseCommand == null)
                {
                    // Disabled while busy or when activation is not offered.
                    // RaiseCanExecuteCommandsChanged forces WPF to re-evaluate this.
                    _activateLicenseCommand = new DelegateCommand(ActivateLicense, () => CanActivate && !IsBusy);
                }
                return _activateLicenseCommand;
            }
        }

        public DelegateCommand DeactivateLicenseCommand
        {
            get
            {
                if (_deactivateLicenseCommand == null)
                {
                    // Disabled while busy or when there is nothing to deactivate.
                    _deactivateLicenseCommand = new DelegateCommand(DeactivateLicense, () => CanDeactivate && !IsBusy);
                }
                return _deactivateLicenseCommand;
            }
        }

        public DelegateCommand RefreshInactiveLicenseCommand
        {
            get
            {
                if (_refreshInactiveLicenseCommand == null)
                {
                    // Depends only on CanRefreshInactive, not on IsBusy.
                    _refreshInactiveLicenseCommand = new DelegateCommand(RefreshInactiveLicense, () => CanRefreshInactive);
                }
                return _refreshInactiveLicenseCommand;
            }
        }

        private DelegateCommand<CyvaTec.ViewModel.ModuleListBoxItem> _checkModuleLicenseCommand;
        public DelegateCommand<CyvaTec.ViewModel.ModuleListBoxItem> CheckModuleLicenseCommand
        {
            get
            {
                if (_checkModuleLicenseCommand == null)
                {
                    // Created without a CanExecute predicate, so the command is always executable
                    // and CheckModuleLicense does the gating itself.
                    _checkModuleLicenseCommand = new DelegateCommand<ModuleListBoxItem>(CheckModuleLicense);
                }
                return _checkModuleLicenseCommand;
            }
        }

        /// <summary>
        /// Works only while deactivation is possible, which means the license holds activation
        /// items. The check mark is flipped first, and then only that module is activated or
        /// deactivated. The completion handler's UpdateLicenseData rebuilds the list, so the mark
        /// ends up matching the real activation items whether or not the call succeeded.
        /// </summary>
        private void CheckModuleLicense(ModuleListBoxItem modul)
        {
            if (CanDeactivate)
            {
                modul.IsActivated = !modul.IsActivated;
                if (modul.IsActivated)
                {
                    ActivateLicense(new List<string> { modul.Name });
                }
                else
                {
                    DeactivateLicense(new List<string> { modul.Name });
                }
            }
            else
            {
                // The module's flag stays unchanged in this branch.
                MessageBox.Show(Resources.LicenseManagerViewModel_Modules_can_only_be_activated_if_the_license_is_active, Resources.LicenseManagerViewModel_Cannot_activate_module, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Always emptied by UpdateStateText after the constructor's dash placeholder.
        /// </summary>
        public string LicenseStateText
        {
            get
            {
                return _licenseStateText;
            }
            set
            {
                if (value == _licenseStateText)
                {
                    return;
                }
                _licenseStateText = value;
                OnPropertyChanged(nameof(LicenseStateText));
            }
        }

        /// <summary>
        /// The pattern below repeats for each text field: compare, store, notify.
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                if (value == _companyName)
                {
                    return;
                }
                _companyName = value;
                OnPropertyChanged(nameof(CompanyName));
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                if (value == _userName)
                {
                    return;
                }
                _userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        public string FamilyName
        {
            get { return _familyName; }
            set
            {
                if (value == _familyName)
                {
                    return;
                }
                _familyName = value;
                OnPropertyChanged(nameof(FamilyName));
            }
        }

        public string Forename
        {
            get { return _forename; }
            set
            {
                if (value == _forename)
                {
                    return;
                }
                _forename = value;
                OnPropertyChanged(nameof(Forename));
            }
        }

        public string UserDefined1
        {
            get { return _userDefined1; }
            set
            {
                if (value == _userDefined1)
                {
                    return;
                }
                _userDefined1 = value;
                OnPropertyChanged(nameof(UserDefined1));
            }
        }

        public string UserDefined2
        {
            get { return _userDefined2; }
            set
            {
                if (value == _userDefined2)
                {
                    return;
                }
                _userDefined2 = value;
                OnPropertyChanged(nameof(UserDefined2));
            }
        }

        /// <summary>
        /// The getter trims while the setter compares the raw value. Example: a stored value of "
        /// AB12 " reads back as "AB12", and null stays null. Every caller in this class reads
        /// through the getter, so surrounding spaces never reach LicenseCheck, and a
        /// whitespace-only entry reads as empty.
        /// </summary>
        public string LicenseNumber
        {
            get
            {
                if (_licenseNumber != null)
                {
                    return _licenseNumber.Trim();
                }
                return _licenseNumber;
            }
            set
            {
                if (value == _licenseNumber)
                {
                    return;
                }
                _licenseNumber = value;
                OnPropertyChanged(nameof(LicenseNumber));
            }
        }

        public string EMail
        {
            get { return _eMail; }
            set
            {
                if (value == _eMail)
                {
                    return;
                }
                _eMail = value;
                OnPropertyChanged(nameof(EMail));
            }
        }

        /// <summary>
        /// Commands that test IsBusy read it through this getter when WPF re-evaluates CanExecute.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (value.Equals(_isBusy))
                {
                    return;
                }
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Read live from LicenseCheck with no backing field, so its change is announced through
        /// OnReadOnlyChanged from the flag setters.
        /// </summary>
        public bool IsReadOnly
        {
            get { return LicenseCheck.HasActivationItem; }
        }

        /// <summary>
        /// Notifying the read-only properties here keeps field locking in step with activation
        /// after each UpdateLicenseData.
        /// </summary>
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                if (value.Equals(_isActivated))
                {
                    return;
                }
                _isActivated = value;
                OnPropertyChanged(nameof(IsActivated));
                OnReadOnlyChanged();
            }
        }

        /// <summary>
        /// Besides the read-only properties, the command states are requeried because the Activate
        /// command's predicate reads this flag.
        /// </summary>
        public bool CanActivate
        {
            get { return _canActivate; }
            set
            {
                if (value.Equals(_canActivate))
                {
                    return;
                }
                _canActivate = value;
                OnPropertyChanged(nameof(CanActivate));
                OnReadOnlyChanged();
                RaiseCanExecuteCommandsChanged();
            }
        }

        public bool CanDeactivate
        {
            get { return _canDeactivate; }
            set
            {
                if (value.Equals(_canDeactivate))
                {
                    return;
                }
                _canDeactivate = value;
                OnPropertyChanged(nameof(CanDeactivate));
                OnReadOnlyChanged();
                RaiseCanExecuteCommandsChanged();
            }
        }

        /// <summary>
        /// Backed by _canRefreshExpired. It is set only in UpdateLicenseData, true only for the
        /// "Main" item without an active license case.
        /// </summary>
        public bool CanRefreshInactive
        {
            get { return _canRefreshExpired; }
            set
            {
                if (value == _canRefreshExpired)
                {
                    return;
                }
                _canRefreshExpired = value;
                OnPropertyChanged(nameof(CanRefreshInactive));
                OnReadOnlyChanged();
                RaiseCanExecuteCommandsChanged();
            }
        }

        /// <summary>
        /// Initialised in the constructor from a resource and otherwise left unchanged by this
        /// class.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                if (value == _busyMessage)
                {
                    return;
                }
                _busyMessage = value;
                OnPropertyChanged(nameof(BusyMessage));
            }
        }

        #endregion

        #region Private Methods (Services)

        /// <summary>
        /// Runs LicenseCheck.Check on a worker thread. The completion handler clears the busy flag
        /// and the state text; BackgroundWorker raises it on the context that called
        /// RunWorkerAsync.
        /// </summary>
        private void RefreshLicenseState()
        {
            var bw = new BackgroundWorker();

            //do the work
            bw.DoWork += delegate {
                LicenseCheck.Check(true, false, true);
            };

            //work has completed - let's notify on the presentation thread
            bw.RunWorkerCompleted += delegate {
                IsBusy = false;
                UpdateStateText();
            };

            //start the busy indicator and fire the background thread
            IsBusy = true;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Does nothing for a null or empty list. The form data is written on the calling thread
        /// before the job starts, so TakeActivationItems sees the current entries. LicenseNumber is
        /// read inside the job when it runs, not when it is queued.
        /// </summary>
        private void ActivateLicense(List<string> requestedModuleNames)
        {
            if (requestedModuleNames != null && requestedModuleNames.Count > 0)
            {
                SetLicenseData();

                var bw = new BackgroundWorker();

                //do the work
                bw.DoWork +=
                    delegate { LicenseCheck.TakeActivationItems(requestedModuleNames, LicenseNumber); };

                //work has completed - let's notify on the presentation thread
                bw.RunWorkerCompleted += delegate
                {
                    // Order matters: the busy flag is dropped, the form and module list are
                    // reloaded, and only then is the status shown.
                    IsBusy = false;
                    UpdateLicenseData();
                    GetErrorMessage(true, requestedModuleNames);
                };

                //start the busy indicator and fire the background thread
                IsBusy = true;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Does nothing for a null or empty list. Unlike activation, no form data is written first.
        /// </summary>
        private void DeactivateLicense(List<String> deactivatedModuleNames)
        {
            if (deactivatedModuleNames != null && deactivatedModuleNames.Count > 0)
            {
                var bw = new BackgroundWorker();
                bw.DoWork += delegate
                {
                    // Module names map to activation item ids. Distinct returns an item shared by
                    // several modules only once. Example: items (1, "A"), (1, "B"), (2, "C") with
                    // names [A, B] return [1].
                    var activationItemIdsToDeactivate =
                        LicenseCheck.GetActivationItems().Where(ai => deactivatedModuleNames.Contains(ai.Module))
                            .Select(ai => ai.ActivationItemId)
                            .Distinct().ToList();

                    LicenseCheck.ReturnActivationItems(activationItemIdsToDeactivate);
                };

                //work has completed - let's notify on the presentation thread
                bw.RunWorkerCompleted += delegate
                {
                    IsBusy = false;
                    UpdateLicenseData();
                    GetErrorMessage(false, deactivatedModuleNames);
                };

                //start the busy indicator and fire the background thread
                IsBusy = true;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Does nothing without a license number. If the entered number differs from the stored
        /// key, it runs a full activation with the new number. Otherwise it writes the form data
        /// and re-checks the status of the existing license in the background.
        /// </summary>
        private void RefreshInactiveLicense()
        {
            if (!string.IsNullOrEmpty(LicenseNumber))
            {
                if (LicenseNumber != LicenseCheck.LicenseKey)
                {
                    ActivateLicense();
                }
                else
                {
                    SetLicenseData();

                    var bw = new BackgroundWorker();

                    //do the work
                    bw.DoWork +=
                        delegate { LicenseManager.UpdateLicenseStatus(true); };

                    //work has completed - let's notify on the presentation thread
                    bw.RunWorkerCompleted += delegate
                    {
                        IsBusy = false;
                        UpdateLicenseData();
                        // An empty module list means a successful refresh reports the generic
                        // license-activated message, because no module names remain after
                        // filtering.
                        GetErrorMessage(true, new List<string>());
                    };

                    //start the busy indicator and fire the background thread
                    IsBusy = true;
                    bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Starts from the user's choice and adds every internal module the license marks active.
        /// Names are compared case-insensitively under the current culture, and each added name
        /// goes through Marshalling.StringEncode. Example: requested [Reports] plus active internal
        /// [Core] gives [Reports, encoded Core]. If the result is still empty, "Main" is requested
        /// alone.
        /// </summary>
        private void ActivateLicense()
        {
            var requestedModuleNames = RequestedActivationModuleNames;

            var lm = LicenseManager.GetLicenseModules(LicenseNumber);
            foreach (var module in lm.Where(mo => mo.Internal && mo.Active))
            {
                if (!requestedModuleNames.Contains(module.Name, StringComparer.CurrentCultureIgnoreCase))
                {
                    var tmp = Marshalling.StringEncode(module.Name);

                    requestedModuleNames.Add(tmp);
                }
            }

            //always use the main module
            if (requestedModuleNames.Count == 0)
            {
                requestedModuleNames.Add("Main");
            }

            ActivateLicense(requestedModuleNames);
        }

        /// <summary>
        /// Returns every module that currently holds an activation item. The overload removes
        /// duplicate item ids, and an empty list makes it do nothing.
        /// </summary>
        private void DeactivateLicense()
        {
            var deactivatedModuleNames = LicenseCheck.GetActivationItems().Select(ai => ai.Module).ToList();

            DeactivateLicense(deactivatedModuleNames);
        }

        /// <summary>
        /// Called after every job; it reads the status that job left in LicenseCheck. Internal
        /// module names and "Main" are removed from the names shown in success messages. Example:
        /// activating [Main, Reports, Export] with internal [Core] names Reports and Export in the
        /// plural message, while a one-name result uses the singular text.
        /// </summary>
        private void GetErrorMessage(bool isActivation, List<String> requestedOrDeactivatedModules)
        {
            var mustBeInternalModule = LicenseManager.GetModuleInfos().Where(m => m.IsInternal).Select(m => m.Name).ToList();
            if (!mustBeInternalModule.Contains("Main"))
            {
                mustBeInternalModule.Add("Main");
            }

            string errorMessage = null;
            switch (LicenseCheck.GetLastStatus())
            {
                case LicenseStatus.LicenseStatus_Ok:
                    // Except also removes duplicate names, so a module requested twice is named
                    // once.
                    var changedModules = requestedOrDeactivatedModules.Except(mustBeInternalModule).ToArray();
                    if (isActivation)
                    {
                        // When this returns true, no success message follows for the activation.
                        var missingModules = LicenseManager.ShowMissingModulesMessage(requestedOrDeactivatedModules);

                        if (!missingModules)
                        {
                            if (changedModules.Length == 1)
                            {
                                var message =
                                    string.Format(
                                        Resources
                                            .LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_activated,
                                        String.Join(", ", changedModules));
                                MessageBox.Show(message,
                                    Resources.LicenseManagerViewModel_GetErrorMessage_Module_activated,
                                    MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else if (changedModules.Length > 1)
                            {
                                var message =
                                    string.Format(
                                        Resources
                                            .LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_activated,
                                        String.Join(", ", changedModules));
                                MessageBox.Show(message,
                                    Resources.LicenseManagerViewModel_GetErrorMessage_Modules_activated,
                                    MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else
                            {
                                MessageBox.Show(
                                    Resources
                                        .LicenseManagerViewModel_GetErrorMessage_License_was_successfully_activated,
                                    Resources.LicenseManagerViewModel_GetErrorMessage_License_activated,
                                    MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                    else
                    {
                        if (changedModules.Length == 1)
                        {
                            var message =
                                string.Format(
                                    Resources
                                        .LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_deactivated,
                                    String.Join(", ", changedModules));
                            MessageBox.Show(message,
                                Resources.LicenseManagerViewModel_GetErrorMessage_Module_deactivated,
                                MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else if (changedModules.Length > 1)
                        {
                            var message =
                                string.Format(
                                    Resources
                                        .LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_deactivated,
                                    String.Join(", ", changedModules));
                            MessageBox.Show(message,
                                Resources.LicenseManagerViewModel_GetErrorMessage_Modules_deactivated,
                                MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    break;
                case LicenseStatus.LicenseStatus_Expired:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_License_has_expired;
                    break;
                case LicenseStatus.LicenseStatus_NeedSerial:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_Serial_key_cannot_be_empty;
                    break;
                case LicenseStatus.LicenseStatus_InvalidSerial:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_Invalid_serial;
                    break;
                case LicenseStatus.LicenseStatus_InvalidProject:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_The_serial_key_belongs_to_a_different_product;
                    break;
                case LicenseStatus.LicenseStatus_ErrorConnection:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_Connection_Problem;
                    break;
                case LicenseStatus.LicenseStatus_NeedOnlineCheck:
                    errorMessage = isActivation
                        ? Resources.LicenseManagerViewModel_GetErrorMessage_Die_Aktivierung_konnte_leider_nicht_durchgeführt_werden
                        : Resources.LicenseManagerViewModel_GetErrorMessage_Die_Deaktivierung_konnte_leider_nicht_durchgeführt_werden;
                    break;
                // For deactivation this status means no activation items remain, which is reported
                // as a successful deactivation rather than an error.
                case LicenseStatus.LicenseStatus_NeedActivationItems:
                    if (isActivation)
                    {
                        errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_No_free_activation_items_found;
                    }
                    else
                    {
                        MessageBox.Show(Resources.LicenseManagerViewModel_GetErrorMessage_License_was_successfully_deactivated, Resources.LicenseManagerViewModel_GetErrorMessage_License_deactivated, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    break;
                case LicenseStatus.LicenseStatus_LicenseFileCannotWrite:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_Could_not_write_license_file;
                    break;
                case LicenseStatus.LicenseStatus_VirtualMachine:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_Programm_cannot_run_in_a_virtual_machine;
                    break;
                case LicenseStatus.LicenseStatus_InvalidHardware:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_This_license_was_activated_on_another_computer;
                    break;
                case LicenseStatus.LicenseStatus_ErrorServer:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_An_unexpected_server_problem_occured__Please_contact_admin;
                    break;
                // Not-checked and internal-error statuses share one client-side error text.
                case LicenseStatus.LicenseStatus_NotChecked:
                case LicenseStatus.LicenseStatus_ErrorInternal:
                    errorMessage = Resources.LicenseManagerViewModel_GetErrorMessage_An_unexpected_client_problem_occured__please_contact_admin;
                    break;
                // Any status not listed gets the same direction-specific failure text as the
                // online-check case.
                default:
                    errorMessage = isActivation
                        ? Resources.LicenseManagerViewModel_GetErrorMessage_Die_Aktivierung_konnte_leider_nicht_durchgeführt_werden
                        : Resources.LicenseManagerViewModel_GetErrorMessage_Die_Deaktivierung_konnte_leider_nicht_durchgeführt_werden;
                    break;
            }

            // The caption follows the direction of the operation and is chosen only when there is
            // an error to show.
            string errorCaption = null;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorCaption = isActivation
                    ? Resources.LicenseManagerViewModel_GetErrorMessage_Error_while_activation_process
                    : Resources.LicenseManagerViewModel_GetErrorMessage_Error_while_deactivation_process;
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(errorMessage, errorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Raised by every setter and by LoadModules and OnReadOnlyChanged for the computed
        /// properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        [Localizable(false)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Per-property validation for IDataErrorInfo. Only LicenseNumber, UserName and EMail are
        /// checked. The validators return null when valid, so a valid property yields null rather
        /// than the initial empty string.
        /// </summary>
        [Localizable(false)]
        public string this[string propertyName]
        {
            get
            {
                string result = String.Empty;
                if (propertyName == "LicenseNumber")
                {
                    result = CheckIfLicenseNumberIsValid();
                }
                if (propertyName == "UserName")
                {
                    result = CheckIfUserNameIsValid();
                }
                if (propertyName == "EMail")
                {
                    result = CheckIfEMailIsValid();
                }
                // Runs on every validation query, so each edit of a validated field also makes WPF
                // re-evaluate all command states.
                RaiseCanExecuteCommandsChanged();
                return result;
            }
        }

        /// <summary>
        /// Reading the command properties creates any command not yet built, so this is safe to
        /// call before bindings exist.
        /// </summary>
        private void RaiseCanExecuteCommandsChanged()
        {
            ActivateLicenseCommand.RaiseCanExecuteChanged();
            DeactivateLicenseCommand.RaiseCanExecuteChanged();
            RefreshInactiveLicenseCommand.RaiseCanExecuteChanged();
            CheckModuleLicenseCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Every per-field read-only property derives from IsReadOnly, so all of them are
        /// re-announced whenever the activation state may have moved.
        /// </summary>
        private void OnReadOnlyChanged()
        {
            OnPropertyChanged(nameof(IsReadOnly));
            OnPropertyChanged(nameof(IsCompanyReadOnly));
            OnPropertyChanged(nameof(IsEmailReadOnly));
            OnPropertyChanged(nameof(IsFullNameReadOnly));
            OnPropertyChanged(nameof(IsFamilyNameReadOnly));
            OnPropertyChanged(nameof(IsForenameReadOnly));
            OnPropertyChanged(nameof(IsUserDefined1ReadOnly));
            OnPropertyChanged(nameof(IsUserDefined2ReadOnly));
        }

        /// <summary>
        /// True only when all three validators report no error.
        /// </summary>
        private bool IsValid
        {
            get
            {
                return (string.IsNullOrEmpty(CheckIfLicenseNumberIsValid())
                    && string.IsNullOrEmpty(CheckIfUserNameIsValid())
                    && string.IsNullOrEmpty(CheckIfEMailIsValid()));
            }
        }

        //Licence is mandatory
        private string CheckIfLicenseNumberIsValid()
        {
            // Reports an error only for an empty value while the license is mandatory. Because the
            // getter trims, an entry of "   " counts as empty.
            var errorMessage = string.IsNullOrEmpty(LicenseNumber) && IsLicenseMandatory
                  ? Resources.LicenseManagerViewModel_CheckIfLicenseNumberIsValid_Please_fill_out_your_licensenumber_ : null;
            return errorMessage;
        }

        public bool IsLicenseMandatory
        {
            // Constant true, so the license number is always required.
            get { return true; }
        }

        /// <summary>
        /// Takes the first field setting of the given type. It returns null when there are no
        /// settings, no fields, or no match.
        /// </summary>
        private string GetFieldDefaultValue(FieldType fieldType)
        {
            string result = null;
            if (_windowSettings != null && _windowSettings.Fields != null)
            {
                var fieldSettings = _windowSettings.Fields.FirstOrDefault(f => f.FieldType == fieldType);
                if (fieldSettings != null)
                {
                    result = fieldSettings.DefaultValue;
                }
            }
            return result;
        }

        /// <summary>
        /// False when the settings carry no entry for the field type, so unconfigured fields are
        /// optional.
        /// </summary>
        private bool IsMandatory(FieldType fieldType)
        {
            bool result = false;
            if (_windowSettings != null && _windowSettings.Fields != null)
            {
                var fieldSettings = _windowSettings.Fields.FirstOrDefault(f => f.FieldType == fieldType);
                if (fieldSettings != null)
                {
                    result = fieldSettings.IsMandatory;
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from the global IsReadOnly, and a field setting can only relax it while the
        /// license holds activation items. Example: with IsReadOnly true, an Email setting with
        /// IsReadOnly false leaves email editable. With IsReadOnly false every field is editable
        /// whatever the settings say, and a field without a setting stays locked when IsReadOnly is
        /// true.
        /// </summary>
        public bool IsFieldReadOnly(FieldType fieldType)
        {
            bool result = this.IsReadOnly;
            if (_windowSettings != null && _windowSettings.Fields != null && IsReadOnly)
            {
                var fieldSettings = _windowSettings.Fields.FirstOrDefault(f => f.FieldType == fieldType);
                if (fieldSettings != null)
                {
                    result = fieldSettings.IsReadOnly;
                }
            }
            return result;
        }

        /// <summary>
        /// The mandatory flags read the settings on every access and raise no change notifications
        /// of their own.
        /// </summary>
        public bool IsCompanyMandatory
        {
            get
            {
            return IsMandatory(FieldType.Company);
            }
        }

        public bool IsEmailMandatory
        {
            get
            {
            return IsMandatory(FieldType.Email);
            }
        }

        public bool IsFullNameMandatory
        {
            get
            {
            return IsMandatory(FieldType.FullName);
            }
        }


        public bool IsFamilyNameMandatory
        {
            get
            {
            return IsMandatory(FieldType.FamilyName);
            }
        }

        public bool IsForenameMandatory
        {
            get
            {
                return IsMandatory(FieldType.Forename);
            }
        }

        public bool IsUserDefined1Mandatory
        {
            get
            {
                return IsMandatory(FieldType.UserDefined1);
            }
        }

        public bool IsUserDefined2Mandatory
        {
            get
            {
                return IsMandatory(FieldType.UserDefined2);
            }
        }

        /// <summary>
        /// The read-only flags are re-announced together by OnReadOnlyChanged.
        /// </summary>
        public bool IsCompanyReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.Company);
            }
        }

        public bool IsEmailReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.Email);
            }
        }

        public bool IsFullNameReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.FullName);
            }
        }

        public bool IsFamilyNameReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.FamilyName);
            }
        }

        public bool IsForenameReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.Forename);
            }
        }

        public bool IsUserDefined1ReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.UserDefined1);
            }
        }

        public bool IsUserDefined2ReadOnly
        {
            get
            {
                return IsFieldReadOnly(FieldType.UserDefined2);
            }
        }

        /// <summary>
        /// The user name is gated by the full-name field's mandatory flag, not by a field of its
        /// own.
        /// </summary>
        private string CheckIfUserNameIsValid()
        {
            var errorMessage = string.IsNullOrEmpty(UserName) && IsFullNameMandatory
                  ? Resources.LicenseManagerViewModel_CheckIfUserNameIsValid_Please_fill_out_your_name_ : null;
            return errorMessage;
        }
      
        private string CheckIfEMailIsValid()
        {
            // A non-mandatory email is never checked, even if malformed. A mandatory one fails
            // when empty or when it does not match the pattern stored in the resources.
            var errorMessage = (IsEmailMandatory && (string.IsNullOrEmpty(EMail) || !Regex.IsMatch(EMail, Resources.LicenseManagerViewModel_RegexToCheckMail)))
                  ? Resources.LicenseManagerViewModel_CheckIfEMailIsValid_Please_fill_out_your_email_ : null;
            return errorMessage;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Part of IDataErrorInfo. Nothing in this class assigns it, so it stays null.
        /// </summary>
        public string Error { get; private set; }

        #endregion

        #endregion
    }
}
