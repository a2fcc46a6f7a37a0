/*
 * Code-behind for a report page: when InitPage is called, it initializes the page's own view model
 * and then makes it the XAML binding source.
 */
using GarlaLio.MVVM.View;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using Holders;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente
{
    public partial class AuflistungDerDateianhangsDokumente : WpBasicPageWrapper
    {
        /// <summary>
        /// Created once per page instance, so repeated InitPage calls reuse and re-initialize this
        /// same object.
        /// </summary>
        private readonly AuflistungDerDateianhangsDokumenteViewModel _viewModel =
            new AuflistungDerDateianhangsDokumenteViewModel();

        public AuflistungDerDateianhangsDokumente()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            // Init runs before DataContext is assigned, so bindings first resolve against
            // initialized data.
            _viewModel.Init();
            DataContext = _viewModel;
        }
    }
}
