using GarlaLio.Documents.Umbuchungsliste.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    // Nothing calls this member (no XAML handler, no subscription); it needs ICanBeFinished<T>,
    // RaiseActivatedTab and UmbuchungslisteViewModel.IncludeOrExcludeAll, which exist nowhere.
    public partial class NichtNachvollzogeneBuchungenPage
    {
        //handling für Include / Exclude aller Dokumente in der Liste
        private void Item_IncludeChanged(object sender, string propertyName)
        {
            var recursiveTest = sender as ICanBeFinished<GarlaLio.Documents.Umbuchungsliste.ViewModel.MyAccount>;
            bool include = recursiveTest?.CanBeFinished ?? false; ;

            this.RaiseActivatedTab();

            var vm = DataContext as UmbuchungslisteViewModel;
            if (vm == null)
                return;

            vm.IncludeOrExcludeAll(propertyName, include);
        }
    }
}
