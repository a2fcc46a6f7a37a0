/*
 * Lets a user who passes a password check inspect and synchronize the template source folder kept
 * in WpSingleton.Instance.CurrentTemplateConfig. The status text and button states follow
 * UsedDatabase and are refreshed whenever DbChooser raises PropertyChanged. Open and sync first
 * ask for a folder when the stored one is empty or missing. Sync then picks a database by
 * UsedDatabase and makes sure the structure script has run. It walks the folder tree and saves
 * each file with an accepted extension as TemplateData, then stamps and saves the config's
 * VersionDate.
 */
using LinqToDB;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;
using log4net;
using log4net.Core;
using System.Reflection;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for EigeneVorlagenWindow.xaml
    /// </summary>
    public partial class EigeneVorlagenWindow : Window
    {
        /// <summary>
        /// The logger is named after this class through reflection, so its entries can be filtered
        /// by class.
        /// </summary>
        private static readonly ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DBSettings_PropertyChanged writes one of these three texts into StatusText, depending on
        /// UsedDatabase and SourceDirectory.
        /// </summary>
        private readonly string qvCoWorkerMessage = "Der QV-Pfad ist für die aktuelle Datenbank an allen Speedports nicht verfügbar.\r\n\r\nVerbinden Sie Ihre Datenbank am Speedport oder prüfen Sie die DB-Einstellungen, ob Ihr Mitarbeiter die Synchronisierung für Qualitätsvorgaben (QuickVorlagen) freigeschaltet hat.\r\n\r\nTestweise wird auf den Vorlagenordner auf diesem Speedport verwiesen.";
        private readonly string qvConfiguredMessage = "Synchronisierungen werden am Speedport vorgenommen.\r\n\r\nSollte eine Synchronisierung nicht möglich sein, z.B. weil der Speedport-Rechner nicht erreichbar ist, wird bei Klicken auf den Button 'Öffnen' der QV-Quellordner geöffnet. Alle Aktualisierungen werden dann auf Ihrem Speedport durchgeführt, sobald die Synchronisieurng möglich ist.";
        private readonly string qvMissingMessage = "Der QV-Pfad in der verwendeten Datenbank ist nicht eingerichtet.\r\n\r\nVerbinden Sie sich bzw. starten Sie am Speedport oder wenden Sie sich an den Mitarbeiter, der die QVs einrichtet";

        /// <summary>
        /// The lookup is the default case-sensitive string comparison against Path.GetExtension,
        /// which keeps the dot. So "a.DOCX" or a file with no extension (extension "") is rejected
        /// and reported as unsupported.
        /// </summary>
        private static readonly string[] AllowedTemplateExtensions = new[]
        {
            ".doc",
            ".docx",
            ".rtf",
            ".dot",
            ".dotx",
            ".dotm",
            ".wpd",
            ".odt"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="EigeneVorlagenWindow"/> class.
        /// </summary>
        public EigeneVorlagenWindow()
        {
            InitializeComponent();
            WindowHelper.FixBackgroundColor(this, false);
            // The handler is attached before the password check, so DbChooser changes refresh the
            // status even if the initial refresh below is skipped.
            DbChooser.PropertyChanged += DBSettings_PropertyChanged;

            // ShowDialog blocks until the password window closes. Without permission the window
            // still opens, but its status stays at the XAML defaults.
            var password = new PasswordWindow();
            password.ShowDialog();
            if (password.HasPermission)
            {
                // The handler ignores both arguments, so nulls are passed straight through.
                Window_Initialized(null, null);
                WindowHelper.FixBackgroundColor(this);
            }
        }

        /// <summary>
        /// The handler only ever disables buttons and never re-enables them. For example,
        /// UsedDatabase 2 disables QvChooseButton for the rest of the window's life, even if the
        /// value later drops to 0.
        /// </summary>
        private void DBSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // UsedDatabase 0 or 1 falls through to the configured message. Any value above 1 disables
            // choosing and returns before that fallback.
            if (WpSingleton.Instance.CurrentTemplateConfig.UsedDatabase != 0)
            {
                if (WpSingleton.Instance.CurrentTemplateConfig.UsedDatabase > 1)
                {
                    StatusText.Text = qvCoWorkerMessage;
                    QvChooseButton.IsEnabled = false;
                    if (WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory != null)
                    {
                        StatusText.Text = qvMissingMessage;
                        QvOpenButton.IsEnabled = false;
                        SyncButton.IsEnabled = false;
                    }
                    return;
                }
            }
            StatusText.Text = qvConfiguredMessage;
        }

        /// <summary>
        /// Shows the state of the template settings once the window is set up.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            DBSettings_PropertyChanged(sender, null);
        }

        /// <summary>
        /// Lets the user pick the template source folder; a cancelled choice leaves it as it was.
        /// </summary>
        private void QvChoose_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms dialog is disposed by the using block. Cancelling leaves
            // SourceDirectory untouched.
            using (var folderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory = folderDialog.SelectedPath;
                }
            }
        }

        private void QvOpen_Click(object sender, RoutedEventArgs e)
        {
            // An empty or no longer existing folder prompts for a new choice first. If that prompt
            // is cancelled while the path is still empty, the next check skips opening.
            if (string.IsNullOrEmpty(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory) || !Directory.Exists(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory)) { QvChoose_Click(null, null); }

            if (!string.IsNullOrEmpty(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory))
            {
                // Passing a directory path to Process.Start opens it in the shell's file browser.
                System.Diagnostics.Process.Start(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory);
            }
        }

        /// <summary>
        /// Sync needs a folder, the database structure and then the scan, in that order, before the
        /// config timestamp is saved.
        /// </summary>
        private void Sync_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory) || !Directory.Exists(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory)) { QvChoose_Click(null, null); }

            if (!string.IsNullOrEmpty(WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory))
            {
                var templateConfig = WpSingleton.Instance.CurrentTemplateConfig;

                // UsedDatabase 1 opens the current connection. Every other value opens the main (server)
                // connection.
                var dbConfig = WpSingleton.Instance.CurrentTemplateConfig.UsedDatabase == 1 ? new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString) : new WpSoftDatabase(WpSingleton.Instance.DbServerContext.ConnectionString);
                using (dbConfig)
                {
                    try
                    {
                        // The structure script runs in its own transaction. On failure it is
                        // logged and rolled back, and the scan still proceeds against the same
                        // connection.
                        var wpsoftTx = dbConfig.BeginTransaction();
                        dbConfig.ExecuteSqlCommand(Properties.DataResources.SQL_Create_WpSoftDb);
                        dbConfig.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Database structure could not be checked", ex);
                        dbConfig.RollbackTransaction();
                    }

                    // Every accepted file under the folder is saved through this same connection
                    // before the timestamp update.
                    ScanMyDocuments(templateConfig.SourceDirectory, dbConfig);

                    // update config timestamp
                    templateConfig.VersionDate = DateTime.Now;
                    dbConfig.CommitTransaction();
                    // save updateTime 
                    dbConfig.Save(templateConfig);
                }
                // Shown after the using block has disposed the connection. The resource string
                // receives Environment.NewLine as its {0} placeholder.
                SynMessageBox.Show(string.Format(Properties.Resources.TemplateConfigSynchronized,
                Environment.NewLine), Properties.Resources.NoteInformationTitle,
                MessageBoxButton.OK,
                MinoTia.SynMessageBoxIcons.Information);
            }
        }

        /// <summary>
        /// Recursion is depth-first, and subfolders are handled before the files of the current
        /// folder, each sorted by name. For a root with folder "A" holding "x.doc" and root file
        /// "b.docx", x.doc is saved before b.docx.
        /// </summary>
        private void ScanMyDocuments(string myDocPath, WpSoftDatabase db)
        {
            var myDocDirectory = new DirectoryInfo(myDocPath);
            if (myDocDirectory.Exists)
            {
                var directories = myDocDirectory.GetDirectories();
                foreach (var directory in directories.OrderBy(m => m.Name))
                {
                    ScanMyDocuments(directory.FullName, db);
                }

                var myDocFiles = myDocDirectory.GetFiles();
                foreach (var fileInfo in myDocFiles.OrderBy(m => m.Name))
                {
                    if (AllowedTemplateExtensions.Contains(Path.GetExtension(fileInfo.Name)))
                    {
                        // Each TemplateData is built against the configured root folder, not the
                        // current recursion level, so nested files keep a reference to the same
                        // root.
                        var templateData = new TemplateData(fileInfo, WpSingleton.Instance.CurrentTemplateConfig.SourceDirectory);
                        db.Save(templateData);
                    }
                    else
                    {
                        // Each rejected file raises its own modal box, so the scan pauses until
                        // the user dismisses it.
                        var result = SynMessageBox.Show($"The file {fileInfo.FullName} will not be imported, because file type is not supported by WP-Soft!");
                    }
                }
            }
            else
            {
                // A missing folder is only logged and throws nothing, so Sync_Click still stamps
                // and saves VersionDate afterwards.
                Logger.Warn($"Directory {myDocPath} not found");
            }
        }
    }
}
