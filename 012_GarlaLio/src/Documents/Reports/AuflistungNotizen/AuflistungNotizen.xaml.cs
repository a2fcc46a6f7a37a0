/*
 * Loads documents into a note view model when the page initializes and binds the content grid to
 * that view model.
 */
using Holders;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.MVVM.View;

namespace GarlaLio.Documents.Reports.AuflistungNotizen
{
    public partial class AuflistungNotizen : WpBasicPageWrapper
    {
        private readonly DocumentNoteViewModel _viewModel = new DocumentNoteViewModel();

        public AuflistungNotizen()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            this.DataContext = this;
            _viewModel.LoadDocuments();
            // Overrides the inherited page context so bindings inside the grid resolve against the
            // view model.
            this.ContentGrid.DataContext = _viewModel;
        }
    }
}
