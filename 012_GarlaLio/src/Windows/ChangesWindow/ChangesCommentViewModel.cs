using GarlaLio.Commands;
using GarlaLio.Documents;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Windows.ChangesWindow
{
    /// <summary>
    /// DataContext of ChangesCommentWindow for one page: the user accepts the changes of the page
    /// (with a comment) or rejects them; WpBasicPageChanges.SaveChanges reads ChangesAccepted after
    /// the dialog has closed.
    /// </summary>
    public class ChangesCommentViewModel : ViewModelBase
    {
        public ChangesCommentViewModel(WpBasicPage page)
        {
            WpBasicPage = page;
            AcceptCommand = new DelegateCommand(() => CloseWindow(true));
            CancelCommand = new DelegateCommand(() => CloseWindow(false));
        }

        public WpBasicPage WpBasicPage { get; private set; }

        public ChangesCommentWindow CommentWindow { get; set; }

        public bool ChangesAccepted { get; private set; }

        public string Comment { get; set; }

        public DelegateCommand AcceptCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        private void CloseWindow(bool accepted)
        {
            ChangesAccepted = accepted;
            CommentWindow?.Close();
        }
    }
}
