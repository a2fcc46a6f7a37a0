using System.Windows;
using System.Windows.Controls;
using Holders;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Reports.AufstellungDatenbankInhalt
{
    /// <summary>
    /// Interaction logic for AufstellungDatenbankInhalt.xaml
    /// </summary>
    public partial class AufstellungDatenbankInhalt : WpBasicPageWrapper
    {
        private readonly AufstellungDatenbankInhaltViewModel _viewModel = new AufstellungDatenbankInhaltViewModel();

        public AufstellungDatenbankInhalt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page itself is the DataContext, and the grid gets the report view model, so bindings
        /// inside ContentGrid resolve against ReportContentViewModel.
        /// </summary>
        public override void InitPage()
        {
            // set datacontext such that we can access the objects bound in XAML
            this.DataContext = this;

            // Loading runs before the grid is bound, so the list is already filled when bindings
            // first read Contents.
            _viewModel.Init();
            this.ContentGrid.DataContext = _viewModel;
        }
    }
}
