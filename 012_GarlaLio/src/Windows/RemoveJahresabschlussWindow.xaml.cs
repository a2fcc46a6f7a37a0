/*
 * Lets the user pick a client and one of its year-ends, then deletes that year-end on the local
 * connection after a series of checks. The constructor fills the selector with clients and hooks
 * client changes to a reload of the year-end list. That list shows only the year-ends that pass a
 * status filter. RemoveClick rejects several cases with an error message and returns before any
 * deletion is attempted.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using StringResources = GarlaLio.Windows.RemoveWindowResources;
using MinoTia;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for RemoveJahresabschlussWindow.xaml
    /// </summary>
    public partial class RemoveJahresabschlussWindow : Window
    {
        public RemoveJahresabschlussWindow()
        {
            InitializeComponent();

            // The context is disposed once the query has run, so the selector receives a
            // materialized list ordered by MandantNo.
            using (var unitOfWork = new WpSoftDatabase(LocalSettings.Settings.ConnectString))
                MandantJapSelector.MandantItems = unitOfWork.Mandants.OrderBy(m => m.MandantNo).ToList();

            // Each client change rebuilds the year-end list from the database for the client
            // carried in the event arguments.
            MandantJapSelector.MandantChangedEventHandler += (sender, args) => UpdateJahresabschlussCollection(args.Value);
        }

        /// <summary>
        /// The client's year-ends, read from the database the window lists the clients from.
        /// </summary>
        private static System.Collections.Generic.List<Jahresabschluss> GetJahresabschluesse(Mandant ma)
        {
            // A fresh context per call means every client change queries the database anew; ToList
            // runs the query before the context is disposed.
            using (var db = new WpSoftDatabase(LocalSettings.Settings.ConnectString))
                return db.Jahresabschlusses.Where(j => j.MandantId == ma.Id).ToList();
        }

        private void UpdateJahresabschlussCollection(Mandant ma)
        {
            // A null client sets the year-end items to null rather than to an empty list.
            if (ma == null)
            {
                MandantJapSelector.JahresabschlussItems = null;
                return;
            }

            var allJaps = GetJahresabschluesse(ma);
            // Only year-ends that are locked, archived on the server or whose BackupStatus equals
            // Original are offered. For example, an unlocked, unarchived year-end with any other
            // status is left out. The newest DatumBackupBeendet comes first.
            MandantJapSelector.JahresabschlussItems = (
            from j in allJaps
            where (j.IsLocked || j.IsArchivedOnSynServer || j.BackupStatus
                            == (int)BackupStatus.Original)
            orderby j.DatumBackupBeendet descending
            select j).ToList();
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            // Both selections are read up front; the client is checked before the year-end, so a
            // missing client reports only the client error.
            var selectedMandant = MandantJapSelector.SelectedMandant;
            var selectedJap = MandantJapSelector.SelectedJahresabschluss;
            if (selectedMandant == null)
            {
                SynMessageBox.ShowError(StringResources.noMandantSelected, StringResources.caption_error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            if (selectedJap == null)
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.main_selectJap,
                    StringResources.caption_error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            // With no current year-end the null-conditional yields null, the comparison is false,
            // and checking continues.
            if (selectedJap.Id == WpSingleton.Instance.CurrentJahresabschluss?.Id)
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsActive,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            // The checks run in a fixed order, so a year-end that is both archived and still being
            // created reports only the archive error.
            if (selectedJap.IsArchivedOnSynServer)
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsArchived,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            if (selectedJap.IsCreating)
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsCreating,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            if (selectedJap.IsLocked)
            {
                var messageText = string.Format(
                    "Achtung! Der Jahresabschluss ist fertig gestellt." +
                    "\r\nSoll er wirklich entfernt werden?");
                SynMessageBoxResult warning3Result = SynMessageBox.ShowWarning(messageText,
                    StringResources.remove_Confirm, this,
                    SynMessageBoxCheckBoxOptions.NoCheckBox);
            }

            var conStr = LocalSettings.Settings.ConnectString;
            var jap = selectedJap;

            // Deletion goes through JahresabschlussHelper on the local connection; on success
            // this window closes.
            bool delete = Helpers.JahresabschlussHelper.Delete(conStr, jap, false, null);
            if (delete)
            {
                this.Close();
            }
            else
            {
                SynMessageBoxResult result3 = SynMessageBox.ShowError("Beim Entfernen des JAP ist ein Fehler aufgetreten",
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
            }
        }
    }
}
