/*
 * Shows an about window: the constructor fills the version, migration and data-folder labels, and
 * callers then set the license number and license date through the two setter methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;

namespace GarlaLio.Windows {
    using System.Reflection;
    using log4net;

    public partial class AboutDialog : Window {
        public AboutDialog() {
            InitializeComponent();
            // Runs after InitializeComponent because the labels it writes are created there.
            UpdateVersionInfo();
        }

        private static readonly ILog logger =
            LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// UpdateVarsionInfo will aktualisiert die Versionsanzeige
        /// </summary>
        public void UpdateVersionInfo() {
            // Any exception is logged and swallowed, so labels set before the failing step keep
            // their new values and the later labels are not set.
            try {
                VersionLabel.Content = WpSingleton.AssemblyVersion;
                // The using block disposes the migration manager right after its GetVersion result
                // is put into BuildDateLabel.
                using (var migrationManager = new Models.MigrationManagement.MigrationManager(WpSingleton.Instance.DbContext.ConnectionString))
                    BuildDateLabel.Content    = migrationManager.GetVersion();
                var tempDatabasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                DataFolderLabel.Content   = tempDatabasePath;
            } catch(Exception ex) {
                if(logger.IsErrorEnabled) {
                    logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// SetzeLizenzNummer setzt die Lizenz Nummer in der Anzeige
        /// </summary>
        public void SetzeLizenzNummer(string LicenseSerialNumber) {
            LicenseNumberLabel.Content = LicenseSerialNumber;
        }

        /// <summary>
        /// Set Lizenz aqusitions datum in Anzeige
        /// </summary>
        public void setLizenzDatum(DateTime _lizenzDatum) {
            // Formats as a two-digit day, a two-digit month and a four-digit year separated by
            // dots, with no time part.
            LicenseDateLabel.Content = _lizenzDatum.ToString("dd.MM.yyyy");
        }
    }
}
