using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
    }
}
