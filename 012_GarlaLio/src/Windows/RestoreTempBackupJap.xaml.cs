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

            using (var mydb = new WpSoftDatabase())
            {
                this.TenantComboBox.ItemsSource = MandantenService.GetColl(mydb, true);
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
                    using (var mydb = new WpSoftDatabase())
                    {
                        // The selected entry was loaded by GetBackups, not through this context.
                        var jahresabschluss = (Jahresabschluss)this.YearComboBox.SelectedItem;
                        JahresabschlussService.RestoreFromJapBackup(mydb.MyEF, jahresabschluss);
                        // Only entries with Id48 set are offered in the year list, so clearing it
                        // takes this entry out of that list.
                        jahresabschluss.Id48 = null;
                        mydb.SaveChanges();
                    }

                    // Closes with true only after the save; answering No leaves the dialog open.
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        private void cbxMandanten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = this.YearComboBox;
            List<Jahresabschluss> colljp = JahresabschlussService.GetBackups((Mandanten)this.TenantComboBox.SelectedItem);
            // Newest first, limited to entries with Id48 set.
            comboBox.ItemsSource = colljp.Where(x => x.Id48 != null).OrderByDescending(x => x.Datum);
        }
    }
}
