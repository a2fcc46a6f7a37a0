/*
 * Shows the changes comment dialog, binding the given view model as DataContext and exposing it
 * again through ViewModel.
 */
using System.Windows;

namespace GarlaLio.Windows.ChangesWindow
{
    public partial class ChangesCommentWindow
    {
        public ChangesCommentWindow(ChangesCommentViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Reads DataContext back with a cast, so replacing DataContext with another type makes
        /// this throw.
        /// </summary>
        public ChangesCommentViewModel ViewModel => (ChangesCommentViewModel) DataContext;
    }

}
