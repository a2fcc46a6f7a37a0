using GarlaLio.MVVM.View;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using Holders;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente
{
    public partial class AuflistungDerDateianhangsDokumente : WpBasicPageWrapper
    {
        public static string DocumentTitle
        {
            get
            {
                if (CfgBusiness.GetInstance().Config.StatisticLabelIsMandatory())
                    return Loc.Tr("GarlaLio.Pages.Documents", "AuflistungDerDateianhangsDokumente_Title");
                else
                    return Loc.Tr("GarlaLio.Pages.Documents", "AuflistungDerDateianhangsDokumente_TitleAttachmentMissing");
            }
        }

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
