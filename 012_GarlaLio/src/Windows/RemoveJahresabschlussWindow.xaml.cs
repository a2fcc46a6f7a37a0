using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using StringResources = GarlaLio.Interface.Resources.StringResources;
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

            // The unit of work only lives while the client list is loaded; later reads go through
            // the selected client.
            using (var unitOfWork = WpModelUnitOfWork.GetUnitOfWork(LocalSettings.Settings.ConnectString))
                MandantJapSelector.UpdateMandantenCollection(ClientNavigator.Get(unitOfWork));

            // Subscribed after the initial fill, so loading the client list does not trigger a
            // closing refresh before the handler exists.
            MandantJapSelector.CurrentyMandantChanged += (sender, args) => UpdateJahresabschlussCollection(args.Value);
        }

        private void UpdateJahresabschlussCollection(Mandant ma)
        {
            // With no client selected the closing list is cleared, so no closing from a previous
            // client stays selectable.
            if (ma == null)
            {
                MandantJapSelector.UpdateJapCollection(null);
                return;
            }

            // Only closed, archived or backed-up closings are listed, newest backup first;
            // archived ones still appear but are refused on removal.
            var allJaps = ma.GetJahresabschlossen();
            MandantJapSelector.UpdateJapCollection(
            from j in allJaps
            where (j.IsClosed() || j.IsArchivedOnSynServer() || j.GetCurrentBackupStatus()
                            == BackupStatus.HasOriginalJapFile)
            orderby j.DatumBackupBeendet descending
            select j);
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            var selectedMandant = MandantJapSelector.GetCurrentMandant();
            var selectedJap = MandantJapSelector.GetCurrentJahresabschluss();
            // The client is checked before the closing because the closing list depends on the
            // chosen client.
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

            // The checks run in order active, archived, creating; each shows its own message and
            // stops before anything is deleted.
            if (selectedJap.IsActive())
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsActive,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            if (selectedJap.IsArchivedOnSynServer())
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsArchived,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            if (selectedJap.IsCreating())
            {
                SynMessageBoxResult result = SynMessageBox.ShowError(StringResources.remove_IsCreating,
                    StringResources.remove_Error, this,
                    SynMessageBoxButtons.Ok);
                return;
            }

            // Finished closings get an extra warning before removal.
            if (selectedJap.IsClosed())
            {
                var messageText = string.Format(
                    "Achtung! Der Jahresabschluss ist fertig gestellt." +
                    "\r\nSoll er wirklich entfernt werden?");
                SynMessageBoxResult warning3Result = SynMessageBox.ShowWarning(messageText,
                    StringResources.remove_Confirm, this,
                    SynMessageBoxCheckBoxOptions.NoCheckBox);
            }

            var conStr = WpModelUnitOfWork.GetUnitOfWork(LocalSettings.Settings.ConnectString);
            var jap = selectedJap.Id;

            // Deletion works by closing Id through a fresh unit of work; on success the
            // administration view is refreshed before this window closes.
            bool delete = WpJapUnitOfWork.DeleteJapComplete(conStr, jap);
            if (delete)
            {
                RadNavigationManager.ShowAllAdministration();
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
