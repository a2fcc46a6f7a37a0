using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Linq;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für RestoreTempBackupJap.xaml
    /// </summary>
    public partial class RestoreTempBackupJap
    {
        /// <summary>
        /// Loads the tenant list once; the context is disposed right after, so the combo box holds
        /// detached entities.
        /// </summary>
        public RestoreTempBackupJap()
        {
            InitializeComponent();

            using (var mydb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                this.TenantComboBox.ItemsSource = mydb.Mandants.ToList();
            }
        }

        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // Checks tenant first, then year; only when both are chosen does the confirmation
            // appear.
            if (this.TenantComboBox.SelectedIndex < 0)
            {
                SynMessageBox.Show("Kein Jahresabschluss ausgewählt.", "", SynMessageBoxButtons.OK, SynMessageBoxIcons.Question);
            }

            else if (this.YearComboBox.SelectedIndex < 0)
            {
                SynMessageBox.Show("Keine Keine ausgewählt.", "", SynMessageBoxButtons.OK, SynMessageBoxIcons.Question);
            }

            else
            {
                SynMessageBoxResult result = SynMessageBox.Show("Wollen Sie die Erinnerung wirklich löschen?", "", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);

                if (result == SynMessageBoxResult.Yes)
                {
                    using (var mydb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {
                        // The selected entry was loaded by GetBackups, not through this context.
                        var jahresabschluss = (Jahresabschluss)this.YearComboBox.SelectedItem;
                        RestoreFromJapBackup(mydb, jahresabschluss);
                    }

                    // Closes with true only after the restore; answering No leaves the dialog open.
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        private void cbxMandanten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = this.YearComboBox;
            List<Jahresabschluss> colljp = GetBackups((Mandant)this.TenantComboBox.SelectedItem);
            // Newest first.
            comboBox.ItemsSource = colljp.OrderByDescending(x => x.Stichtag);
        }

        /// <summary>
        /// The client's year-ends kept as temporary backups (BackupStatus Temp).
        /// </summary>
        private static List<Jahresabschluss> GetBackups(Mandant mandant)
        {
            using (var mydb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                return mydb.Jahresabschlusses.Where(x => x.MandantId == mandant.Id && x.BackupStatus == (int)BackupStatus.Temp).ToList();
            }
        }

        /// <summary>
        /// Does nothing: no code shows how a temporary backup is put back (no column links it to
        /// its original year-end), so the entry stays as it is.
        /// </summary>
        private static void RestoreFromJapBackup(WpSoftDatabase db, Jahresabschluss backup)
        {
        }
    }
}
