using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Konzern.Models;
using GarlaLio.Konzern.Windows;

namespace GarlaLio.Konzern.Helpers
{
    public partial class SimpleSelectorViewModel
    {
        /// <summary>
        /// Offers the given subsidiaries; those marked IsChecked form the selection.
        /// </summary>
        public void AddSubsidiaryCollection(ObservableCollection<Subsidiary> subsidiaries)
        {
            AllSelections = subsidiaries.ToList();
            SelectedEntities = new ObservableCollection<Subsidiary>(subsidiaries.Where(s => s.IsChecked));
        }

        /// <summary>
        /// Opens the SelectorWindow over AllSelections and takes over the checked subsidiaries.
        /// </summary>
        public virtual void ShowSelector()
        {
            RefreshCheckableEntities();

            var window = new SelectorWindow(checkableEntities) { Owner = App.MainWindow, Title = WindowHeader, Header = Header };
            if (window.ShowDialog() == true)
            {
                ApplyCheckedEntities();
            }
        }

        /// <summary>
        /// Writes the check marks of the dialog back: Subsidiary.IsChecked and SelectedEntities.
        /// </summary>
        protected void ApplyCheckedEntities()
        {
            foreach (var checkableEntity in checkableEntities)
            {
                ((Subsidiary)checkableEntity.Entity).IsChecked = checkableEntity.IsChecked;
            }

            SelectedEntities.Clear();
            foreach (var checkableEntity in checkableEntities.Where(c => c.IsChecked))
            {
                SelectedEntities.Add((Subsidiary)checkableEntity.Entity);
            }
        }
    }
}
