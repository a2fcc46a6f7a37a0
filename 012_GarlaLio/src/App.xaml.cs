/*
 * Starts the WPF application. The constructor checks that the configured database catalog matches
 * the program's major version and ends the process if it does not. It then fills the container
 * with the service groups and hooks the startup and unhandled-exception handlers. At startup the
 * culture is switched to German and the event aggregator is published as an application resource.
 * Static members give the rest of the program access to the locator, program state, configuration
 * and licence flags, and one method runs a query against the configured SQL Server.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Data.SqlClient;
using System.Globalization;

using log4net;
using MinoTia;
using GarlaLio.Interface.Constants;
using static System.Windows.Application;
using static GarlaLio.Interface.Constants.Settings.Connection;
using static System.Windows.MessageBox;
using CommonServiceLocator;
using GarlaLio.Presentation.Container.Registrations;

namespace GarlaLio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// The logger is named after App, the type that declares this static initializer.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public App()
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info("Initialize App");
            }

            // The version check comes before service registration, so a mismatched database ends
            // the process before the container is filled.
            HandleConnection();

            // The services that ServiceLocator hands out (backup, attachments, client deletion).
            WpSingleton.Container.RegisterAttachmentsServices().RegisterDataServices().RegisterMandantsServices().RegisterPresentationServices();

            this.Startup += App_Startup;
            // Errors raised on the UI thread are only logged, and the handler keeps the
            // application running.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        /// <summary>
        /// The services registered at start; available once WpSingleton.Instance has set the locator.
        /// </summary>
        public static IServiceLocator Container => ServiceLocator.Current;

        /// <summary>
        /// The program's state: connection, open client and year-end.
        /// </summary>
        internal static WpSingleton CurrentContext => WpSingleton.Instance;

        /// <summary>
        /// This static property hides the inherited instance property MainWindow and reads the
        /// window from Application.Current instead.
        /// </summary>
        public static new Window MainWindow => Current.MainWindow;

        public static WpConfig WpConfig => GarlaLio.WpConfig.Instance;

        public static bool IsDemoVersion => WpSingleton.IsDemoLicense;

        /// <summary>
        /// Client and year-end may be created only with a valid licence.
        /// </summary>
        public static bool IsEditingAllowed => WpSingleton.IsLicenseOk;

        /// <summary>
        /// The German text under a German user interface, else the English one.
        /// </summary>
        public static string GetTranslation(string german, string english) =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? german : english;

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(e.Exception);
            }
            // Marking the exception handled stops WPF from shutting the application down. The
            // failing operation is dropped, but the dispatcher keeps processing messages.
            e.Handled = true;
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            // The culture is set before the resource is added. When CurrentContext is null, the
            // resource entry is stored as null rather than being left out.
            SetCultureInformation();
            // Creating the program's state registers its event aggregator; the pages' option boxes find it
            // under this key (WpBasicPage.3).
            Resources.Add("appEventAggregator", CurrentContext != null ? Container.GetInstance<Microsoft.Practices.Prism.Events.IEventAggregator>() : null);
        }
        
        private static void SetCultureInformation()
        {
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo(GarlaLio.Interface.Constants.General.DeCultureInfo.Name);
                CultureInfo.CurrentUICulture = new CultureInfo(GarlaLio.Interface.Constants.General.DeCultureInfo.Name);
                // Without this override, WPF bindings format numbers and dates as en-US whatever
                // the thread culture is. OverrideMetadata throws if it is called twice for the
                // same type, and the catch below only logs that.
                FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                        XmlLanguage.GetLanguage(
                            CultureInfo.CurrentCulture.IetfLanguageTag)));
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(ex);
                }
            }
        }

        private void HandleConnection()
        {
            string version;
            int majorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
            version = majorVersion.ToString();
            if (!InitialCatalog.Contains(version))
            {
                MessageBox.Show(string.Concat("The configured database does not belong to this program version.",
                        Environment.NewLine, Environment.NewLine,
                        "The program will be closed."),
                    "Database version", MessageBoxButton.OK, MessageBoxImage.Error);
                // The process exits with code -1 before the constructor finishes, so no services
                // get registered.
                Environment.Exit(-1);
                return;
            }
        }

        public static void FakeCacheThread()
        {
            // The connection string is built from the connection settings with a fixed five-second
            // timeout, so an unreachable server fails quickly.
            var args = new[]
            {
                "Data Source=" ,
                SqlServer ,
                ";Initial Catalog=" ,
                InitialCatalog ,
                ";Integrated Security=" ,
                IntegratedSecurity ,
                ";MultipleActiveResultSets=" ,
                MultipleActiveResultSets , ";Connection Timeout=5"
            };
            var connString = string.Concat(args);
            SqlConnection conn = null;
            SqlDataReader reader = null;
            // Only SqlException is caught and logged. Any other exception leaves the method once
            // the finally block has run.
            try
            {
                conn = new SqlConnection(connString);
                var cmd = new SqlCommand(FakeLoggerReaderText, conn);
                conn.Open();
                reader = cmd.ExecuteReader();
                var j = 0;
                // Every row is read before the result message is logged.
                while (reader.Read())
                {
                    j += 1;
                }
                if (Logger.IsInfoEnabled)
                {
                    Logger.Info(FakeLoggerReaderResultText);
                }
            }
            catch (SqlException sqlException)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(sqlException);
                }
            }
            finally
            {
                // The reader is closed before the connection because it depends on that open
                // connection.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (conn != null)
                {
                    conn.Close();
                    conn = null;
                }
            }
        }
    }
}
