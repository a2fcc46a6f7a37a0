/*
 * Sets up the application's main window and its menu commands. The constructor resolves an event
 * aggregator through the container and subscribes to next-page, note-change and settings-change
 * notifications, and it plays a start sound when that is enabled. When the window is initialized
 * it connects to the database, binds routed commands for documents, clients (Mandant), year-end
 * records (Jahresabschluss), backup and reports, starts a background update check and checks
 * licensing. The CanExecute handlers here read licence flags and Mandant state from WpSingleton.
 * The Executed handlers open dialogs and, for freeze and unfreeze, save the current
 * Jahresabschluss with a log entry and then refresh the menu.
 */
namespace GarlaLio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Media;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;

    using AvalonDock;

    using GalaSoft.MvvmLight.Threading;
    using GalaSoft.MvvmLight.Views;

    using log4net;

    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;

    using Cyterix.Wpf.Controls;

    using MinoTia;


    using GarlaLio.Commands;
    using GarlaLio.Constants;
    using GarlaLio.DataAccess.DataModels.Utils;
    using GarlaLio.DataBackup.Services;
    using GarlaLio.Documents;
    using GarlaLio.Helpers;
    using GarlaLio.Helpers.Events;
    using GarlaLio.Helpers.Readonly;
    using GarlaLio.Helpers.UpdateCheck;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;
    using GarlaLio.Services;
    using GarlaLio.Windows;
    using GarlaLio.Windows.FreezingWindow;

    using Clipboard = System.Windows.Clipboard;
    using System.Windows.Shapes;
    using Microsoft.Win32;
    using Path = System.IO.Path;
    using System.Runtime;
    using System.Reflection;
    using CommonServiceLocator;
    using System.Windows.Controls.Primitives;
    using GarlaLio.WpSettings;
    using DocumentFormat.OpenXml.Wordprocessing;

    using Syncfusion.DocIO.DLS;

    using System.Security.Policy;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    internal partial class MainWindow : Window
    {
        #region const

        private const int HistoryQueueLength = 5;

        #endregion

        #region

        /// <summary>
        /// Filled by the container's BuildUp call in the constructor and null before it, which is
        /// why the subscriptions there use the null-conditional operator.
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        #endregion

        #region

        /// <summary>
        /// Standard initialize function
        /// </summary>
#pragma warning disable CDLC_Lib_WpfPrismIoParameterInterfaceDependencyInjection_MZ
        public MainWindow()
#pragma warning restore CDLC_Lib_WpfPrismIoParameterInterfaceDependencyInjection_MZ

        {
            _sysIcons = new SystemIconsImageList();
            // Template folder is a fixed subpath under the user's roaming AppData folder, ending
            // in the configured WpSingleton.TemplateDirectory.
            _templateDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $@"wp-soft\wp-soft16\{WpSingleton.TemplateDirectory}");
            if (Logger.IsInfoEnabled)
            {
                Logger.Info("MainWindow started");
            }
            // Must run before SetMainWindowTitle and the SelectionChanged hookup, because named
            // XAML elements such as wpCustomerDocuments are null until the component is loaded.
            InitializeComponent();

            // Spielt "Programm Starten"-Sound ab
            PlayWav(true);

            SetMainWindowTitle();

            wpCustomerDocuments.SelectionChanged += ActivePageSelectionChanged;

            // Allow to use Unity extensions from a window that is not created by Unity container.
            WpSingleton.Container.BuildUp(GetType(), this);  // Resolve EventAggregator
            // If BuildUp left EventAggregator null, no subscription is made and this window then
            // never reacts to next-page or note events.
            EventAggregator?.GetEvent<NextPageEvent>().Subscribe(HandleNextPageEvent);
            EventAggregator?.GetEvent<NoteChangedEvent>().Subscribe(HandleNoteChangedEvent);

            // subscribe to WpSetting Changed 
            WpSettingsManager.GetWpSettingsManager().SettingsChanged += this.MainWindow_SettingsChanged;
        }

        private readonly MinoTia.SystemIconsImageList _sysIcons;

        private readonly string _templateDir;

        /// <summary>
        /// Scans the changed settings and reacts only to the one named "ShowBestätigungsvermerk":
        /// it rebuilds the numbers module menu and renumbers settings, then returns, so several
        /// matches in one change still cause a single refresh.
        /// </summary>
        private void MainWindow_SettingsChanged(object sender, WpSettingsManager.SettingsChangedEvent e)
        {
            foreach (var setting in e.NewSettings)
            {
                if (setting.Name == "ShowBestätigungsvermerk")
                {
                    RefreshZahlenmodulMenu();
                    WpSettingsManager.GetWpSettingsManager().RefreshSettingsNumbering();

                    return;
                }
            }
        }

        private void DisableBestätigungsvermerk()
        {
            // An empty scheme together with disabling leaves this entry without an attachment
            // number.
            zmBestätigungsvermerk.NumberingScheme = string.Empty;
            zmBestätigungsvermerk.IsEnabled = false;
        }

        private void EnableBestätigungsvermerk()
        {
            // The {0} placeholder takes the attachment number, so number 3 renders as "(Anlage
            // 3)".
            zmBestätigungsvermerk.NumberingScheme = "(Anlage {0})";
            zmBestätigungsvermerk.IsEnabled = true;
        }

        private void HandleNoteChangedEvent(NoteChangedEvent obj)
        {
            // Any note change can alter workflow state, so the workflow menu is rebuilt on each
            // event.
            this.RefreshWorkflowMenu();
        }

        #region Nexpage Arrows

        /// <summary>
        /// Handles NextPageEvent
        /// </summary>
        /// <param name="e"></param>
        internal void HandleNextPageEvent(NextPageEvent e)
        {

            // Guid.Empty in the event means no target document was given, so navigation falls
            // through to sub-page stepping.
            Guid emptyGuid = Guid.Empty;
            if (!emptyGuid.Equals(e.WDefaultpDocumentId))
            {
                // go to the WpDefaultDocument if it is given
                if (e.SourcePage != null)
                {
                    // if has SourcePage and Saving of changes has been canceled => do not go to the next page
                    if (!e.SourcePage.CheckSaveChanges())
                    {
                        // The user cancelled the save prompt, so the current page stays open and
                        // no document is loaded.
                        return;
                    }

                    // return if navigation is forbidden
#pragma warning disable CDLC_Lib_WpfDefineBypassWithoutComment_MZ
                    if (!e.SourcePage.CanGoNext()) return;
#pragma warning restore CDLC_Lib_WpfDefineBypassWithoutComment_MZ
                }

                // Loaded also when the event has no source page; in that case no save check or
                // navigation guard runs.
                LoadDocument(e.WDefaultpDocumentId);
            }
            else if (e.SourcePage != null && e.SourcePage.HasSubPages)
            {
                // Steps within the current page's sub-pages without a save check; if the page has
                // no sub-pages the event is ignored.
                e.SourcePage.GotoNextPage();
            }
        }


        #endregion

        #endregion

        #region

        private LicenseManager _licenseManager;
        /// <summary>
        /// Created on first access with this window passed in, then reused for every later call
        /// such as CheckLicensing and the expiry warning.
        /// </summary>
        public LicenseManager LicenseManager
        {
            get
            {
                if (_licenseManager == null)
                {
                    _licenseManager = new LicenseManager(this);
                }
                return _licenseManager;
            }
        }

        #endregion

        #region

        private ContextMenu _positionResource;

        private System.Windows.Point _dragStartPoint;

        private DelegateCommand<PageRequest> _printEmptyPageCommand;

        private DelegateCommand<PageRequest> _printPdfPageCommand;

        private DelegateCommand<PageRequest> _printAllPagesCommand;

        #endregion

        #region

        /// <summary>
        /// Plays start and end sound
        /// </summary>
        /// <param name="isStartSound">True if start sound should be played, otherwise end sound will be played</param>
        private void PlayWav(bool isStartSound)
        {
            var settingsManager = WpSettingsManager.GetWpSettingsManager();
            // The default "True" is written with invariant culture, so a missing setting means the
            // sound is on.
            var setting = settingsManager.GetGlobalSetting("IS_START_END_SOUND_ACTIVATED", true.ToString(CultureInfo.InvariantCulture));
            // An unparsable value yields null, which GetValueOrDefault turns into false, so the
            // sound stays off; a stored "False" also returns early.
            var isStartEndSoundActivated = setting.GetBoolValue().GetValueOrDefault();

            if (!isStartEndSoundActivated)
            {
                return;
            }

            SoundPlayer soundPlayer;
            if (isStartSound)
                soundPlayer = new SoundPlayer { Stream = Properties.Resources.wp_soft_start };
            else
                soundPlayer = new SoundPlayer { Stream = Properties.Resources.wp_soft_ende };

            // If the embedded resource yields no stream there is nothing to play.
            if (soundPlayer.Stream == null)
                return;

            // Load reads the whole sound synchronously first; Play then plays it on a separate
            // thread so window start-up is not blocked for the length of the sound.
            soundPlayer.Load();
            soundPlayer.Play();
        }

        public string UpdateUrl
        {
            get
            {
                // A null or empty configured address falls back to a built-in default update
                // address.
                if (string.IsNullOrEmpty(Properties.Settings.Default.AutoUpdateUrl))
                    return "http://update.example/updates/app16/UpdateInfo.xml";
                else
                    return Properties.Settings.Default.AutoUpdateUrl;
            }
        }

        public string RemoteTool
        {
            get
            {
                // The helper executable is looked up in the Tools subfolder next to the running
                // assembly, not in the working directory.
                var tool = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return tool + @"\Tools\ISLLightClient-xadvnet-latest.exe";
            }
        }

        public void ShowLogMsg(string message)
        {
            // Messages are shown only when the verbose level is above zero; zero or a negative
            // level suppresses them.
            if (WpSingleton.DebugVerboseLevel > 0)
            {
                SynMessageBox.Show(message);
            }
        }

        #endregion

        #region

        private bool _isForcedClosing = false;
        private GarlaLio.Windows.ProgressInfoWindow _progressWindow = null;
        /// <summary>
        /// Set during window initialization when the licence check fails.
        /// </summary>
        private bool _hasCriticalUpdate = false;
        private Holders.AuditHeader _successorUpdateInformation = null;

        #endregion

        #region

        private void WindowInitialized(object sender, EventArgs e)
        {
            // The verbose level must be set before ShowLogMsg below, which otherwise decides with
            // the previous value.
            WpSingleton.DebugVerboseLevel = Properties.Settings.Default.DebugVerboseLevel;

            ShowLogMsg("DebugVerboseLevel = " + WpSingleton.DebugVerboseLevel);

            ConntectToDb();

            // Pushes the current Mandant read-only flag into the values kept in the application
            // dictionary.
            ReadonlyHelpers.UpdateReadonlyValuesInAppDictionary(WpSingleton.Instance.IsMandantReadonly);

            // Handlers registrieren
            CommandBindings.Add(new CommandBinding(WpCommands.BackupDatabase, BackupDatabase_Executed, BackupDatabase_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.OpenWpPage, OpenWpPageExecuted, OpenWpPage_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.OpenWpDocument, OpenWpDocumentExecuted, OpenWpDocument_CanExecute));
            // Bindings with no CanExecute handler, like the close and open commands, are treated
            // by WPF as always executable.
            CommandBindings.Add(new CommandBinding(WpCommands.CloseWpDocument, CloseWpDocumentExecuted));
            CommandBindings.Add(new CommandBinding(WpCommands.CloseAllWpDocumentsButThis, CloseAllWpDocumentsButThisExecuted));
            CommandBindings.Add(new CommandBinding(WpCommands.CloseAllWpDocuments, CloseAllWpDocumentsExecuted));
            CommandBindings.Add(new CommandBinding(WpCommands.CloseProgramm, CloseProgrammExecuted));

            CommandBindings.Add(new CommandBinding(WpCommands.CreateMandant, CreateMandantExecuted, CreateMandant_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.RemoveMandant, RemoveMandantExecuted, RemoveMandant_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.OpenMandant, OpenMandantExecuted));
            CommandBindings.Add(new CommandBinding(WpCommands.CloseMandant, CloseMandantExecuted, CloseMandant_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.SaveMandantAsPdf, SaveMandantAsPdfExecuted, SaveMandantAsPdf_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.SaveMandantAsLocalDB, SaveMandantAsLocalDbExecuted, SaveMandantAsLocalDb_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.LoadMandantFromLocalDB, LoadMandantFromLocalDbExecuted, LoadMandantFromLocalDB_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.FreezeJahresabschluss, FreezeJahresabschlussExecuted, FreezeJahresabschluss_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.UnFreezeJahresabschluss, UnFreezeJahresabschlussExecuted, UnFreezeJahresabschluss_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.CreateJahresabschluss,
                                                   CreateJahresabschlussExecuted,
                                                   CreateJahresabschluss_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.OpenJahresabschluss, OpenJahresabschlussExecuted));
            CommandBindings.Add(new CommandBinding(WpCommands.RemoveJahresabschluss,
                                                   RemoveJahresabschlussExecuted,
                                                   RemoveJahresabschluss_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.CreateManagementLetter, CreateManagementLetterExecuted, CreateManagementLetter_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.CreateHinweiseFolgepruefungen, CreateHinweiseFolgepruefungenExecuted, CreateHinweiseFolgepruefungen_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.GenerateReportCommand, GenerateReportCommandExecuted, GenerateReportCommandCanExecute));


            // Presets, global documents and accounting data all open through the same Executed
            // handler and differ only in when they are enabled.
            CommandBindings.Add(new CommandBinding(WpCommands.OpenPreset, OpenWpDocumentExecuted, OpenPreset_CanExecute));
            CommandBindings.Add(new CommandBinding(WpCommands.OpenGlobal, OpenWpDocumentExecuted, OpenGlobal_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.OpenAccountingDataCommand, OpenWpDocumentExecuted, AccountingModuleActive_CanExecute));

            CommandBindings.Add(new CommandBinding(WpCommands.EditAccountingDataCommand, this.EditAccountingDataCommand_Executed));



            InputGestureCollection inputs = new InputGestureCollection();
            // A Ctrl gesture made of a five-key sequence; the command object exists only here, so
            // this gesture is its only trigger.
            inputs.Add(new MultiKeyGesture(new List<Key>() { Key.N, Key.O, Key.D, Key.A, Key.U }, ModifierKeys.Control));
            RoutedUICommand command = new RoutedUICommand("ExpertMode", "ExpertMode", typeof(MainWindow), inputs);
            CommandBindings.Add(new CommandBinding(command, ExpertCommandExecute));

            InputGestureCollection inputsGc = new InputGestureCollection();
            // Ctrl with the keys G then C runs the garbage-collection handler.
            inputsGc.Add(new MultiKeyGesture(new List<Key>() { Key.G, Key.C }, ModifierKeys.Control));
            RoutedUICommand commandGc = new RoutedUICommand("StartGC", "StartGC", typeof(MainWindow), inputsGc);
            CommandBindings.Add(new CommandBinding(commandGc, StartGCCommandCommandExecute));


            if (Properties.Settings.Default.IsTerminalServer)
            {
                //Verberge Checkin/Checkout Menüpunkt in Terminalserverbetrieb
                miCheckoutCheckin.Visibility = Visibility.Collapsed;
                //Verberge Datenbankeinstellungen Menüpunkt in Terminalserverbetrieb
                miDatenbankeinstellungen.Visibility = Visibility.Collapsed;
                // The database backup menu item is hidden in terminal server mode as well.
                miDatenbankBackup.Visibility = Visibility.Collapsed;
            }

            //Defaultmodus ist Einzelmodus
            WpSingleton.Instance.CurrentMode = Mode.Einzel;

            //Mustervorlagen im Rahmen der Auswahl aufsetzen
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Builds the sample-template menu from the files in the Vorlagen\Mustervorlagen folder
            // beside the executable.
            CreateMenuItemsFromFiles(miMustervorlagen, (location + @"\Vorlagen\Mustervorlagen"));

            //Startet Aktualisierungscheck
            var workerUpdate = new BackgroundWorker();
            workerUpdate.DoWork += RunUpdateDoWork;
            workerUpdate.RunWorkerCompleted += RunUpdateRunWorkerCompleted;
            workerUpdate.WorkerReportsProgress = true;
            // The update check runs on a worker thread while initialization continues; its
            // completion handler runs after the licence check below may already have finished.
            workerUpdate.RunWorkerAsync();

            // Lizenz überprüfen
            LicenseManager.CheckLicensing();
            if (!WpSingleton.IsLicenseOk)
            {
                // A failed licence does not stop initialization here; the flag is set and the rest
                // of the setup still runs.
                _isForcedClosing = true;
            }
            // The numbers module's menu (Buchungsdaten, Vorjahr, ...) is open only with its licence,
            // from the start and not only after a client was opened.
            EnableMainMenuItemsByPermissions();

            // Prüft ob ein lizensiertes Ablaufdatum in Bälde bevorsteht
            LicenseManager.ShowMessageIfLicenseExpiresSoon();


            // Dokumentsessions bereinigen
            DocumentSessionHelper.CleanDocumentSessions();
        }

        private void FocusToFixMenu(object sender, RoutedEventArgs e)
        {
            // ConfirmCurrent is made focusable only long enough to take keyboard focus, then reset
            // so it cannot be focused by tabbing or clicking.
            ConfirmCurrent.Focusable = true;
            ConfirmCurrent.Focus();
            ConfirmCurrent.Focusable = false;
        }

        #endregion

        #region


        private void GenerateReportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reports need a full, non-demo licence and an open Mandant.
            e.CanExecute = WpSingleton.IsLicenseOk && !WpSingleton.IsDemoLicense && WpSingleton.Instance.IsMandantOpened;
        }

        private void GenerateReportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter names the report; a binding without a parameter would throw on
            // ToString here.
            PrintReport(e.Parameter.ToString());
        }

        #endregion







        private IEnumerable<WpDocument> _currentWpDocuments;

        private IEnumerable<WpFormalfeld> _currentWpFormalfelder;

        private void SaveMandantAsPdf_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The && chain stops before reading CurrentJahresabschluss when no Mandant is open, so
            // a missing year-end record is not touched.
            e.CanExecute = WpSingleton.IsLicenseOk && !WpSingleton.IsDemoLicense && WpSingleton.Instance.IsMandantOpened && !WpSingleton.Instance.CurrentJahresabschluss.IsLocked;
        }

        private void SaveMandantAsPdfExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Repeats the demo rule from CanExecute so any call under a demo licence shows a
            // message instead of exporting.
            if (WpSingleton.IsDemoLicense)
            {
                SynMessageBox.Show("Diese Funktion steht in der Demoversion nicht zur Verfügung. Die Funktion ist nur mit einer Vollversion von wp-soft möglich.", "Funktion nicht aktiv", SynMessageBoxButtons.OK, SynMessageBoxIcons.Info);
                return;
            }

            var printPdfContent = new DialogPrintPdf();
            // Exports the PDFs under the current Mandant's name.
            printPdfContent.PrintPdfs(WpSingleton.Instance.CurrentMandant.MandantName);
        }

        private void SaveMandantAsLocalDb_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Saving to a local database is enabled under exactly the same conditions as the PDF
            // export.
            SaveMandantAsPdf_CanExecute(sender, e);
        }

        private void SaveMandantAsLocalDbExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (WpSingleton.IsDemoLicense)
            {
                SynMessageBox.Show("Diese Funktion steht in der Demoversion nicht zur Verfügung. Die Funktion ist nur mit einer Vollversion von wp-soft möglich.", "Funktion nicht aktiv", SynMessageBoxButtons.OK, SynMessageBoxIcons.Info);
                return;
            }


            // The backup manager decides when to call these: cancel saves all open pages, and
            // closing reloads data, rebuilds the menu and moves focus.
            Action cancel = () =>
                          {
                              this.SaveAllPages(true);
                          };
            Action closing =
                () =>
                {
                    this.RefreshAll();
                    this.RefreshMenu();
                    this.FocusToFixMenu(null, new RoutedEventArgs());
                };
            // Resolved from the service locator on each call rather than injected.
            IDataBackupManager databackupManager = ServiceLocator.Current.GetInstance<IDataBackupManager>();
            databackupManager.ShowSaveDb(WpSingleton.Instance.CurrentJahresabschluss, cancel, closing);
        }


        private void LoadMandantFromLocalDB_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Loading is allowed only while no Mandant is open and has no licence check here; the
            // demo case is caught in the Executed handler.
            e.CanExecute = !WpSingleton.Instance.IsMandantOpened;
        }

        private void LoadMandantFromLocalDbExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (WpSingleton.IsDemoLicense)
            {
                SynMessageBox.Show("Diese Funktion steht in der Demoversion nicht zur Verfügung. Die Funktion ist nur mit einer Vollversion von wp-soft möglich.", "Funktion nicht aktiv", SynMessageBoxButtons.OK, SynMessageBoxIcons.Info);
                return;
            }

            IDataBackupManager databackupManager = ServiceLocator.Current.GetInstance<IDataBackupManager>();
            // After loading, the menu is rebuilt and focus is moved to ConfirmCurrent.
            databackupManager.ShowLoadDb(() =>
            {
                this.RefreshMenu();
                this.FocusToFixMenu(null, new RoutedEventArgs());
            });
        }

        private void UnFreezeJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unfreezing needs a licence, an open, unlocked and currently frozen Jahresabschluss,
            // and a Mandant that is not read-only.
            e.CanExecute = WpSingleton.IsLicenseOk && WpSingleton.Instance.IsMandantOpened && !WpSingleton.Instance.CurrentJahresabschluss.IsLocked && WpSingleton.Instance.IsJapFreezed && !WpSingleton.Instance.IsMandantReadonly;
        }

        private void UnFreezeJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var wind = new FreezingWindow(WindowMode.UnFreeze);
            var model = new FreezingWindowViewModel(wind, WpSingleton.Instance.CurrentJahresabschluss);

            wind.DataContext = model;
            var result = wind.ShowDialog();
            // Only an explicit true dialog result acts; false or null leaves the record unchanged.
            if (result.HasValue && result.Value)
            {
                WpSingleton.Instance.CurrentJahresabschluss.IsFreezed = false;
                // The log takes the user name entered in the dialog, and its description puts the
                // OS account name in brackets before the reason, for example "[user1] correction".
                var loggingEntry = new Logging() { UserName = model.UserName, Description = "[" + System.Environment.UserName + "] " + model.Reason, ActionType = "UNFREEZED" };
                this.SaveCurrentJahresabschluss(loggingEntry);
            }
        }

        private void FreezeJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mirrors the unfreeze rules, except that the Jahresabschluss must not be frozen yet.
            e.CanExecute = WpSingleton.IsLicenseOk && WpSingleton.Instance.IsMandantOpened && !WpSingleton.Instance.CurrentJahresabschluss.IsLocked && !WpSingleton.Instance.IsJapFreezed && !WpSingleton.Instance.IsMandantReadonly;
        }

        private void FreezeJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var wind = new FreezingWindow(WindowMode.Freeze);
            var model = new FreezingWindowViewModel(wind, WpSingleton.Instance.CurrentJahresabschluss);
            wind.DataContext = model;
            var result = wind.ShowDialog();
            if (result.HasValue && result.Value)
            {
                WpSingleton.Instance.CurrentJahresabschluss.IsFreezed = true;
                // Unlike unfreezing, the log records the OS account name and a fixed description.
                var loggingEntry = new Logging() { UserName = Environment.UserName, Description = "Freezed by user", ActionType = "FREEZED" };
                this.SaveCurrentJahresabschluss(loggingEntry);
            }
        }

        /// <summary>
        /// Writes the current Jahresabschluss, plus an optional log entry, through a short-lived
        /// database context and then rebuilds the menu; if there is no current record, nothing is
        /// saved and the menu is not refreshed.
        /// </summary>
        private void SaveCurrentJahresabschluss(Logging logging)
        {
            if (WpSingleton.Instance.CurrentJahresabschluss != null)
            {
                // A separate context opened with the shared context's connection string is
                // disposed after this single save.
                using (var context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {

                    context.Attach(WpSingleton.Instance.CurrentJahresabschluss);
                    if (logging != null)
                    {
                        // The foreign key is set before attaching, so the log entry is linked to
                        // this Jahresabschluss in the same SaveChanges call.
                        logging.JahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                        context.Attach(logging);
                    }
                    
                    context.SaveChanges();
                }

                // Rebuilding the menu re-evaluates the freeze and unfreeze availability after the
                // flag has changed.
                this.RefreshMenu();
            }
        }
    }
}
