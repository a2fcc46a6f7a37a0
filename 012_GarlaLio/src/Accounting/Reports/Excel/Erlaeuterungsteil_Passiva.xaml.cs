/*
 * Sets up the Passiva explanation page: it loads the XAML, then sets year visibility, the cancel
 * button and Excel output from embedded values.
 */
using System.Windows.Controls;
using Holders;

namespace GarlaLio.Accounting.Reports.Excel
{
  /// <summary>
  /// Interaktionslogik für Erlaeuterungsteil_Passiva.xaml
  /// </summary>
  public partial class ErlaeuterungsteilBilanzPassivaPage : ErlaeuterungsteilBasicPage
  {
    public ErlaeuterungsteilBilanzPassivaPage()
    {
      // Must run before InitExcel, which needs the ItemsPanel created by the loaded XAML.
      InitializeComponent();
      SetAccountingYearVisibility(EmbeddedData.ReadInt32(102660) != 0);
      InitCancelButtonUi();
      InitExcel(ItemsPanel, StringPool.ReadPackedString(469852), EmbeddedData.ReadInt32(102664));
    }
  }
}
