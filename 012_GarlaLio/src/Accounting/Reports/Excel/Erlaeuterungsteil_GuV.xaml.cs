using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Accounting_BusinessLogic.Reports;
using Logging;
using System.Windows.Threading;
using Holders;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel
{
  /// <summary>
  /// Interaktionslogik für Erlaeuterungsteil_GuV.xaml
  /// </summary>
  public partial class ErlaeuterungsteilBilanzGuVPage : ErlaeuterungsteilBasicPage
  {
    public ErlaeuterungsteilBilanzGuVPage()
    {
      InitializeComponent();
      SetAccountingYearVisibility(EmbeddedData.ReadInt32(102636) != 0);
      InitCancelButtonUi();
      InitExcel(ItemsPanel, StringPool.ReadPackedString(469673), EmbeddedData.ReadInt32(102640));
    }

    public override void InitPage()
    {
      UIHelper.DeleteQuerFormat(this);
      // Only the first group box found is adjusted; any others keep their default collapse state.
      var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault();
      // A layout without any group box is allowed and simply skips this step.
      if (groupBox != null)
      {
        // The stored integer is cast directly to a Visibility value.
        SynGroupBoxManager.SetCollapseVisibilityState(groupBox, (Visibility)EmbeddedData.ReadInt32(102616));
      }
    }

  }
}
