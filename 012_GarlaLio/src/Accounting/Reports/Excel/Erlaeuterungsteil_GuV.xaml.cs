/*
 * Sets up the GuV explanation page the same way as the Aktiva and Passiva pages. It also overrides
 * InitPage to print in portrait and to set the first group box's fold state from an embedded
 * value.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Holders;
using MinoTia;
using GarlaLio.Documents;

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
      this.PrintOptions.Orientation = PageOrientation.Portrait;
      // Only the first SynGroupBox in the logical tree is used; if there is none, the fold state
      // is left unchanged.
      var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault();
      if (groupBox != null)
      {
        // The integer is cast to Visibility, so only the value equal to Visible unfolds the box,
        // and any other value folds it.
        groupBox.IsUnfolded = (Visibility)EmbeddedData.ReadInt32(102616) == Visibility.Visible;
      }
    }

  }
}
