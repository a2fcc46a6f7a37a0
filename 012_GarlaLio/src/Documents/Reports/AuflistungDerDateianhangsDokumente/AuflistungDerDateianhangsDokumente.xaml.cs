using GarlaLio.MVVM.View;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using Holders;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente
{
    public partial class AuflistungDerDateianhangsDokumente : WpBasicPageWrapper
    {
        private readonly AttachmentsViewModel _viewModel =
            new AttachmentsViewModel();

        public AuflistungDerDateianhangsDokumente()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            _viewModel.LoadDocuments();
            DataContext = _viewModel;
        }
    }
}
