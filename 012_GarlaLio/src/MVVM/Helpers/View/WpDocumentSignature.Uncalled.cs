using GarlaLio.MVVM.Helpers.ViewModel;

namespace GarlaLio.MVVM.Helpers.View
{
    public partial class WpDocumentSignature
    {
        protected override void InsertSuggestionForFolderName()
        {
            // The base suggestion runs first; the view model then adds its own for the current
            // document folder.
            base.InsertSuggestionForFolderName();
            SignatureViewModel vm = DataContext as SignatureViewModel;
            if (vm != null)
            {
                vm.InsertSuggestion("CurrentDocumentFolderName");
            }
        }
    }
}
