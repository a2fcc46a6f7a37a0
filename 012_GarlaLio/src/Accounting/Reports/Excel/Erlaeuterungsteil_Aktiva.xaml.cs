/*
 * Sets up the Aktiva explanation page by loading its XAML, then configuring year visibility, the
 * cancel button and Excel output from embedded values.
 */
using System.Windows.Controls;
using Holders;

namespace GarlaLio.Accounting.Reports.Excel
{
  /// <summary>
  /// Interaktionslogik für Erlaeuterungsteil_Aktiva.xaml
  /// </summary>
  public partial class ErlaeuterungsteilBilanzAktivaPage : ErlaeuterungsteilBasicPage
  {
    public ErlaeuterungsteilBilanzAktivaPage()
    {
      // Must run first, because InitExcel below uses ItemsPanel, which only exists once the XAML
      // has loaded.
      InitializeComponent();
      SetAccountingYearVisibility(EmbeddedData.ReadInt32(102608) != 0);
      InitCancelButtonUi();
      InitExcel(ItemsPanel, StringPool.ReadPackedString(469484), EmbeddedData.ReadInt32(102612));
    }
  }
}
