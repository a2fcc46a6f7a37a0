/*
 * Holds the program-wide state in one lazily created instance: the open Mandant and annual
 * statement, the current mode with its labels, license and module flags, and cached results such
 * as whether every account is allocated. Connection strings are built from user settings with
 * fallback defaults, and the instance's DbContext carries that string; many queries open a
 * short-lived WpSoftDatabase from it and dispose it at once. Static helpers use SQL Server
 * Management Objects to list, attach, shrink and detach databases, and show a message box when a
 * step fails. Lazily filled values are cleared by ResetNullableFlags and RefreshAccountingState,
 * so they are recomputed after the open statement or its accounts change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using log4net;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using Unity;
using Unity.ServiceLocation;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using WpSoft.Properties;
using Settings = WpSoft.Properties.Settings;
using GarlaLio.WpSettings;

namespace GarlaLio
{
    sealed partial class WpSingleton : INotifyPropertyChanged
    {
        public const string Shortname = "wp-soft";
        /// <summary>
        /// Built at compile time from Shortname, so changing Shortname changes both long names.
        /// </summary>
        public const string Longname = Shortname + " © 20.1 Jahresabschlussprüfung";
        public const string LongnameConsolidated = Shortname + " © 20.1 Konzernabschlussprüfung";
        public const string RumpfGj = "Rumpf-Gj.";
        public const string WpSoftMainProcessName = "WpSoft";
        public const int oldMaxMemberCount = 6;
        public const int MaxMemberCount = 25;
        public const string DefaultCurrency = "€";
        public const string SQL_EXPRESS = "SQLEXPRESS";
        /// <summary>
        /// Composite format for amounts: two digit placeholders before the decimal point give at
        /// least two integer digits, so 1234.5 formats as "1,234.50" with invariant separators (or
        /// "1.234,50" under a German culture), and 5 formats as "05.00".
        /// </summary>
        public const string EuroFormatMask = "{0:0,0.00}";
        public static Assembly CurrentAssembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// One logger for the whole class, named after the declaring type found by reflection.
        /// </summary>
        static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Volatile so that a thread reading the instance without taking the lock sees it only once
        /// its constructor has finished.
        /// </summary>
        static volatile WpSingleton _instance;
        static readonly object SyncRoot = new Object();
        /// <summary>
        /// Fallback timeout in seconds, used whenever the DatabaseConnectionTimeout setting cannot
        /// be read.
        /// </summary>
        public static int CommandTimeout = 120;
        static string _rootDirectory = string.Empty;
        static int _databaseConnectionTimeout = CommandTimeout;
        public static readonly IUnityContainer Container = new UnityContainer();
        /// <summary>
        /// Starts 200 ms in the past, so a DoEventsIfDue call made after type initialization is
        /// already due.
        /// </summary>
        static DateTime _lastDoEventsCheck = DateTime.Now.AddMilliseconds(-200);

        public GarlaLio.WpSoftDbType ServerDbType =
            GarlaLio.WpSoftDbType.WithoutJournalEntries;

        public GarlaLio.WpSoftDbType ClientDbType =
            GarlaLio.WpSoftDbType.WithoutJournalEntries;

        static bool _updateRequired = false;
        /// <summary>
        /// Regular expression from the security settings; GetDatabaseNames keeps only database
        /// names that match it.
        /// </summary>
        public static string DbNamePattern = SecurityProperties.Default.wpSoftDbPattern;
        public static string HeaderNumberPattern = SecurityProperties.Default.wpSoftHeaderNumberPattern;
        public static string ReportLongDatePattern = @"%d. %D %Y";

        private TemplateConfig _currentTemplateConfig;
        private Mandant _currentMandant;
        private Jahresabschluss _currentJahresabschluss;
        private Jahresabschluss _jahresabschlussForAccounting;
        private bool? _isGrundsatzfragenFinished;
        private bool? _isGrundsatzfragenBvFinished;
        private bool? _isAllAccountsAllocated;
        private bool? _isAllPreviousAccountsAllocated;
        private WpSoftDatabase _dbContext;
        private string _currency;
        private bool? _justify;
        private bool _isMandantReadonly;
        private RessourceItem _ressourceItem;

        /// <summary>
        /// Runs once, from Instance; every current-selection property starts empty, and the
        /// template config is loaded lazily on its first read.
        /// </summary>
        private WpSingleton()
        {
            this.CurrentMandant = null;
            this.CurrentJahresabschluss = null;
            this.JahresabschlussForAccounting = null;
            this.CurrentTemplateConfig = null;

            // Builds the shared DbContext from the current settings; this may also rewrite an
            // unknown ConnectionType setting to Server and save it.
            this.InitializeDbContext();

            this.InitializeContainer();
        }

        /// <summary>
        /// Creates the long-lived context whose ConnectionString most other members copy into their
        /// own short-lived contexts.
        /// </summary>
        private void InitializeDbContext()
        {
            var connectionString = this.BuildCurrentConnectionString();
            var db = new WpSoftDatabase(connectionString);
            // Timeout comes from the settings, or 120 seconds when the setting cannot be read.
            db.CommandTimeout = WpSingleton.DatabaseConnectionTimeout;
            // Callers open their own connections with the string DbContext hands out.
            db.SetConnectionString(connectionString);

            this.DbContext = db;
        }

        /// <summary>
        /// Registers one event aggregator in the static container and makes the container the
        /// global service locator, so ServiceLocator lookups resolve through it. Runs once, since
        /// only the singleton constructor calls it.
        /// </summary>
        private void InitializeContainer()
        {
            Container.RegisterInstance<IEventAggregator>(new EventAggregator());

            CommonServiceLocator.IServiceLocator serviceLocator = new UnityServiceLocator(Container);
            ServiceLocator.SetLocatorProvider(() => serviceLocator);
        }

        /// <summary>
        /// Cut-off dates used for comparisons; each read builds a new midnight DateTime, so callers
        /// compare against dates, not times of day.
        /// </summary>
        public DateTime ValidFrom20161231 => new DateTime(2016, 12, 31);
        public DateTime ValidFrom20171231 => new DateTime(2017, 12, 31);

        public DateTime ValidTo20171230 => new DateTime(2017, 12, 30);
        public DateTime ValidTo20171231 => new DateTime(2017, 12, 31);
        public DateTime ValidTo20180101 => new DateTime(2018, 1, 1);
        public DateTime ValidTo20181230 => new DateTime(2018, 12, 30);

        public DateTime ValidFrom20171215 => new DateTime(2017, 12, 15);
        public DateTime ValidFrom20181231 => new DateTime(2018, 12, 31);
        /// <summary>
        /// ValidTo20171214 and ValidFrom20171215 meet without a gap, so a date falls on exactly one
        /// side: 2017-12-14 is still "to", 2017-12-15 already "from".
        /// </summary>
        public DateTime ValidTo20171214 => new DateTime(2017, 12, 14);

        /// <summary>
        /// Same split as the pair above: PS470ValidTo ends on 2017-12-14, and PS470ValidFrom starts
        /// the next day.
        /// </summary>
        public DateTime PS470ValidTo => new DateTime(2017, 12, 14);
        public DateTime PS470ValidFrom => new DateTime(2017, 12, 15);

        /// <summary>
        /// The optional range runs from 2009-12-15 to 2016-12-30, and IsaMandatoryFrom begins one
        /// day after that range ends.
        /// </summary>
        public DateTime IsaValidFrom => new DateTime(2009, 12, 15);
        public DateTime IsaValidTo => new DateTime(2016, 12, 30);
        public DateTime IsaMandatoryFrom => new DateTime(2017, 12, 31);

        /// <summary>
        /// Static, unlike the dates above, so they can be read without the instance.
        /// </summary>
        public static DateTime NewGroessenklassenLimitsOptionalFrom => new DateTime(2021, 12, 30);
        public static DateTime NewGroessenklassenLimitsMandatoryFrom => new DateTime(2024, 12, 31);
        public static DateTime Kmu2024Limit => new DateTime(2024, 12, 31);

        public static DateTime NewKonzernKoM => new DateTime(2024, 12, 31);

        /// <summary>
        /// Label that switches with IsDmsModuleActive; reading it can create the singleton, because
        /// IsDmsModuleActive reads Instance.
        /// </summary>
        public static string Statement
        {
            get
            {
                return WpSingleton.IsDmsModuleActive ? WpSingleton.StatementDms : WpSingleton.StatementRegular;
            }
        }

        private const string StatementRegular = "Stellungnahme und AP-Verweis";
        private const string StatementDms = "Begründungsfenster (inkl. Dateianhänge)";

        /// <summary>
        /// Same switch as Statement: the longer label is chosen when IsDmsModuleActive is true.
        /// </summary>
        public static string PreliminaryAudit
        {
            get
            {
                return WpSingleton.IsDmsModuleActive
                    ? WpSingleton.PreliminaryAuditDms
                    : WpSingleton.PreliminaryAuditRegular;
            }
        }

        private const string PreliminaryAuditRegular = "Aufbauprüfung";
        private const string PreliminaryAuditDms = "Aufbauprüfung (inkl. Dateianhänge)";

        /// <summary>
        /// Same switch as Statement and PreliminaryAudit.
        /// </summary>
        public static string FunctionalTest
        {
            get
            {
                return WpSingleton.IsDmsModuleActive
                    ? WpSingleton.FunctionalTestDms 
                    : WpSingleton.FunctionalTestRegular;
            }
        }

        private const string FunctionalTestRegular = "Funktionstests";
        private const string FunctionalTestDms = "Funktionstests (inkl. Dateianhänge)";

        /// <summary>
        /// Last write date of the executing assembly's file in the current culture's short date
        /// format; empty when the assembly has no file location or reading fails.
        /// </summary>
        public static string ReleaseDate
        {
            get
            {
                return WpSingleton.GetAssemblyInfo(Enums.AssemblyInfos.ReleaseDate);
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                return WpSingleton.GetAssemblyInfo(Enums.AssemblyInfos.AssemblyVersion);
            }
        }

        /// <summary>
        /// Product name from the file version resource of the assembly file, not the assembly's
        /// simple name.
        /// </summary>
        public static string AssemblyName
        {
            get
            {
                return WpSingleton.GetAssemblyInfo(Enums.AssemblyInfos.AssemblyName);
            }
        }

        /// <summary>
        /// Captured from the process's current directory on the first read and cached, so later
        /// changes of the current directory do not affect it.
        /// </summary>
        public static string RootDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(_rootDirectory))
                {
                    _rootDirectory = Environment.CurrentDirectory;
                }

                return _rootDirectory;
            }
        }

        /// <summary>
        /// Setting value, or a built-in default when the setting is empty; the other *DefaultName,
        /// *DefaultUser and *DefaultPassword properties below follow the same fallback rule.
        /// </summary>
        public static string InstanceDefaultName
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.InstanceDefaultName)
                    ? Settings.Default.InstanceDefaultName
                    : @"srvdms";
            }

            set { }
        }

        public static string DatabaseDefaultName
        {
            get
            {
                return !string.IsNullOrEmpty(GarlaLio.Properties.Settings.Default.DatabaseName)
                    ? GarlaLio.Properties.Settings.Default.DatabaseName
                    : "db_SampleClient_Prod1";
            }

            set { }
        }

        public static string DatabaseDefaultUser
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.DatabaseDefaultUser)
                    ? Settings.Default.DatabaseDefaultUser
                    : "sa";
            }

            set { }
        }

        public static string DatabaseDefaultPassword
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.DatabaseDefaultPassword)
                    ? Settings.Default.DatabaseDefaultPassword
                    : "YOUR_DB_PASSWORD";
            }

            set { }
        }

        /// <summary>
        /// With UseLocalInstance the setting is returned as it is, even when empty; otherwise the
        /// name is built as MACHINE\SQLEXPRESS2013, with "localhost" standing in for an empty
        /// machine name.
        /// </summary>
        public static string LocalInstanceDefaultName
        {
            get
            {
                if (Settings.Default.UseLocalInstance)
                {
                    return Settings.Default.LocalInstanceDefaultName;
                }
                else if (!string.IsNullOrEmpty(Environment.MachineName))
                {
                    return Environment.MachineName + @"\SQLEXPRESS2013";
                }
                else
                {
                    return "localhost" + @"\SQLEXPRESS2013";
                }
            }
        }

        /// <summary>
        /// Empty when no alternate instance is configured; ConnectToServer then never picks the
        /// alternate credentials.
        /// </summary>
        public static string Instance2DefaultName
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.InstanceAlt2DefaultName)
                    ? Settings.Default.InstanceAlt2DefaultName
                    : "";
            }
        }

        public static string Database2DefaultName
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.DatabaseAlt2DefaultName)
                    ? Settings.Default.DatabaseAlt2DefaultName
                    : "db_SampleClient_Prod1";
            }
        }

        public static string Database2DefaultUser
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.DatabaseAlt2DefaultUser)
                    ? Settings.Default.DatabaseAlt2DefaultUser
                    : "sa";
            }
        }

        public static string Database2DefaultPassword
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.DatabaseAlt2DefaultPassword)
                    ? Settings.Default.DatabaseAlt2DefaultPassword
                    : "YOUR_DB_PASSWORD";
            }
        }

        public static string TemplateDirectory
        {
            get
            {
                return !string.IsNullOrEmpty(Settings.Default.TemplateDirectory)
                    ? Settings.Default.TemplateDirectory
                    : @"Z:/jap-templates/jap-pru-ind/";
            }
        }

        /// <summary>
        /// Each read goes back to the settings and caches the result; if the settings throw, the
        /// error is logged and CommandTimeout (120 unless changed) is returned.
        /// </summary>
        public static int DatabaseConnectionTimeout
        {
            get
            {
                try
                {
                    _databaseConnectionTimeout = Settings.Default.DatabaseConnectionTimeout;
                }
                catch (Exception ex)
                {
                    _databaseConnectionTimeout = CommandTimeout;
                    Logger.Error(ex);
                }

                return _databaseConnectionTimeout;
            }

            set
            {
                _databaseConnectionTimeout = value;
            }
        }

        /// <summary>
        /// Read fresh from the settings on every access; a failing read is logged and counts as
        /// false.
        /// </summary>
        public static bool UpdateRequired
        {
            get
            {
                try
                {
                    _updateRequired = Settings.Default.UpdateRequired;
                }
                catch (Exception ex)
                {
                    _updateRequired = false;
                    Logger.Error(ex);
                }

                return _updateRequired;
            }
        }

        public static bool IsLicenseOk { get; set; }

        public static bool IsDemoLicense { get; set; }

        public static bool IsDatevModuleActive { get; set; }

        public static bool IsMusterberichtModuleActive { get; set; }

        public static bool IsKonzernModuleActive { get; set; }

        /// <summary>
        /// True when either Konzern module license flag is set, regardless of the mode currently
        /// chosen.
        /// </summary>
        public bool IsKonzernModusActiveIdwPsOrIsaDe
        {
            get { return IsKonzernModuleActive || IsDmsKonzernModuleActive; }
        }

        /// <summary>
        /// Same result as IsKonzernModusActive: true only in Konzern mode.
        /// </summary>
        public bool IsKonzernModusActiveIsNotIdwPs
        {
            get { return this.CurrentMode == Constants.Mode.Konzern ? true : false; }
        }

        /// <summary>
        /// True only when the open statement has a predecessor whose Stichtag is on or before 31
        /// Dec 2023, for example 2023-12-31 gives true and 2024-06-30 gives false; with no open
        /// statement or no predecessor id it is false.
        /// </summary>
        public bool IsKonzernModusActiveAlt
        {
            get
            {
                if (this.CurrentJahresabschluss != null)
                {
                    if (this.CurrentJahresabschluss.PreviousJahresabschlussId != null)
                    {
                        // Loads the predecessor through the shared DbContext rather than a
                        // short-lived context.
                        var previousJahresabschluss = this.DbContext.Jahresabschlusses.Find((Guid)CurrentJahresabschluss.PreviousJahresabschlussId);
                        DateTime zugangsjahr2024KleinKonzern = new DateTime(Convert.ToInt32("2023"), 12, 31);
                        return previousJahresabschluss.Stichtag.Value.Date <= zugangsjahr2024KleinKonzern.Date;
                    }
                }

                return false;
            }
        }

        public bool IsKonzernModusActive
        {
            get
            {
                return this.CurrentMode == Constants.Mode.Konzern;
            }
        }

        public bool IsKonzernModusInactive
        {
            get { return this.CurrentMode == Constants.Mode.Einzel; }
        }

        /// <summary>
        /// Needs an open annual statement and a mode ordered after None in the enum.
        /// </summary>
        public bool IsBaseMenuVisible
        {
            get
            {
                if (this.CurrentJahresabschluss != null)
                {
                    return this.CurrentMode > Constants.Mode.None;
                }
                return false;
            }
        }

        private Constants.Mode _currentMode;

        /// <summary>
        /// Setting a new value also sets the singular and plural labels: Einzel gets the
        /// annual-statement labels and any other mode the group-statement labels. The labels stay
        /// null until the mode first changes from the field's default value.
        /// </summary>
        public Constants.Mode CurrentMode
        {
            get
            {
                return _currentMode;
            }
            set
            {
                // Setting the same value again raises no notifications and leaves the labels as
                // they are.
                if (_currentMode != value)
                {
                    _currentMode = value;

                    if (_currentMode == Constants.Mode.Einzel)
                    {
                        this.CurrentModeLabel = "Jahresabschluss";
                        this.CurrentModeLabelPlural = "Jahresabschlüsse";
                    }
                    else
                    {
                        this.CurrentModeLabel = "Konzernabschluss";
                        this.CurrentModeLabelPlural = "Konzernabschlüsse";
                    }

                    // Only the two labels are announced; bindings on the labels update, and the
                    // label setters are private, so the mode is the only way to change them.
                    this.RaisePropertyChanged(nameof(this.CurrentModeLabel));
                    this.RaisePropertyChanged(nameof(this.CurrentModeLabelPlural));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given property name on this instance.
        /// </summary>
        public void RaisePropertyChanged(string info)
        {
            // Copying the delegate first keeps a handler removed on another thread between the
            // null check and the call from causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs propertyChangedArgs = new PropertyChangedEventArgs(info);

                handler(this, propertyChangedArgs);
            }
        }

        private string _currentModeLabel;

        public string CurrentModeLabel
        {
            get
            {
                return this._currentModeLabel;
            }
            private set
            {
                this._currentModeLabel = value;
            }
        }

        private string _currentModeLabelPlural;

        public string CurrentModeLabelPlural
        {
            get
            {
                return this._currentModeLabelPlural;
            }
            private set
            {
                this._currentModeLabelPlural = value;
            }
        }

        /// <summary>
        /// True with a valid demo license, or when IsMusterberichtActive holds (an open Mandant and
        /// statement, the module flag set, and not Konzern mode). Reading it can create the
        /// singleton.
        /// </summary>
        public static bool IsDmsModuleActive
        {
            get
            {
                return (
                    (IsLicenseOk && IsDemoLicense)
                    || Instance.IsMusterberichtActive);
            }
        }

        public static bool IsDmsBaseModuleActive { get; set; }

        public static bool IsDmsKonzernModuleActive { get; set; }

        public static bool IsAttachmentModuleActive { get; set; }

        private DateTime _lastGarbageCollection;

        public bool IsClosing { get; set; }

        public bool IsEbpMode { get; set; }

        public bool IsPresetEditMode { get; set; }

        public DateTime LastGarbageCollection
        {
            get { return _lastGarbageCollection; }
            set
            {
                _lastGarbageCollection = value;
            }
        }

        public static bool IsExpertMode { get; set; }

        public static int DebugVerboseLevel { get; set; }

        /// <summary>
        /// Every read builds a new context for the server connection type; the caller holds that
        /// instance.
        /// </summary>
        public WpSoftDatabase DbServerContext
        {
            get
            { 
                // Like DbContext, it hands out its connection string: callers open their own connections with it.
                var connectionString = this.BuildConnectionStringFor(Enums.ConnectionType.Server);
                var db = new WpSoftDatabase(connectionString);
                db.SetConnectionString(connectionString);
                return db;
            }
        }

        /// <summary>
        /// Every read builds a new context aimed at this machine's SQLEXPRESS2013 instance; the
        /// caller holds that instance.
        /// </summary>
        public WpSoftDatabase DbClientContext
        {
            get
            {
                // Like DbContext, it hands out its connection string: callers open their own connections with it.
                var connectionString = this.BuildConnectionStringFor(Enums.ConnectionType.Client);
                var db = new WpSoftDatabase(connectionString);
                db.SetConnectionString(connectionString);
                return db;
            }
        }

        /// <summary>
        /// Opens the connection when it is neither open nor connecting, then reports whether it now
        /// is. For a null context or connection every ?. yields null: the open is skipped and the
        /// final comparison gives false. Any exception is logged and also gives false.
        /// </summary>
        public static bool TestConnection(WpSoftDatabase conn)
        {
            try
            {
                if ((conn?.Connection)?.State != ConnectionState.Open &&
                    (conn?.Connection)?.State != ConnectionState.Connecting)
                {
                    ((IDbConnection)conn?.Connection)?.Open();
                }

                return (conn?.Connection)?.State == ConnectionState.Open ||
                       (conn?.Connection)?.State == ConnectionState.Connecting;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check inside it keeps two racing threads from each constructing one.
        /// </summary>
        public static WpSingleton Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new WpSingleton();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Maps the requested kind of assembly information to a string; unknown kinds and any
        /// exception give an empty string, and exceptions are logged.
        /// </summary>
        private static string GetAssemblyInfo(Enums.AssemblyInfos assemblyInfo)
        {
            var result = string.Empty;
            try
            {
                string location;
                switch (assemblyInfo)
                {
                    case Enums.AssemblyInfos.AssemblyName:
                        location = CurrentAssembly.Location;
                        if (!string.IsNullOrEmpty(location))
                        {
                            result = FileVersionInfo.GetVersionInfo(location).ProductName;
                        }
                        break;
                    case Enums.AssemblyInfos.AssemblyVersion:
                        result = CurrentAssembly.GetName().Version.ToString();
                        break;
                    case Enums.AssemblyInfos.ReleaseDate:
                        location = CurrentAssembly.Location;
                        if (!string.IsNullOrEmpty(location))
                        {
                            var fileInfo = new FileInfo(location);
                            var lastWriteTime = fileInfo.LastWriteTime;
                            result = lastWriteTime.ToShortDateString();
                        }
                        break;
                    default:
                        result = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Connects to InstanceDefaultName with the default credentials and only the catalog chosen
        /// by the caller, whatever connection type is configured. Timeout as in
        /// InitializeDbContext.
        /// </summary>
        public static WpSoftDatabase CreateDbContext(string databaseName)
        {
            var efCs = new[] {
                "Data Source=", InstanceDefaultName,
                ";Initial Catalog=", databaseName,
                ";User ID=", DatabaseDefaultUser,
                ";Password=", DatabaseDefaultPassword,
                ";"
            };

            var efConStr = string.Concat(efCs);
            var result = new WpSoftDatabase(efConStr);
            result.CommandTimeout = DatabaseConnectionTimeout;

            return result;
        }

        /// <summary>
        /// Joins the four values as "Data Source=…;Initial Catalog=…;User ID=…;Password=…;" without
        /// quoting, so none of them may contain a semicolon.
        /// </summary>
        public static string BuildConnectionString(string dataSource, string catalog, string user, string password)
        {
            var array = new[] {
                "Data Source=", dataSource,
                ";Initial Catalog=", catalog,
                ";User ID=", user,
                ";Password=", password,
                ";"
            };

            return string.Concat(array);
        }

        /// <summary>
        /// Only Server and Client have contexts here; Local, File and any other type give null,
        /// which TestDatabaseConnection reports as a failure.
        /// </summary>
        public WpSoftDatabase GetDbContext(Enums.ConnectionType connectionType)
        {
            if (connectionType == Enums.ConnectionType.Server)
            {
                return this.DbServerContext;
            }

            if (connectionType == Enums.ConnectionType.Client)
            {
                return this.DbClientContext;
            }

            return null;
        }

        /// <summary>
        /// Picks the connection type in order of precedence: UseLocalInstance wins, then the saved
        /// ConnectionType string compared exactly and case-sensitively with the enum names. Any
        /// other value, for example "server" in lower case or an empty string, falls back to Server
        /// and writes "Server" back to the settings.
        /// </summary>
        public string BuildCurrentConnectionString()
        {
            Enums.ConnectionType connectionType;
            if (Settings.Default.UseLocalInstance)
            {
                connectionType = Enums.ConnectionType.Local;
            }
            else if (string.Equals(GarlaLio.Properties.Settings.Default.ConnectionType, Enums.ConnectionType.Server.ToString()))
            {
                connectionType = Enums.ConnectionType.Server;
            }
            else if (string.Equals(GarlaLio.Properties.Settings.Default.ConnectionType, Enums.ConnectionType.Client.ToString()))
            {
                connectionType = Enums.ConnectionType.Client;
            }
            else if (string.Equals(GarlaLio.Properties.Settings.Default.ConnectionType, Enums.ConnectionType.File.ToString()))
            {
                connectionType = Enums.ConnectionType.File;
            }
            else
            {
                connectionType = Enums.ConnectionType.Server;
                GarlaLio.Properties.Settings.Default.ConnectionType = Enums.ConnectionType.Server.ToString();
                GarlaLio.Properties.Settings.Default.Save();
            }

            return this.BuildConnectionStringFor(connectionType);
        }

        /// <summary>
        /// Chooses the data source by type: Local, File or the UseLocalInstance setting use the
        /// local instance setting, Client uses MACHINE\SQLEXPRESS2013, and anything else uses the
        /// ServerInstance setting. Catalog and credentials come from the default properties, except
        /// for the alternate server branch below.
        /// </summary>
        public string BuildConnectionStringFor(Enums.ConnectionType parameter1)
        {
            var result = string.Empty;
            string dataSource;

            // The database file (ChangeSettingsWindow's file mode) is attached to the local instance.
            if (parameter1 == Enums.ConnectionType.Local || parameter1 == Enums.ConnectionType.File || Settings.Default.UseLocalInstance)
            {
                if (!string.IsNullOrEmpty(Settings.Default.LocalInstanceDefaultUser))
                {
                    WpSingleton.DatabaseDefaultUser = Settings.Default.LocalInstanceDefaultUser;
                }

                if (!string.IsNullOrEmpty(Settings.Default.LocalInstanceDefaultPassword))
                {
                    WpSingleton.DatabaseDefaultPassword = Settings.Default.LocalInstanceDefaultPassword;
                }

                dataSource = Settings.Default.LocalInstanceDefaultName;
            }
            else if (parameter1 == Enums.ConnectionType.Client)
            {
                dataSource = Environment.MachineName + @"\SQLEXPRESS2013";
            }
            else
            {
                dataSource = GarlaLio.Properties.Settings.Default.ServerInstance;
                // An alternate server configured as ServerInstance gets its own catalog, user and
                // password. When both the ServerInstance setting and the alternate instance name
                // are empty they compare equal, so this branch is also taken.
                if (string.Equals(dataSource, WpSingleton.Instance2DefaultName))
                {
                    WpSingleton.DatabaseDefaultName = WpSingleton.Database2DefaultName;
                    WpSingleton.DatabaseDefaultUser = WpSingleton.Database2DefaultUser;
                    WpSingleton.DatabaseDefaultPassword = WpSingleton.Database2DefaultPassword;
                    WpSingleton.InstanceDefaultName = WpSingleton.Instance2DefaultName;
                    dataSource = WpSingleton.Instance2DefaultName;

                    var array = new[] {
                        "Data Source=", WpSingleton.Instance2DefaultName,
                        ";Initial Catalog=", WpSingleton.Database2DefaultName,
                        ";User ID=", WpSingleton.Database2DefaultUser,
                        ";Password=", WpSingleton.Database2DefaultPassword,
                        ";"
                    };
                    result = string.Concat(array);
                }
            }

            // Reached for every branch except the alternate server, which has already filled
            // result.
            if (string.IsNullOrEmpty(result))
            {
                var array = new[] {
                    "Data Source=", dataSource,
                    ";Initial Catalog=", WpSingleton.DatabaseDefaultName,
                    ";User ID=", WpSingleton.DatabaseDefaultUser,
                    ";Password=", WpSingleton.DatabaseDefaultPassword,
                    ";"
                };
                result = string.Concat(array);
            }

            return result;
        }

        /// <summary>
        /// Brings the database behind the string up to the schema through the migration manager;
        /// failures are logged and not rethrown, so the write test that follows reports them
        /// instead.
        /// </summary>
        private void RequestCreatetable(string connectionString)
        {
            try
            {
                using (var migrationManager = new GarlaLio.Models.MigrationManagement.MigrationManager(connectionString))
                {
                    migrationManager.Perform();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs migrations, then saves and deletes a fresh Mandant through a new context on the
        /// shared connection string; true only when both steps complete, false on any exception.
        /// The parameter is not read.
        /// </summary>
        public bool TestDatabaseWrite(bool sendMessage = false)
        {
            try
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    this.RequestCreatetable(WpSingleton.Instance.DbContext.ConnectionString);

                    Logger.InfoFormat("{0} deleted", WpSingleton.Instance.DbContext);

                    var test = new Mandant();
                    db.Save(test);
                    var responseCount = db.Delete(test);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// True only for a document whose audit strategy item has IsWesentlichJa set, and only
        /// while the accounting module is active; a null document, an inactive module or a missing
        /// item all give false.
        /// </summary>
        public bool IsAuditRequired(WpDocument wpDocument)
        {
            if (wpDocument != null)
            {
                if (this.IsAccoountingModuleActive)
                {
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        var auditStrategyItem = WpDocument.AuditStrategyItem(db, wpDocument);
                        if (auditStrategyItem != null)
                        {
                            return auditStrategyItem.IsWesentlichJa;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the cached currency and justify values, then reloads the open Mandant and
        /// statement by id from a new context and clears the cached flags, so later reads see the
        /// database's current state. If a record no longer exists Find returns null, and
        /// IsMandantOpened turns false.
        /// </summary>
        public void SyncAccountAllocations()
        {
            this.RefreshAccountingState();

            if (WpSingleton.Instance.IsMandantOpened)
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    WpSingleton.Instance.CurrentMandant = db.Mandants.Find(WpSingleton.Instance.CurrentMandant.Id);
                    WpSingleton.Instance.CurrentJahresabschluss = db.Jahresabschlusses.Find(WpSingleton.Instance.CurrentJahresabschluss.Id);
                    WpSingleton.Instance.ResetNullableFlags();
                }
            }
        }

        /// <summary>
        /// Same migrate-save-delete check as TestDatabaseWrite, but against the Server or Client
        /// connection; other types log a warning and return false.
        /// </summary>
        public bool TestDatabaseConnection(Enums.ConnectionType connectionType)
        {
            try
            {
                var context = WpSingleton.Instance.GetDbContext(connectionType);
                if (context != null)
                {
                    using (var db = new WpSoftDatabase(context.ConnectionString))
                    {
                        this.RequestCreatetable(context.ConnectionString);
                        var test = new Mandant();
                        db.Save(test);
                        var responseCount = db.Delete(test);
                        return true;
                    }
                }

                Logger.Warn("No database context for the selected connection type.");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return false;
        }

        /// <summary>
        /// The shared connection's write test, without any message.
        /// </summary>
        public bool TestDefaultDatabaseConnection()
        {
            return this.TestDatabaseWrite(false);
        }

        public Mandant CurrentMandant
        {
            get { return this._currentMandant; }
            set { this._currentMandant = value; }
        }

        public Jahresabschluss CurrentJahresabschluss
        {
            get { return this._currentJahresabschluss; }
            set { this._currentJahresabschluss = value; }
        }

        /// <summary>
        /// Falls back to CurrentJahresabschluss until a different statement is assigned; assigning
        /// null restores the fallback.
        /// </summary>
        public Jahresabschluss JahresabschlussForAccounting
        {
            get
            {
                if (this._jahresabschlussForAccounting == null)
                {
                    return this.CurrentJahresabschluss;
                }

                return this._jahresabschlussForAccounting;
            }
            set { this._jahresabschlussForAccounting = value; }
        }

        /// <summary>
        /// True when the accounting module flag is set, the Musterbericht module flag is not, and
        /// the mode is not Konzern. Needs no open Mandant, unlike the two properties below.
        /// </summary>
        public bool IsAccountingModuleOnly
        {
            get
            {
                if (IsDatevModuleActive && !IsMusterberichtModuleActive)
                {
                    return WpSingleton.Instance.IsKonzernModusActive == false;
                }

                return false;
            }
        }

        /// <summary>
        /// Requires an open Mandant and statement, the accounting module flag, and a mode other
        /// than Konzern; gates the account allocation checks below.
        /// </summary>
        public bool IsAccoountingModuleActive
        {
            get
            {
                if (WpSingleton.Instance.IsMandantOpened && IsDatevModuleActive)
                {
                    return WpSingleton.Instance.IsKonzernModusActive == false;
                }

                return false;
            }
        }

        public bool IsMusterberichtActive
        {
            get
            {
                if (WpSingleton.Instance.IsMandantOpened && IsMusterberichtModuleActive)
                {
                    return WpSingleton.Instance.IsKonzernModusActive == false;
                }

                return false;
            }
        }

        /// <summary>
        /// Clears the four lazily computed flags so each is recomputed from the database on its
        /// next read; callers run this after the open statement or its account assignments change.
        /// </summary>
        public void ResetNullableFlags()
        {
            this._isGrundsatzfragenFinished = null;
            this._isGrundsatzfragenBvFinished = null;
            this._isAllAccountsAllocated = null;
            this._isAllPreviousAccountsAllocated = null;
        }

        /// <summary>
        /// Cached after the first read until ResetNullableFlags; the computation needs an open
        /// annual statement.
        /// </summary>
        public bool IsGrundsatzfragenFinished
        {
            get
            {
                if (!this._isGrundsatzfragenFinished.HasValue)
                {
                    this._isGrundsatzfragenFinished = this.IsDocumentFinished(GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragen);
                }

                return this._isGrundsatzfragenFinished.Value;
            }
        }

        public bool IsGrundsatzfragenBvFinished
        {
            get
            {
                if (!this._isGrundsatzfragenBvFinished.HasValue)
                {
                    this._isGrundsatzfragenBvFinished = this.IsDocumentFinished(GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragenBestaetigungsvermerk);
                }

                return this._isGrundsatzfragenBvFinished.Value;
            }
        }

        /// <summary>
        /// Looks up the document created from the given default document for the open statement and
        /// asks it whether it is finished, passing a query over its form fields; no such document
        /// gives false.
        /// </summary>
        private bool IsDocumentFinished(Guid documentGuid)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                var wpDocument = db.WpDocuments.FirstOrDefault(x =>
                    x.WpDefaultDocumentId == documentGuid &&
                    x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);

                if (wpDocument != null)
                {
                    var formalfelder = db.WpFormalfelders.Where(y => y.WpDocumentId == wpDocument.Id);
                    if (wpDocument.IsFinished(formalfelder))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Computed once and cached: false unless the accounting module is active and a balance
        /// exists, otherwise the result of the current-year allocation check. The module check
        /// comes first, so with no open statement the balance is never read.
        /// </summary>
        public bool IsAllAccountsAllocated
        {
            get
            {
                if (!this._isAllAccountsAllocated.HasValue)
                {
                    this._isAllAccountsAllocated = false;
                    if (this.IsAccoountingModuleActive)
                    {
                        if (this.IsBalanceGenerated)
                        {
                            this._isAllAccountsAllocated = this.AreAllAccountsAllocated(WpSingleton.Instance.CurrentJahresabschluss, false);
                        }
                    }
                }

                return this._isAllAccountsAllocated.Value;
            }
        }

        /// <summary>
        /// Same caching and guards as IsAllAccountsAllocated, but checks only accounts that have a
        /// previous-year value.
        /// </summary>
        public bool IsAllPreviousAccountsAllocated
        {
            get
            {
                if (!this._isAllPreviousAccountsAllocated.HasValue)
                {
                    this._isAllPreviousAccountsAllocated = false;
                    if (this.IsAccoountingModuleActive && this.IsBalanceGenerated)
                    {
                        this._isAllPreviousAccountsAllocated = this.AreAllAccountsAllocated(WpSingleton.Instance.CurrentJahresabschluss, true);
                    }
                }

                return this._isAllPreviousAccountsAllocated.Value;
            }
        }

        /// <summary>
        /// True when every account of the annual statement's current (or, with previous, its
        /// previous-year) balance is assigned to a document; false without such a balance.
        /// </summary>
        public bool AreAllAccountsAllocated(Jahresabschluss jahresabschluss, bool previous)
        {
            var accounts = jahresabschluss.GetBalance(previous ? BalanceType.Previous : BalanceType.Current);
            if (accounts == null)
            {
                return false;
            }

            // Gathers the ids of this statement's accounts that have at least one assignment; the
            // set collapses accounts assigned to several documents. With accounts A, B and C, and
            // assignments only for A and C, B is missing and the result is false.
            using (var db = new WpSoftDatabase(this.DbContext.ConnectionString))
            {
                var allocatedIds = new HashSet<Guid>(
                    from assignment in db.AccountToWpDocumentAssignments
                    join account in db.Accounts on assignment.AccountId equals account.Id
                    where account.JahresabschlussId == jahresabschluss.Id
                    select assignment.AccountId);
                return accounts.All(x => allocatedIds.Contains(x.Id));
            }
        }

        /// <summary>
        /// True only when the Grundsatzfragen document is finished and every account is allocated;
        /// the allocation check is skipped when the first test fails.
        /// </summary>
        public bool IsAccoountingModuleEnabled
        {
            get
            {
                if (this.IsGrundsatzfragenFinished)
                {
                    return this.IsAllAccountsAllocated;
                }

                return false;
            }
        }

        /// <summary>
        /// True when a current or a previous-year balance exists; the previous one is queried only
        /// when the current one is missing. Needs an open annual statement.
        /// </summary>
        public bool IsBalanceGenerated
        {
            get
            {
                if (WpSingleton.Instance.CurrentJahresabschluss.GetBalance(BalanceType.Current) == null)
                {
                    return WpSingleton.Instance.CurrentJahresabschluss.GetBalance(BalanceType.Previous) != null;
                }

                return true;
            }
        }

        /// <summary>
        /// Loaded on first read: the first stored template config, or, when none exists or the
        /// query throws a SqlException, a new default config built for the local or server setting.
        /// The result is cached, so the database is not asked again until null is assigned.
        /// </summary>
        public TemplateConfig CurrentTemplateConfig
        {
            get
            {
                if (this._currentTemplateConfig == null)
                {
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        try
                        {
                            this._currentTemplateConfig = db.TemplateConfigs.FirstOrDefault();
                        }
                        catch (SqlException ex)
                        {
                            Logger.Error(ex);
                        }

                        if (this._currentTemplateConfig == null)
                        {
                            var templateConfig = new TemplateConfig(Settings.Default.UseLocalInstance);
                            templateConfig.IsDefault = true;
                            this._currentTemplateConfig = templateConfig;
                        }
                    }
                }

                return this._currentTemplateConfig;
            }
            set
            {
                this._currentTemplateConfig = value;
            }
        }

        public WpSoftDatabase DbContext
        {
            get { return this._dbContext; }
            set { this._dbContext = value; }
        }

        /// <summary>
        /// The open connection's settings, as App.CurrentContext callers read them.
        /// </summary>
        public WpSoftDatabase Configuration => this.DbContext;


        public Jahresabschluss ActiveJahresabschluss => this.CurrentJahresabschluss;

        /// <summary>
        /// Loaded on first read from the "Currency" document setting, falling back to "€";
        /// assigning null or an empty string makes the next read load it again.
        /// </summary>
        public string Currency
        {
            get
            {
                if (string.IsNullOrEmpty(this._currency))
                {
                    var settingsManager = WpSettingsManager.Instance;
                    if (settingsManager.ExistsWpDocumentSetting("Currency"))
                    {
                        this._currency = settingsManager.GetSetting("Currency", null).Value;
                    }
                    else
                    {
                        this._currency = DefaultCurrency;
                    }
                }

                return this._currency;
            }
            set
            {
                this._currency = value;
            }
        }

        /// <summary>
        /// Returns null when the open statement has no predecessor id or no matching row exists;
        /// needs an open annual statement.
        /// </summary>
        public Jahresabschluss GetPreviousJahresabschluss()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                return db.Jahresabschlusses.FirstOrDefault(x =>
                    x.Id.Equals(WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId));
            }
        }

        /// <summary>
        /// Loaded only while the accounting or Musterbericht module flag is set and the "Justify"
        /// setting exists. Until a value is found it stays null, and every read tries again.
        /// </summary>
        public bool? Justify
        {
            get
            {
                if (!this._justify.HasValue)
                {
                    if (IsDatevModuleActive || IsMusterberichtModuleActive)
                    {
                        var settingsManager = WpSettingsManager.Instance;
                        if (settingsManager.ExistsWpDocumentSetting("Justify"))
                        {
                            this._justify = settingsManager.GetSetting("Justify", null).GetBoolValue();
                        }
                    }
                }

                return this._justify;
            }
            set
            {
                this._justify = value;
            }
        }

        /// <summary>
        /// A missing setting or one without a boolean value both count as false; the next three
        /// properties follow the same rule for their own setting names.
        /// </summary>
        public bool IsMicroBilGSchema
        {
            get
            {
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting("IsMicroBilGSchema"))
                {
                    bool? value = WpSettingsManager.Instance.GetSetting("IsMicroBilGSchema", null).GetBoolValue();
                    return value.GetValueOrDefault();
                }

                return false;
            }
        }

        public bool IsMicroBilGSchemaVef
        {
            get
            {
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting("IsMicroBilGSchemaVef"))
                {
                    bool? value = WpSettingsManager.Instance.GetSetting("IsMicroBilGSchemaVef", null).GetBoolValue();
                    return value.GetValueOrDefault();
                }

                return false;
            }
        }

        public bool PreventPagebreak
        {
            get
            {
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting("PreventPagebreak"))
                {
                    bool? value = WpSettingsManager.Instance.GetSetting("PreventPagebreak", null).GetBoolValue();
                    return value.GetValueOrDefault();
                }

                return false;
            }
        }

        public bool PrintAuditPerformed
        {
            get
            {
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting("PrintAuditPerformed"))
                {
                    bool? value = WpSettingsManager.Instance.GetSetting("PrintAuditPerformed", null).GetBoolValue();
                    return value.GetValueOrDefault();
                }

                return false;
            }
        }

        public bool IsPruefungsberichtIndivUsed
        {
            get
            {
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting("IsPruefungsberichtIndivUsed"))
                {
                    bool? value = WpSettingsManager.Instance.GetSetting("IsPruefungsberichtIndivUsed", null).GetBoolValue();
                    return value.GetValueOrDefault();
                }

                return false;
            }
        }

        /// <summary>
        /// True only when the "VermoegensLageIndiv" setting's value parses as the integer 1: "1"
        /// and "01" give true, while "true", "2" or an empty value give false. Always false in
        /// accounting-only mode.
        /// </summary>
        public bool IsVermoegensLageIndivUsed
        {
            get
            {
                if (this.IsAccountingModuleOnly)
                {
                    return false;
                }

                var setting = WpSettingsManager.Instance.Settings.FirstOrDefault(x => x.Name.Equals("VermoegensLageIndiv"));
                int indivValue = default;
                if (setting != null)
                {
                    var currentSetting = WpSettingsManager.Instance.GetSetting(setting.Name, null);
                    if (currentSetting != null)
                    {
                        if (!string.IsNullOrEmpty(currentSetting.Value))
                        {
                            if (int.TryParse(currentSetting.Value, out indivValue) && indivValue == 1)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same rule as IsVermoegensLageIndivUsed, applied to the "ErtragsLageIndiv" setting.
        /// </summary>
        public bool IsErtragsLageIndivUsed
        {
            get
            {
                if (this.IsAccountingModuleOnly)
                {
                    return false;
                }

                var setting = WpSettingsManager.Instance.Settings.FirstOrDefault(x => x.Name.Equals("ErtragsLageIndiv"));
                int indivValue = default;
                if (setting != null)
                {
                    var currentSetting = WpSettingsManager.Instance.GetSetting(setting.Name, null);
                    if (currentSetting != null)
                    {
                        if (!string.IsNullOrEmpty(currentSetting.Value))
                        {
                            if (int.TryParse(currentSetting.Value, out indivValue) && indivValue == 1)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Drops the cached currency and justify values so both are read again from the settings on
        /// next access.
        /// </summary>
        public void RefreshAccountingState()
        {
            this.Currency = null;
            this.Justify = null;
        }

        /// <summary>
        /// True only when both a Mandant and an annual statement are selected; many module and
        /// cache checks depend on this.
        /// </summary>
        public bool IsMandantOpened
        {
            get
            {
                if (this.CurrentMandant != null)
                {
                    return this.CurrentJahresabschluss != null;
                }

                return false;
            }
        }

        #region ReadOnly

        /// <summary>
        /// The stored flag counts only while a Mandant is opened; with none open the getter returns
        /// false whatever was set. An actual change also switches the theme resources to match.
        /// </summary>
        public bool IsMandantReadonly
        {
            get
            {
                if (this.IsMandantOpened)
                {
                    return this._isMandantReadonly;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (this._isMandantReadonly != value)
                {
                    this._isMandantReadonly = value;

                    Holders.ControlStateHelper.UpdateThemeResources(value);
                }
            }
        }

        /// <summary>
        /// Freeze flag of the open annual statement, false when nothing is open.
        /// </summary>
        public bool IsJapFreezed
        {
            get
            {
                if (this.IsMandantOpened)
                {
                    return this.CurrentJahresabschluss.IsFreezed;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Path under the user's roaming application data folder, ending in a backslash so file
        /// names can be appended directly.
        /// </summary>
        public static string DefaultDataDirectory
        {
            get
            {
                return string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"\wp-soft\");
            }
        }

        /// <summary>
        /// The WPF application's main window; Application.Current must exist, and the window may
        /// only be read on the dispatcher thread.
        /// </summary>
        public Window MainWindow
        {
            get
            {
                return Application.Current.MainWindow;
            }
        }

        /// <summary>
        /// Re-points the shared context to the string built from the current settings; call it
        /// after the connection settings change, or later short-lived contexts keep using the old
        /// target.
        /// </summary>
        public void StoreConnectionType()
        {
            this.DbContext.SetConnectionString(this.BuildCurrentConnectionString());
        }

        /// <summary>
        /// Uses the alternate user and password only when an alternate instance is configured and
        /// equals the requested data source; every other data source gets the default credentials.
        /// </summary>
        public static Server ConnectToServer(string dataSource)
        {
            if (!string.IsNullOrEmpty(WpSingleton.Instance2DefaultName))
            {
                if (dataSource.Equals(WpSingleton.Instance2DefaultName))
                {
                    return ConnectToServerWithLogin(WpSingleton.Database2DefaultUser, WpSingleton.Database2DefaultPassword, WpSingleton.Instance2DefaultName);
                }
            }

            return ConnectToServerWithLogin(WpSingleton.DatabaseDefaultUser, WpSingleton.DatabaseDefaultPassword, dataSource);
        }

        /// <summary>
        /// An empty data source shows a hint and returns null. A failure while building the
        /// connection or the Server object is logged and shown, and null is returned; the message
        /// box result is not read.
        /// </summary>
        public static Server ConnectToServerWithLogin(string instanceDefaultUser, string instanceDefaultPassword, string dataSource)
        {
            Server ret = null;
            if (string.Equals(dataSource, ""))
            {
                var result = SynMessageBox.Show(@"Data Source is not set. Please open Settings Window and enter e.g. 10.1.1.1,1433", @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Information);

                return null;
            }

            ServerConnection con;
            try
            {
                con = new ServerConnection(dataSource, instanceDefaultUser, instanceDefaultPassword);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                var result = SynMessageBox.Show("Connection failed: \r\n" + exception.Message, @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Information);

                return null;
            }

            try
            {
                ret = new Server(con);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                var result = SynMessageBox.Show("Connection failed: \r\n" + exception.Message, @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Information);
            }

            return ret;
        }

        /// <summary>
        /// Lists the databases on the default instance whose names match DbNamePattern and do not
        /// contain "_Orig", sorted with the natural string comparer. Any failure is logged and
        /// shown, and the names gathered so far, possibly none, are returned.
        /// </summary>
        public static List<string> GetDatabaseNames()
        {
            var databaseNames = new List<string>();

            try
            {
                var sqlServer = WpSingleton.ConnectToServerWithLogin(WpSingleton.DatabaseDefaultUser, WpSingleton.DatabaseDefaultPassword, WpSingleton.InstanceDefaultName);

                foreach (Database item in sqlServer.Databases)
                {
                    if (Regex.IsMatch(item.Name, WpSingleton.DbNamePattern, RegexOptions.None))
                    {
                        if (!item.Name.Contains("_Orig"))
                        {
                            databaseNames.Add(item.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                var result = SynMessageBox.Show("Datenbanken konnten nicht geladen werden: \r\n" + ex.Message, @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
            }

            databaseNames.Sort(new Helpers.Comparer.NaturalStringComparer());
            return databaseNames;
        }

        /// <summary>
        /// Shrinks the named database down to 10 percent free space, but only after the write test
        /// on the shared connection succeeds; false when that test fails or the shrink throws.
        /// </summary>
        public static bool ShrinkDatabase(Server sqlServer, string databaseName)
        {
            var result = true;
            try
            {
                if (WpSingleton.Instance.TestDefaultDatabaseConnection())
                {
                    sqlServer.Databases[databaseName].Shrink(10, ShrinkMethod.Default);
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Attaches the file under the given name, points the shared context at the local instance,
        /// and polls the write test up to 10 times with about one second per attempt. The file is
        /// stored as the last attached one even when no attempt succeeds; the result is whether one
        /// did.
        /// </summary>
        public static bool AttachDatabase(Server sqlServer, string databaseName, string filename)
        {
            bool result;
            try
            {
                var database = new Database(sqlServer, databaseName);
                database.DatabaseOptions.Trustworthy = true;

                var files = new StringCollection();
                files.Add(filename);

                sqlServer.AttachDatabase(databaseName, files, AttachOptions.None);
                WpSingleton.Instance.DbContext.SetConnectionString(WpSingleton.Instance.BuildConnectionStringFor(Enums.ConnectionType.Local));

                var isConnected = false;
                var attempt = 0;
                while (attempt < 10 && !isConnected)
                {
                    Debug.WriteLine("Verbindungsversuch " + attempt.ToString());
                    attempt += 1;
                    Thread.Sleep(500);
                    isConnected = WpSingleton.Instance.TestDefaultDatabaseConnection();
                    Thread.Sleep(500);
                }

                Settings.Default.LastAttachedDatabaseFile = filename;
                Settings.Default.Save();
                result = isConnected;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                // Adds the inner exception's message, which often carries the server's actual
                // reason for the failure.
                var str = ex.Message;
                if (ex.InnerException != null)
                {
                    str = string.Concat(str, "\r\nInnerException: ", ex.InnerException.Message);
                }

                var result2 = SynMessageBox.Show(str, @"Fehler", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// False both when the database is absent and when the lookup throws; the error is logged.
        /// </summary>
        public static bool DatabaseExists(Server sqlServer, string databaseName)
        {
            try
            {
                return sqlServer.Databases.Contains(databaseName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Shows a message and returns false for a null server, for example after
        /// ConnectToServerWithLogin has failed.
        /// </summary>
        public static bool IsServerConnected(Server sqlServer)
        {
            if (sqlServer == null)
            {
                var result = SynMessageBox.Show("Keine Verbindung zum SQL Server.", @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends every process using the named database; ReplaceDatabase calls this before the
        /// actual detach. False, after a message, when that fails.
        /// </summary>
        public static bool DetachDatabase(Server sqlServer, string databaseName)
        {
            var result = true;
            try
            {
                sqlServer.KillAllProcesses(databaseName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                SynMessageBox.Show("Verbindungen zur Datenbank konnten nicht getrennt werden: \r\n" + ex.Message, @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// In order: server present, database present, its processes ended, then detached without
        /// updating statistics and keeping full-text index files. Each failing step shows its own
        /// message or returns false, so the result is true only when all steps pass.
        /// </summary>
        public static bool ReplaceDatabase(Server sqlServer, string databaseName)
        {
            var result = true;
            try
            {
                if (IsServerConnected(sqlServer))
                {
                    if (DatabaseExists(sqlServer, databaseName))
                    {
                        if (DetachDatabase(sqlServer, databaseName))
                        {
                            sqlServer.DetachDatabase(databaseName, false, false);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        var result2 = SynMessageBox.Show("Die Datenbank existiert nicht.", @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                var result2 = SynMessageBox.Show("Die Datenbank konnte nicht getrennt werden: \r\n" + ex.Message, @"Hinweis", SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Error);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Caches the first stored resource item; ignoreCache forces a new query, and a null result
        /// is queried again on the next call.
        /// </summary>
        public RessourceItem GetRessourceItem(bool ignoreCache = false)
        {
            if (this._ressourceItem == null || ignoreCache)
            {
                using (var dbJo = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    this._ressourceItem = dbJo.RessourceItems.FirstOrDefault();
                }
            }

            return this._ressourceItem;
        }

        /// <summary>
        /// Keeps the UI responsive during long loops: at most once every 200 ms it synchronously
        /// dispatches an empty action at idle priority, so pending higher-priority dispatcher work
        /// runs first. With the last check at 0 ms, a call at 150 ms does nothing and a call at 250
        /// ms pumps and moves the check to 250 ms.
        /// </summary>
        public static void DoEventsIfDue()
        {
            var ts = TimeSpan.FromMilliseconds(200);
            var now = DateTime.Now;
            var due = _lastDoEventsCheck.Add(ts);

            if (due.CompareTo(now) < 0)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(delegate { }));
                _lastDoEventsCheck = now;
            }
        }

        /// <summary>
        /// Returns the child's own name unless it is empty and the parent document yields a name,
        /// user-defined or its default, in which case that name is used. With no parent, or an
        /// empty parent name, the child's name is returned even when empty.
        /// </summary>
        public string GetDocumentName(WpDocument wpChildDocument)
        {
            string result;
            var resultGuidString = string.Empty;
            Guid? resultGuid = wpChildDocument.ParentWpDocumentId;

            if (resultGuid.HasValue)
            {
                resultGuid = wpChildDocument.ParentWpDocumentId;

                resultGuidString = wpChildDocument.ParentWpDocument?.GetUserdefinedNameOrDefault(
                    wpChildDocument.ParentWpDocument.WpDefaultDocument);
            }

            if (string.IsNullOrEmpty(wpChildDocument.Name) && !string.IsNullOrEmpty(resultGuidString))
            {
                result = resultGuidString;
            }
            else
            {
                result = wpChildDocument.Name;
            }

            return result;
        }
    }

    /// <summary>
    /// Selects which year's figures GetBalance returns.
    /// </summary>
    public enum BalanceType
    {
        Current,
        Previous
    }

    public static class JahresabschlussBalanceExtensions
    {
        /// <summary>
        /// The accounts imported for the annual statement, with their bookings (CurrentAccountSum reads them): all of
        /// them for the current year, those with a previous-year value for the previous year; null when there are none.
        /// </summary>
        public static List<Account> GetBalance(this Jahresabschluss jahresabschluss, BalanceType balanceType)
        {
            // Loads the statement's accounts through a new context on the shared connection
            // string, with each account's accounting records fetched eagerly by LinqToDB's
            // LoadWith. An empty result is turned into null, so callers test for null, not for an
            // empty list.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                var accounts = LinqToDB.LinqExtensions.LoadWith(db.Accounts, x => x.AccountingRecords).Where(x => x.JahresabschlussId == jahresabschluss.Id);
                if (balanceType == BalanceType.Previous)
                {
                    accounts = accounts.Where(x => x.PreviousValue != null);
                }

                var result = accounts.ToList();
                return result.Count > 0 ? result : null;
            }
        }
    }
}
