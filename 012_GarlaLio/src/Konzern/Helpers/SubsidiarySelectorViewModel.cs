using System.Linq;
using System.Windows;
using System.Windows.Data;
using GarlaLio.Konzern.Models;
using GarlaLio.Konzern.Windows;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// Selector for group subsidiaries that warns before subsidiaries already entered in documents
    /// are dropped and then tells the documents which ones are switched off.
    /// </summary>
    public class SubsidiarySelectorViewModel : SimpleSelectorViewModel
    {
        public SubsidiarySelectorViewModel()
        {

        }

        /// <summary>
        /// Rebuilds the checkable list on every call, so no check state carries over from an
        /// earlier opening of the dialog.
        /// </summary>
        public override void ShowSelector()
        {
            // Checkable Entities für die ausgewählten Objekte befüllen
            checkableEntities.Clear();
            foreach (var entity in AllSelections.OfType<Subsidiary>())
            {
                var subsidiary = entity;
                var cEntity = new CheckableEntity(subsidiary, "Name", "ActiveState");
                cEntity.IsChecked = SelectedEntities.Any(sub => sub.Name == subsidiary.Name);
                checkableEntities.Add(cEntity);
            }

            SelectorWindow window = new SelectorWindow(checkableEntities, Config.ReadBoolConfig("Selector_ShowMultiple")); // Hier true übergeben, damit die Spalten stehen bleiben
            window.Owner = App.MainWindow;
            window.ShowCheckAll = Config.ReadBoolConfig("ConfigManager_ShowMarkAll");
            window.ShowUnCheckAll = Config.ReadBoolConfig("ConfigManager_ShowClearAll");
            window.ShowSearch = Config.ReadBoolConfig("ConfigManager_ShowSearch");
            var result = window.ShowDialog();

            // Je nachdem was im Fenster gemacht wurde (Ok-Button, X-Button) weitermachen oder nicht.
            if (result == true)
            {
                // Die alten Subsidiaries, die nicht mehr ausgewählt sind aus den Referrals entfernen
                var oldSubNames = SelectedEntities.Select(entity => entity.Name).ToList();
                // A subsidiary counts as kept if it is checked in the dialog, so only an unchecked one
                // lands in the removal list.
                var newSubNames = checkableEntities.Where(entity => entity.IsChecked)
                    .Select(entity => (Subsidiary) entity.Entity)
                    .Select(entity => entity.Name).ToList();
                // Except also removes duplicate names, so a name appears only once in the warning
                // even if several entries share it.
                var removeSubNames = oldSubNames.Except(newSubNames).ToList();

                // Aggregate throws on an empty sequence, so this check is needed before building
                // the name list; with nothing removed the dialog closes without a prompt.
                if (removeSubNames.Any())
                {
                    // Rückfrage, ob das wirklich gewünscht ist: OK = alle Doks bearbeiten, NOK = OK-Button
                    var answer = SynMessageBox.Show(App.MainWindow,
                        string.Format(App.GetTranslation("Die Konzernzweige [{0}] sind in Dokumenten eingetragen und werden dort markiert, wenn Sie nicht mehr in der Liste vorhanden sind.\r\nWollen Sie diese Konzernzweige trotzdem entfernen?", 
                            "The subsidiaries [{0}] are entered in documents and will be marked there, if they are no longer in the list.\r\nDo you really want to remove these subsidiaries?"),
                            removeSubNames.Aggregate((i, j) => i + ", " + j)), App.GetTranslation("Achtung", "Caution"),
                        SynMessageBoxButtons.YesNo); 

                    // Answering No returns before the refresh and before documents are notified,
                    // so the documents keep their previous subsidiary state.
                    if (answer == SynMessageBoxResult.No)
                        return; 
                }
                

                ApplyCheckedEntities();

                // Datasource auf Liste setzen
                CollectionViewSource.GetDefaultView(AllSelections)?.Refresh();

                // Die Doks müssen nachher wissen welche Firmen in der Tabelle abgeschaltet sind
                var removedSubNames = checkableEntities.Where(entity => entity.IsChecked == false)
                    .Select(entity => (Subsidiary) entity.Entity).Where(entity => entity.IsChecked == false)
                    .Select(entity => entity.Name).ToList();

                // Und jetzt benachrichtigen wir die Doks, die wichtigen Dinge, die sie nun verarbeiten müssen
                Documents.DocumentManager.SetNotActiveSubsidiaries(removedSubNames);
            }
        }
    }
}
