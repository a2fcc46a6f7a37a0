/*
 * Connects a page to its attachment-print view model. InitPage initializes the view model and then
 * makes it the DataContext. PrintPage shows a WindowDialogDrucken modally, passing it the printer
 * from PrintSignatures.GetSelectedPrinter and the view model's PrintAttachments.
 */
using GarlaLio.Documents;
using GarlaLio.MVVM.View;

namespace GarlaLio.Dms.Reports.DruckauswahlDms
{
  /// <summary>
  /// Interaktionslogik für DruckauswahlDms.xaml
  /// </summary>
  public partial class DruckauswahlDms : WpBasicPageWrapper
  {
    public const string DocumentTitle = "Druckauswahl Datenmanagementsystem";
    private readonly DruckauswahlDmsViewModel _attachmentPrintViewModel = new DruckauswahlDmsViewModel();

    public DruckauswahlDms()
    {
      InitializeComponent();
    }

    public override void InitPage()
    {
      base.InitPage();
      // Init runs before the view model becomes the DataContext, so bindings first read data that
      // is already initialized.
      _attachmentPrintViewModel.Init();
      DataContext = _attachmentPrintViewModel;
    }

    public override void PrintPage()
    {
      var printDialog = new WindowDialogDrucken(Documents.Helpers.PrintSignatures.GetSelectedPrinter(), _attachmentPrintViewModel.PrintAttachments, null, 1);
      var result = printDialog.ShowDialog();
    }
  }
}
