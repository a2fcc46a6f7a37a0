/*
 * Steps the default collection view of SubSectorList through each row with a refresh at each step,
 * then puts the view's current position back where it was.
 */
using System.Windows.Data;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        private void RefreshRowPositions()
        {
            // Saved as an index, not an item, so a refresh that reorders rows can restore a
            // different item.
            int currentPosition = CollectionViewSource.GetDefaultView(SubSectorList).CurrentPosition;
            for (int i = 0; i < SubSectorList.Count; i++)
            {
                // On an empty list the loop does nothing.
                CollectionViewSource.GetDefaultView(SubSectorList).MoveCurrentToPosition(i);
                CollectionViewSource.GetDefaultView(SubSectorList).Refresh();
            }
            // The saved index can be -1 (before the first row), which MoveCurrentToPosition
            // accepts.
            CollectionViewSource.GetDefaultView(SubSectorList).MoveCurrentToPosition(currentPosition);
        }
    }
}
