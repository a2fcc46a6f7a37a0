/*
 * Wraps the static license-check client for the main window. A static constructor runs once per
 * process, before any instance is used. It hooks up logging and sets the server, file path,
 * project data and hardware-change flags. CheckLicensing activates or re-checks the license.
 * RefreshLicenseFlags then copies activation state and licensed modules into static WpSingleton
 * flags, and RefreshMainMenu lets the main window re-enable its menu items. StartLicenseCheck and
 * StartLicenseManager are the manual entry points, and ShowMessageIfLicenseExpiresSoon warns when
 * the next online check is near.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using log4net;
using MinoTia;
using CyvaTec;
using MiteRio.License;
using MiteRio.License.Data;
using WpSoft.Properties;
using MiteRio.License.Constant;
using GarlaLio.Windows;

namespace GarlaLio
{
    /// <summary>
    /// Kapselt die Verwaltung der Lizenzen
    /// </summary>
    internal class LicenseManager
    {
        private const int LicenseCheckGracePeriod = 10;

        /// <summary>
        /// Logger named after the declaring type, shared by all instances and by the static log
        /// delegate below.
        /// </summary>
        private static readonly ILog Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly MainWindow mainWindow;
        /// <summary>
        /// Starts one day in the past so the five-second throttle in StartLicenseCheck lets the
        /// first manual check through.
        /// </summary>
        private DateTime lastLicenseCheck = DateTime.Now.Subtract(TimeSpan.FromDays(1));

        #region Lizenz-Parameter vorhandener Mandanten
        private const string LicenseMainModuleComputer = "WPM001";
        private const string LicenseMainModuleConcurrent = "WPM004";
        #endregion Lizenz-Parameter vorhandener Mandanten

        /// <summary>
        /// Protokollierung des Lizenz-Clients - als statisches Feld gehalten, sonst wird der Delegat evtl. durch den
        /// Garbage Collector eliminiert
        /// </summary>
        private static CyvaTec.LogLicenseEvent LogLicenseClient = (message, type, e) =>
        {
            // Maps the client's event types onto log4net levels; any type other than Error,
            // Warning or Info is dropped without logging.
            if (type == LogLicenseEventType.Error)
            {
                Logger.Error(message, e);
                return;
            }
            if (type == LogLicenseEventType.Warning)
            {
                Logger.Warn(message, e);
                return;
            }
            if (type == LogLicenseEventType.Info)
            {
                Logger.Info(message, e);
            }
        };

        /// <summary>
        /// Runs once before the first use of the class, so the static LicenseCheck client is
        /// configured before any instance calls into it.
        /// </summary>
        static LicenseManager()
        {
            // Subscribing the static delegate keeps it referenced for the process lifetime, as the
            // field comment requires.
            CyvaTec.LicenseCheck.LogLicense += LogLicenseClient;
            CyvaTec.LicenseCheck.SetLicenseServers(
                new List<string> {"http://licensemanager.example/"});
            // The license file lives under the current user's roaming application data folder.
            LicenseCheck.LicensePath = (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                        + "\\LicProtector" + @"\wp-soft16.lic");
            LicenseCheck.ProjectKey = "15";
            LicenseCheck.ProjectName = "wp-soft 16.0";
            LicenseCheck.ProgramVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            // Read from user settings; CheckLicensing also uses this setting to decide whether
            // silent activation is attempted.
            LicenseCheck.IsTerminalServer = Settings.Default.IsTerminalServer;
            // Combines three flags with bitwise OR into the HardwareChangeAllowed setting; how
            // each flag is applied is up to the client library.
            LicenseCheck.Settings.Security.HardwareChangeAllowed =
                MiteRio.License.ZalveTo.VelvoBex.CheckProcessor |
                MiteRio.License.ZalveTo.VelvoBex.CheckRam |
                MiteRio.License.ZalveTo.VelvoBex.CheckBiosVersion;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="mainWindow"></param>
        public LicenseManager(MainWindow mainWindow)
        {
            // Used as dialog owner and for menu and status bar refreshes.
            this.mainWindow = mainWindow;
        }

        /// <summary>
        /// ShowMessageBeforeLicenseExpires
        /// </summary>
        public bool ShowMessageBeforeLicenseExpires
        {
            get
            {
                // Falls back to true if the setting cannot be read, so the expiry warning is shown
                // by default.
                try
                {
                    return Settings.Default.ShowMessageBeforeLicenseExpires;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                    return true;
                }
            }
        }

        /// <summary>
        /// WarningDaysBeforeLicenseExpires
        /// </summary>
        public int WarningDaysBeforeLicenseExpires
        {
            get
            {
                // Falls back to 15 days if the setting cannot be read.
                try
                {
                    return Settings.Default.WarningDaysBeforeLicenseExpires;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                    return 15;
                }
            }
        }

        /// <summary>
        /// LicenseSerialNumber
        /// </summary>
        public string LicenseSerialNumber => LicenseCheck.LicenseKey;

        /// <summary>
        /// Null when the client has no scheduled online check; ShowMessageIfLicenseExpiresSoon then
        /// shows nothing.
        /// </summary>
        public DateTime? NextOnlineCheck => LicenseCheck.NextOnlineCheck;

        /// <summary>
        /// Führt einen Lizenz-Check durch und aktualisiert danach die Lizenz-Flags und das Hauptmenü
        /// </summary>
        public void CheckLicensing(bool forceCheck = false)
        {
            // Three paths: not activated; activated with forceCheck, which asks the client to
            // update the status; activated without forceCheck, which only refreshes flags and
            // menu.
            if (!LicenseCheck.IsActivated)
            {
                // Falls noch keine Aktivierung der Lizenz statt gefunden hat
                if (Settings.Default.IsTerminalServer)
                {
                    // Bei Programmstart wird versucht, mittels aktiviete Benutzer die Lizenz auf dem aktuellen Gerät zu aktivieren
                    CyvaTec.LicenseManager.SilentTakeActivationItems(true);
                }

                // Re-read after the silent attempt; only a still-inactive license opens the
                // interactive manager dialog.
                if (!LicenseCheck.IsActivated)
                {
                    // Falls das nicht geklappt hat, wird der LicenseManager geöffnet
                    StartLicenseManager();
                }
            }
            else if (forceCheck)
            {
                // Lizenz-Aktivierung manuell prüfen
                CyvaTec.LicenseManager.UpdateLicenseStatus(true);
            }

            // Runs on every path, so flags and menu reflect the client's state after whichever
            // check happened.
            RefreshLicenseFlags();
            RefreshMainMenu();
        }

        /// <summary>
        /// Setzt Flags in den Mandanten-Einstellungen nach Lizenz-Aktivierung
        /// </summary>
        private void RefreshLicenseFlags()
        {
            // Resets the singleton's nullable flags before the values below are assigned.
            WpSingleton.Instance.ResetNullableFlags();

            WpSingleton.IsLicenseOk = LicenseCheck.IsActivated;
            // Demo only when the "demo" info equals "true" ignoring case; a null or any other
            // value compares non-zero and gives false.
            WpSingleton.IsDemoLicense = string.Compare(LicenseCheck.GetInfo("demo"), "true", true) == 0;

            var aitems = LicenseCheck.GetActivationItems();

            // DATEV flag is true if any item's module is "DATEV" or "Zahlenmodul" ignoring case;
            // null or empty modules are filtered first because Equals is called on the module
            // itself.
            var aiDatev = aitems.FirstOrDefault(ai => !string.IsNullOrEmpty(ai.Module) && (ai.Module.Equals("DATEV", StringComparison.CurrentCultureIgnoreCase) || ai.Module.Equals("Zahlenmodul", StringComparison.CurrentCultureIgnoreCase)));
            WpSingleton.IsDatevModuleActive = aiDatev != null;

            // The remaining checks call Equals on the literal, so a null Module simply does not
            // match; each flag is true if at least one item carries that module name.
            var aiDmsBase = aitems.FirstOrDefault(ai => "DMS (Grundmodul)".Equals(ai.Module, StringComparison.CurrentCultureIgnoreCase));
            WpSingleton.IsDmsBaseModuleActive = aiDmsBase != null;

            var aiDmsKonzern = aitems.FirstOrDefault(ai => "DMS (Konzernmodul)".Equals(ai.Module, StringComparison.CurrentCultureIgnoreCase));
            WpSingleton.IsDmsKonzernModuleActive = aiDmsKonzern != null;

            var aiMusterbericht = aitems.FirstOrDefault(ai => "Musterbericht".Equals(ai.Module, StringComparison.CurrentCultureIgnoreCase));
            WpSingleton.IsMusterberichtModuleActive = aiMusterbericht != null;

            var siAttachment = aitems.FirstOrDefault(ai => "Dateianhänge".Equals(ai.Module, StringComparison.CurrentCultureIgnoreCase));
            WpSingleton.IsAttachmentModuleActive = siAttachment != null;

            var siKonzern = aitems.FirstOrDefault(ai => "Konzernabschluss".Equals(ai.Module, StringComparison.CurrentCultureIgnoreCase));
            WpSingleton.IsKonzernModuleActive = siKonzern != null;
        }

        private void RefreshMainMenu()
        {
            mainWindow.EnableMainMenuItemsByPermissions();
        }

        /// <summary>
        /// Zeigt eine Nachricht an, falls die Lizenz bald verlängert werden muss
        /// </summary>
        public void ShowMessageIfLicenseExpiresSoon()
        {
            try
            {
                if (!ShowMessageBeforeLicenseExpires)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(LicenseCheck.LicenseKey))
                {
                    if (LicenseCheck.NextOnlineCheck.HasValue)
                    {
                        // Example: next check in 10.5 days with 15 warning days gives 10.5 < 15,
                        // so the dialog opens; at exactly 15 days it does not.
                        if ((LicenseCheck.NextOnlineCheck.Value - DateTime.Now).TotalDays < WarningDaysBeforeLicenseExpires)
                        {
                            // Nachricht anzeigen, dass Lizenz in xx Tagen abläuft - Option: JA = LicenseManager anzeigen
                            var answer = SynMessageBox.Show(mainWindow,
                                string.Format("Achtung:\n\n" +
                                              "Ihre Lizenz muss bis zum {0:dd.MM.yyyy} wieder um 3 Monate verlängert werden.\n\n" +
                                              "Möchten Sie Ihre Lizenz jetzt aktualisieren?", LicenseCheck.NextOnlineCheck),
                                "Lizenzprüfung fällig", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Information);
                            // Yes runs a forced check, which updates the license status and
                            // refreshes flags and menu.
                            if (answer == SynMessageBoxResult.Yes)
                            {
                                CheckLicensing(true);
                            }
                        }

                        // Refreshed whenever a next-check date exists, whether or not the dialog
                        // was shown.
                        mainWindow.RefreshStatusBarDataContext();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from the dialog or the forced check, is logged at warning
                // level and swallowed.
                if (Logger.IsWarnEnabled)
                {
                    Logger.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Startet manuell einen Lizenz-Check und zeigt das "Bitte warten"-Fenster an
        /// </summary>
        public void StartLicenseCheck()
        {
            // The time test runs first, so ShowMessageIfMandantOpened is not called while
            // throttled; if either condition fails the call does nothing.
            if ((DateTime.Now.Subtract(lastLicenseCheck).TotalSeconds >= 5) &&                                   // 5 Sekunden zwischen den Prüfungen
                (!mainWindow.ShowMessageIfMandantOpened())) 
            {
                try
                {
                    // Set before the check, so a check that throws still counts toward the
                    // five-second throttle.
                    lastLicenseCheck = DateTime.Now;

                    // Task-Starter-Fenster (Bitte warten...) zeigen
                    TaskStarterWindow.ShowDialog();

                    // Runs while the wait window is shown.
                    CheckLicensing(true);
                }
                finally
                {
                    // TaskStarter-Fenster wieder schließen
                    TaskStarterWindow.CloseDialog();

                    // In finally, so the wait window closes and the status bar updates even if the
                    // check throws; the success box then still appears if the last status is Ok,
                    // before the exception propagates.
                    mainWindow.RefreshStatusBarDataContext();

                    // Falls die Aktualisierungslizenz gültig ist...
                    if (LicenseCheck.GetLastStatus() == LicenseStatus.LicenseStatus_Ok)
                    {
                        SynMessageBox.Show(mainWindow, "Die Lizenz wurde erfolgreich aktualisiert", "Lizenzprüfung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Startet den Lizenz-Manager zur Aktualisierung
        /// </summary>
        public void StartLicenseManager()
        {
            // Flags and menu are re-read after the dialog closes, since the user may have changed
            // the activation there.
            if ((!mainWindow.ShowMessageIfMandantOpened())) // Mandantenauswahl noch nicht geöffnet
            {
                CyvaTec.LicenseManager.ShowDialog();
                RefreshLicenseFlags();
                RefreshMainMenu();
            }
        }

        private static void StartExternalProgram(string programPath, string errorMessage)
        {
            try
            {
                // Any exception is logged at error level and reported in a message box instead of
                // propagating.
                Process.Start(programPath);
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                    Logger.Error(ex);

                var message = "Externes Programm konnte nicht gestartet werden";
                // A null errorMessage keeps the generic text.
                if (errorMessage != null)
                    message = errorMessage;

                SynMessageBox.Show(message, "Fehler beim Öffnen", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
            }
        }
    }
}
