/*
 * Backs a WPF settings window with bindable flags for global settings, commands that set or clear
 * three stored passwords, commands that check or run DMS database migrations, and commands that
 * pick or remove a company logo. The constructor reads four WpSetting handles from
 * WpSettingsManager.Instance and loads the current logo through WpSingleton, and the bool
 * properties then read and write those handles. Each password handler reloads global settings and
 * compares the typed text with the stored value or with TextContents.CYTERIX_PWD. A match either
 * blanks the stored value and saves at once, or passes the setting key to a FreezingWindow dialog.
 * Closing with a true result writes the logo row and then calls SaveAll.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MigrationManager.ModuleMigration;
using GarlaLio.WpSettings;
using GarlaLio.Windows.FreezingWindow;

namespace GarlaLio.Windows.SettingsWindow
{
    /// <summary>
    /// Builds on WindowViewModelBase, which supplies ParentWindow, OnPropertyChanged, the
    /// overridable RaiseCommandCanExecute and CloseWindow used below.
    /// </summary>
    public class SettingsWindowViewModel : WindowViewModelBase
    {
        public const int MaxLogoHeight = 200;

        /// <summary>
        /// Backs LogoHeight, so the bound logo height is always 400 whatever image is loaded.
        /// </summary>
        private const int DefaultLogoHeight = 400;

        /// <summary>
        /// Command fields stay null until their property getter runs, and then keep one instance
        /// for the life of the view model.
        /// </summary>
        private DelegateCommand _activatePassword;
        private DelegateCommand _checkDmsDbVersion;
        private DelegateCommand _migrateToLatestDmsDbVersion;
        private BitmapImage _companyLogo;
        private DelegateCommand<object> _deactivatePassword;
        private DelegateCommand _openImage;
        private DelegateCommand _removeImage;
        private DelegateCommand<object> _setDeletePassword;
        private DelegateCommand<object> _resetDeletePassword;
        private DelegateCommand<object> _setTransferPassword;
        private DelegateCommand<object> _resetTransferPassword;
        /// <summary>
        /// Unlike the lazily built commands, this one is readonly and created in the constructor.
        /// </summary>
        private readonly DelegateCommand<PasswordBox> _setGeneralFundamentalQuestionsPassword;

        /// <summary>
        /// Setting handles fetched once in InitializeData; the bool properties read and write
        /// through them rather than through the manager.
        /// </summary>
        private WpSetting _isPrintLogoEnabledGm,
                            _isPrintLogoEnabledZm,
                            _isPasswordActivated,
                            _isStartEndSoundEnabled;

        /// <summary>
        /// The command is created before InitializeWpSoftRessource, which assigns CompanyLogo and
        /// so triggers RaiseCommandCanExecute; that call builds RemoveImageCommand lazily on first
        /// use.
        /// </summary>
        public SettingsWindowViewModel(SettingsWindow settingsWindow)
            : base(settingsWindow)
        {
            _setGeneralFundamentalQuestionsPassword = new DelegateCommand<PasswordBox>(SetGeneralFundamentalQuestionsPassword);

            InitializeData();
            InitializeWpSoftRessource();
        }

        /// <summary>
        /// Each flag falls back to bool.FalseString when the global setting has no value yet, so a
        /// fresh install reads all four as false.
        /// </summary>
        private void InitializeData()
        {
            var wpSettingsManager = WpSettingsManager.Instance;
            _isPrintLogoEnabledGm = wpSettingsManager.GetGlobalSetting(PropertyName.Global.PrintLogoGm, bool.FalseString);
            _isPrintLogoEnabledZm = wpSettingsManager.GetGlobalSetting(PropertyName.Global.PrintLogoZm, bool.FalseString);
            _isPasswordActivated=  wpSettingsManager.GetGlobalSetting(PropertyName.Global.IsPasswordAuftragsplanungActivated, bool.FalseString);
            _isStartEndSoundEnabled = wpSettingsManager.GetGlobalSetting(PropertyName.Global.IsStartEndSoundActivated, bool.FalseString);
        }

        public DelegateCommand<PasswordBox> SetGeneralFundamentalQuestionsPasswordCommand
        {
            get { return _setGeneralFundamentalQuestionsPassword; }
        }

        public bool PrintLogoGm
        {
            // GetValueOrDefault turns a missing or non-boolean value into false, so the checkbox
            // shows unchecked in that case.
            get { return _isPrintLogoEnabledGm.GetBoolValue().GetValueOrDefault(); }
            set
            {
                // The guard compares against the same defaulted value; setting false over a stored
                // null returns here and writes nothing.
                if (_isPrintLogoEnabledGm.GetBoolValue().GetValueOrDefault() == value)
                {
                    return;
                }

                // Only changes the in-memory handle; it reaches storage on a later SaveAll, such
                // as the one in CloseWindow with a true result.
                _isPrintLogoEnabledGm.SetBoolValue(value);
                OnPropertyChanged("PrintLogoGm");
            }
        }

        public bool PrintLogoZm
        {
            get { return _isPrintLogoEnabledZm.GetBoolValue().GetValueOrDefault(); }
            set
            {
                if (_isPrintLogoEnabledZm.GetBoolValue().GetValueOrDefault() == value)
                {
                    return;
                }

                _isPrintLogoEnabledZm.SetBoolValue(value);
                OnPropertyChanged("PrintLogoZm");
            }
        }

        public bool IsStartEndSoundActivated
        {
            get { return _isStartEndSoundEnabled.GetBoolValue().GetValueOrDefault(); }
            set
            {
                if (_isStartEndSoundEnabled.GetBoolValue().GetValueOrDefault() == value)
                {
                    return;
                }

                _isStartEndSoundEnabled.SetBoolValue(value);
                OnPropertyChanged("IsStartEndSoundActivated");
            }
        }

        public bool IsPasswordActivated
        {
            // Same defaulting as the other flags: a missing value reads false.
            get { return _isPasswordActivated.GetBoolValue().GetValueOrDefault(); }
            set
            {
                if (_isPasswordActivated.GetBoolValue().GetValueOrDefault() == value)
                {
                    return;
                }

                _isPasswordActivated.SetBoolValue(value);
                // Unlike the other flags, this one is persisted immediately, so activating or
                // deactivating access management survives even if the window is then cancelled.
                WpSettingsManager.Instance.SaveAll();

                OnPropertyChanged("IsPasswordActivated");
            }
        }

        /// <summary>
        /// True when the stored client-delete password differs from the empty string; for example a
        /// stored "abc" gives Compare("abc", "") != 0, so true, while a blanked value gives 0, so
        /// false. The handlers below blank the value to mark it unset.
        /// </summary>
        public bool IsDeleteClientPasswordSet
        {
            get
            {
                var wpSettingsManager = WpSettingsManager.Instance;

                return 
                    string.Compare(wpSettingsManager.GetGlobalSetting(PropertyName.Global.DeleteClientPassword, string.Empty).Value, string.Empty, StringComparison.CurrentCultureIgnoreCase)
                    != 0;
            }
        }

        /// <summary>
        /// Same test as IsDeleteClientPasswordSet, on the DataTransferPassword setting; read afresh
        /// from the manager on every access, so it reflects the latest load.
        /// </summary>
        public bool IsDataTransferPasswordSet
        {
            get
            {
                var wpSettingsManager = WpSettingsManager.Instance;

                return 
                    string.Compare(wpSettingsManager.GetGlobalSetting(PropertyName.Global.DataTransferPassword, string.Empty).Value, string.Empty, StringComparison.CurrentCultureIgnoreCase)
                    != 0;
            }
        }

        /// <summary>
        /// Same empty-string test for the general questions password; callers raise its change
        /// notification by nameof after each set or clear.
        /// </summary>
        public bool IsGeneralFundamentalQuestionsPasswordSet =>
            string.Compare(WpSettingsManager.Instance.GetGlobalSetting(PropertyName.Global.GeneralQuestionsPassword, string.Empty).Value, string.Empty, StringComparison.CurrentCultureIgnoreCase) != 0;

        public DelegateCommand CheckDmsDbVersionCommand
        {
            get
            {
                return _checkDmsDbVersion ?? (_checkDmsDbVersion = new DelegateCommand(OnCheckDmsDbVersion));
            }
        }

        /// <summary>
        /// Allow the user to see if his database is up to date or not.
        /// </summary>
        private void OnCheckDmsDbVersion()
        {
            // The migration manager is built from the current database. The module name must match
            // the one used in
            // OnMigrateToLatestDmsDbVersion.
            var mgr = new ModuleDbMigrationManager(WpSingleton.Instance.DbContext.ConnectionString, WpSingleton.DatabaseDefaultName);
            // The current module version is the starting point; GetPendingMigrations returns what
            // lies beyond it, and ToList fixes the sequence so Any and the version listing work on
            // the same items.
            var longLatestVersion = mgr.GetModuleDbVersion(ModuleNames.DMS_MODULE);
            var dbMigrationsToMigrate = mgr.GetPendingMigrations(ModuleNames.DMS_MODULE, longLatestVersion)
                                           .ToList();
            if (dbMigrationsToMigrate.Any())
            {
                // Each pending migration's version becomes one line of the warning text, joined
                // with CRLF after the current version in parentheses.
                var versions = mgr.GetVersionsOfMigrations(dbMigrationsToMigrate).Select(version => version.ToString());
                SynMessageBox.Show(
                                    this.ParentWindow,
                                    string.Format("Votre base de données est obsolète ({0}).\r\nMigrations en attente :\r\n{1}",
                                                    longLatestVersion, String.Join("\r\n", versions)),
                                    TextContents.DMS_MESSAGEBOX_TITLE,
                                    SynMessageBoxButtons.OK,
                                    SynMessageBoxIcons.Warning);
            }
            else
            {
                // No pending migrations means the database is reported as current, showing the
                // version read at the start.
                SynMessageBox.Show(this.ParentWindow,
                                    string.Format("Votre base de données est à jour ({0}).",
                                                    longLatestVersion),
                                    TextContents.DMS_MESSAGEBOX_TITLE,
                                    SynMessageBoxButtons.OK,
                                    SynMessageBoxIcons.Information);
            }
        }

        public DelegateCommand MigrateToLatestDmsDbVersionCommand
        {
            get
            {
                return _migrateToLatestDmsDbVersion ?? (_migrateToLatestDmsDbVersion = new DelegateCommand(OnMigrateToLatestDmsDbVersion));
            }
        }

        /// <summary>
        /// Allow the user to migrate his database to the latest version.
        /// </summary>
        private void OnMigrateToLatestDmsDbVersion()
        {
            // Manager, current version and pending list are built exactly as in
            // OnCheckDmsDbVersion; they sit outside the try, so exceptions from these three lines
            // are not turned into the error message below.
            var mgr = new ModuleDbMigrationManager(WpSingleton.Instance.DbContext.ConnectionString, WpSingleton.DatabaseDefaultName);
            var longLatestVersion = mgr.GetModuleDbVersion(ModuleNames.DMS_MODULE);
            var dbMigrationsToMigrate = mgr.GetPendingMigrations(ModuleNames.DMS_MODULE, longLatestVersion).ToList();

            try
            {
                // The list is passed without an emptiness check, and the version is read again
                // afterwards so the success message shows the state after execution.
                mgr.ExecuteMigrations(dbMigrationsToMigrate);
                var newLongDbVersion = mgr.GetModuleDbVersion(ModuleNames.DMS_MODULE);
                SynMessageBox.Show(
                                    this.ParentWindow,
                                    string.Format("Votre base de données a été migrée avec succès.\r\nVersion actuelle : {0}",
                                                    newLongDbVersion),
                                    TextContents.DMS_MESSAGEBOX_TITLE,
                                    SynMessageBoxButtons.OK,
                                    SynMessageBoxIcons.Information);
            }
            catch (Exception ex)
            {
                // The message puts the exception text first, then the inner exception's text, or
                // nothing when there is no inner exception.
                SynMessageBox.Show(
                                    this.ParentWindow,
                                    string.Format("{0}\r\nUne erreur est survenue lors de la migration de votre base de données : {1}",
                                                    ex.Message,
                                                    ex.InnerException == null ? string.Empty : ex.InnerException.Message),
                                    TextContents.DMS_MESSAGEBOX_TITLE,
                                    SynMessageBoxButtons.OK,
                                    SynMessageBoxIcons.Error);
            }
        }

        public DelegateCommand ActivatePasswordCommand
        {
            get
            {
                return _activatePassword ?? (_activatePassword = new DelegateCommand(OnActivatePassword));
            }
        }

        public DelegateCommand<object> DeactivatePasswordCommand
        {
            get
            {
                // Takes the PasswordBox as an object parameter; OnDeactivatePassword ignores
                // anything else.
                return _deactivatePassword ?? (_deactivatePassword = new DelegateCommand<object>(OnDeactivatePassword));
            }
        }

        public DelegateCommand OpenImageCommand
        {
            get
            {
                return _openImage
                       ?? (_openImage =
                           new DelegateCommand(OnOpenImage));
            }
        }

        public DelegateCommand RemoveImageCommand
        {
            get
            {
                // CanRemoveImage gates this command, and the CompanyLogo setter re-raises
                // CanExecuteChanged, so the button enables only while a logo is loaded.
                return _removeImage
                       ?? (_removeImage = new DelegateCommand(OnRemoveImage, CanRemoveImage));
            }
        }

        public DelegateCommand<object>  SetClientDeletePasswordCommand
        {
            get
            {
                return _setDeletePassword ?? (_setDeletePassword = new DelegateCommand<object>(OnSetClientDeletePassword));
            }
        }

        public DelegateCommand<object> ResetClientDeletePasswordCommand
        {
            get
            {
                // Reset and Set share OnSetClientDeletePassword, so the stored state, not the
                // command used, decides whether the password is cleared or created.
                return _resetDeletePassword ?? (_resetDeletePassword = new DelegateCommand<object>(OnSetClientDeletePassword));
            }
        }

        public DelegateCommand<object>  SetDataTransferPasswordCommand
        {
            get
            {
                return _setTransferPassword ?? (_setTransferPassword = new DelegateCommand<object>(OnSetDataTransferPassword));
            }
        }

        public DelegateCommand<object> ResetDataTransferPasswordCommand
        {
            get
            {
                // Likewise shares OnSetDataTransferPassword with SetDataTransferPasswordCommand;
                // the handler itself chooses between clearing and creating.
                return _resetTransferPassword ?? (_resetTransferPassword = new DelegateCommand<object>(OnSetDataTransferPassword));
            }
        }

        public BitmapImage CompanyLogo
        {
            get
            {
                return _companyLogo;
            }
            set
            {
                // Reference comparison: assigning a new BitmapImage of the same file still counts
                // as a change.
                if (_companyLogo == value) 
                    return;

                _companyLogo = value;
                OnPropertyChanged("CompanyLogo");
                // Needed so RemoveImageCommand re-evaluates CanRemoveImage after the logo appears
                // or disappears.
                RaiseCommandCanExecute();
            }
        }

        public int LogoHeight => DefaultLogoHeight;

        /// <summary>
        /// Deactivating requires TextContents.CYTERIX_PWD, ignoring case. The stored passwords play
        /// no part in this. Input that is not a PasswordBox is ignored silently.
        /// </summary>
        private void OnDeactivatePassword(object passwordBox)
        {
            // The command parameter arrives untyped from the view, hence the cast and silent
            // return on anything else.
            var pBox = passwordBox as PasswordBox;
            if(pBox == null)
                return;

            var password = pBox.Password;
            if (string.Compare(password, TextContents.CYTERIX_PWD, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // Goes through the property so the change is saved at once and the binding is
                // notified.
                IsPasswordActivated = false;
                SynMessageBox.Show(this.ParentWindow, TextContents.ACCESS_MANAGEMENT_HAS_BEEN_DEACTIVATED, "", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
            }
            else
            {
                SynMessageBox.Show(
                    this.ParentWindow, 
                    TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR, 
                    TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR_TITLE, 
                    SynMessageBoxButtons.OK, 
                    SynMessageBoxIcons.Error);
            }
        }

        private void OnActivatePassword()
        {
            // Activation needs no password; the setter saves immediately and the message only
            // confirms it.
            IsPasswordActivated = true;
            var result = SynMessageBox.Show(this.ParentWindow, TextContents.ACCESS_MANAGEMENT_HAS_BEEN_ACTIVATED, TextContents.ACCESS_MANAGEMENT_ACTIVATION_TITLE, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }

        /// <summary>
        /// Picking a file replaces CompanyLogo only in memory; the database row is written by
        /// SaveCompanyInfo when the window closes with a true result.
        /// </summary>
        private void OnOpenImage()
        {
            var openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.Title = TextContents.CHOOSE_LOGO;
            openFileDlg.Filter = @"Images|*.bmp;*.jpeg;*.jpg;*.gif";

            // FileOk fires only when the user confirms a file, so cancelling leaves the current
            // logo untouched.
            openFileDlg.FileOk += delegate(object sender, CancelEventArgs e)
            {
                var dlg = sender as System.Windows.Forms.OpenFileDialog;
                if(dlg == null)
                    return;

                var fileName = dlg.FileName;

                var bitImage = new BitmapImage();
                bitImage.BeginInit();
                // OpenFileDialog.FileName is a full path, which is what the absolute Uri
                // constructor here needs.
                bitImage.UriSource = new Uri(fileName);
                bitImage.EndInit();
                CompanyLogo = bitImage;
            };

            openFileDlg.ShowDialog();
        }

        /// <summary>
        /// Toggles the client-delete password. If one is stored, the typed text must match it,
        /// ignoring case, and the stored value is then blanked. If none is stored, the typed text
        /// must match TextContents.CYTERIX_PWD before a FreezingWindow runs SetDeletePassword.
        /// Input that is not a PasswordBox does nothing.
        /// </summary>
        private void OnSetClientDeletePassword(object x)
        {

            var passwordBox = x as PasswordBox;
            if(passwordBox == null)
                return;

            var wpSettingsManager = WpSettingsManager.Instance;
            // Reloads global settings so the stored password read next reflects what is saved, not
            // an older in-memory copy.
            wpSettingsManager.LoadGlobalSettings();

            var deleteClient = wpSettingsManager.GetGlobalSetting(PropertyName.Global.DeleteClientPassword, string.Empty).Value;
            // The property reads the same setting again after the reload, so its answer matches
            // deleteClient.
            if (IsDeleteClientPasswordSet)
            {
                if (string.Compare(passwordBox.Password, deleteClient, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    SynMessageBox.Show(this.ParentWindow, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR_TITLE, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                }
                else
                {
                    // The box is cleared before the stored value is blanked, so the typed password
                    // does not linger in the view after success.
                    passwordBox.Clear();
                    // An empty value is what IsDeleteClientPasswordSet treats as unset, so this is
                    // the whole clearing step, made durable by SaveAll.
                    wpSettingsManager.GetGlobalSetting(PropertyName.Global.DeleteClientPassword, string.Empty).Value = string.Empty;
                    wpSettingsManager.SaveAll();

                    SynMessageBox.Show(this.ParentWindow, TextContents.DELETED_PASSWORD, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    // Raised after the message box closes so bindings re-read the flag and the
                    // view can switch to the unset state.
                    OnPropertyChanged("IsDeleteClientPasswordSet");
                }
            }
            else
            {
                // With no stored password, creating one first requires the typed text to match the
                // constant; ValidatePasswordBox shows its own warning on failure.
                if (!ValidatePasswordBox(passwordBox))
                    return;

                passwordBox.Clear();

                // The dialog receives the setting key and the current Jahresabschluss, and this
                // method reads no new value back from it.
                var progressWindow = new FreezingWindow.FreezingWindow(WindowMode.SetPassword);
                progressWindow.DataContext = new FreezingWindowViewModel(progressWindow, WpSingleton.Instance.CurrentJahresabschluss, PropertyName.Global.DeleteClientPassword, TextContents.FOU_PASSWORD);

                var result = progressWindow.ShowDialog();
                // Only an explicit true result counts as success; false or null shows nothing and
                // leaves the flag unnotified.
                if (result.HasValue && result.Value)
                {
                    SynMessageBox.Show(this.ParentWindow, TextContents.PWD_MODIFICATION_SUCCESSFULL, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    OnPropertyChanged("IsDeleteClientPasswordSet");
                }

            }
        }

        /// <summary>
        /// Same clear-or-create flow as OnSetClientDeletePassword, applied to the
        /// DataTransferPassword setting; a stored password must be retyped to clear it, otherwise
        /// the constant check and FreezingWindow create one.
        /// </summary>
        private void OnSetDataTransferPassword(object x)
        {
            var passwordBox = x as PasswordBox;
            if(passwordBox == null)
                return;

            var wpSettingsManager = WpSettingsManager.Instance;
            wpSettingsManager.LoadGlobalSettings();

            // Holds the stored data-transfer password that the typed text is compared with,
            // ignoring case under the current culture.
            var deleteClient = wpSettingsManager.GetGlobalSetting(PropertyName.Global.DataTransferPassword, string.Empty).Value;
            if (IsDataTransferPasswordSet)
            {
                if (string.Compare(passwordBox.Password, deleteClient, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    SynMessageBox.Show(this.ParentWindow, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR_TITLE, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                }
                else
                {
                    passwordBox.Clear();
                    wpSettingsManager.GetGlobalSetting(PropertyName.Global.DataTransferPassword, string.Empty).Value = string.Empty;
                    wpSettingsManager.SaveAll();

                    SynMessageBox.Show(this.ParentWindow, TextContents.DELETED_PASSWORD, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    // Notifies the view that IsDataTransferPasswordSet now reads false.
                    OnPropertyChanged("IsDataTransferPasswordSet");
                }
            }
            else
            {
                if (!ValidatePasswordBox(passwordBox))
                    return;

                passwordBox.Clear();

                var progressWindow = new FreezingWindow.FreezingWindow(WindowMode.SetPassword);
                progressWindow.DataContext = new FreezingWindowViewModel(progressWindow, WpSingleton.Instance.CurrentJahresabschluss, PropertyName.Global.DataTransferPassword, TextContents.FOU_PASSWORD);

                var result = progressWindow.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    SynMessageBox.Show(this.ParentWindow, TextContents.PWD_MODIFICATION_SUCCESSFULL, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    OnPropertyChanged("IsDataTransferPasswordSet");
                }

            }
        }

        /// <summary>
        /// Same clear-or-create flow for the general questions password, but typed as PasswordBox
        /// and written with early returns instead of nested branches.
        /// </summary>
        private void SetGeneralFundamentalQuestionsPassword(PasswordBox pBox)
        {
            if (pBox == null)
                return;

            var wpSettingsManager = WpSettingsManager.Instance;
            wpSettingsManager.LoadGlobalSettings();

            // Read after LoadGlobalSettings, so the comparison below uses the saved value.
            var generalFundamentalQuestions = wpSettingsManager.GetGlobalSetting(PropertyName.Global.GeneralQuestionsPassword, string.Empty).Value;
            if (IsGeneralFundamentalQuestionsPasswordSet)
            {
                if (string.Compare(pBox.Password, generalFundamentalQuestions, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    SynMessageBox.Show(this.ParentWindow, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR, TextContents.ACCESS_MANAGEMENT_DEACTIVATION_ERROR_TITLE, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                    return;
                }
                pBox.Clear();
                wpSettingsManager.GetGlobalSetting(PropertyName.Global.GeneralQuestionsPassword, string.Empty).Value = string.Empty;
                wpSettingsManager.SaveAll();
                SynMessageBox.Show(this.ParentWindow, TextContents.DELETED_PASSWORD, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                OnPropertyChanged(nameof(IsGeneralFundamentalQuestionsPasswordSet));
            }
            else
            {
                if (!ValidatePasswordBox(pBox))
                    return;

                pBox.Clear();

                var progressWindow = new FreezingWindow.FreezingWindow(WindowMode.SetPassword);
                progressWindow.DataContext = new FreezingWindowViewModel(progressWindow, WpSingleton.Instance.CurrentJahresabschluss, PropertyName.Global.GeneralQuestionsPassword, TextContents.FOU_PASSWORD);
                var result = progressWindow.ShowDialog();
                // A null result, as when the dialog closes without setting one, is treated like
                // false.
                if (!(result ?? false))
                    return;

                SynMessageBox.Show(this.ParentWindow, TextContents.PWD_MODIFICATION_SUCCESSFULL, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                OnPropertyChanged(nameof(IsGeneralFundamentalQuestionsPasswordSet));
            }
        }

        /// <summary>
        /// Accessing the two command properties here creates them if they do not exist yet, so this
        /// is safe to call from the CompanyLogo setter during construction.
        /// </summary>
        protected override void RaiseCommandCanExecute()
        {
            base.RaiseCommandCanExecute();

            RemoveImageCommand.RaiseCanExecuteChanged();
            // Raised alongside RemoveImageCommand even though that command is built without a
            // CanExecute predicate.
            CheckDmsDbVersionCommand.RaiseCanExecuteChanged();
        }

        private void OnRemoveImage()
        {
            // Clearing goes through the setter, which disables RemoveImageCommand again; the
            // stored row is deleted only in SaveCompanyInfo.
            CompanyLogo = null;
        }

        private bool CanRemoveImage()
        {
            return CompanyLogo != null;
        }

        /// <summary>
        /// Creating a new password requires the typed text to match TextContents.CYTERIX_PWD,
        /// ignoring case. A mismatch shows a warning and returns false.
        /// </summary>
        private bool ValidatePasswordBox(PasswordBox pBox)
        {
            if (string.Compare(pBox.Password, TextContents.CYTERIX_PWD, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return true;
            }
            
            // A mismatch warns with a Warning icon, unlike the Error box used when a stored
            // password is retyped wrongly.
            SynMessageBox.Show(this.ParentWindow, TextContents.PASSWORD_INCORRECT_MSGBOX, TextContents.PASSWORD_MANAGEMENT, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            return false;
        }

        /// <summary>
        /// With a false result nothing is written here, so logo changes and pending flag changes
        /// are dropped, except IsPasswordActivated, which its setter already saved.
        /// </summary>
        protected override void CloseWindow(bool result)
        {
            if (result)
            {
                // The logo row is written before SaveAll; both happen before the base class closes
                // the window.
                SaveCompanyInfo();
                WpSettingsManager.Instance.SaveAll();
            }

            base.CloseWindow(result);
        }

        private void SaveCompanyInfo()
        {
            // A separate database connection is opened from the shared connection string and
            // disposed when the writes finish.
            using (var wpsoftDB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // The print logo's row, inserted first when there is none yet.
                var res = RessourceItem.GetPrintLogoOrDefault(wpsoftDB);
                // A null logo means the user removed it, so the print-logo row is deleted rather
                // than updated.
                if (CompanyLogo == null)
                {
                    wpsoftDB.Delete(res);
                }
                else
                {
                    res.SetContent(CompanyLogo);
                    // The row exists now, found or just inserted (an inserted one is not tracked).
                    wpsoftDB.Update(res);
                }
            }
            // Called with true after the writes, the same call InitializeWpSoftRessource uses to
            // obtain the logo, so later readers through WpSingleton see the saved state.
            WpSingleton.Instance.GetRessourceItem(true);
        }

        /// <summary>
        /// Fills CompanyLogo from the item WpSingleton returns; going through the setter also
        /// raises the change and CanExecute notifications during construction.
        /// </summary>
        private void InitializeWpSoftRessource()
        {
            using (var wpsoftDB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                var res = WpSingleton.Instance.GetRessourceItem(true);
                // No stored item means no logo, so RemoveImageCommand starts disabled.
                if (res == null)
                {
                    CompanyLogo = null;
                    return;
                }

                CompanyLogo = res.GetContent();
            }
        }
    }
}
