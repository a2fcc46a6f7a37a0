using System.Globalization;
using System.Linq;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using GarlaLio.Reports;
using GarlaLio.Helpers;
using System.Windows;
using GarlaLio.Interface;
using GongSolutions.Wpf.DragDrop;
using log4net;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
  public partial class FinanzlageViewModel : ViewModelBase
  {
    /// <summary>
    /// Fills the document fields for one report line; a field whose name is not found in
    /// item.WpDocumentValues is left untouched, so a missing field is skipped rather than created.
    /// </summary>
    public void RefreshWpDocumentValues(FinanzlageItemViewModel item)
    {
      // Field names are the line's NamePrefix joined to a column name, so each line only writes
      // its own fields.
      var finanzlage02Name = string.Concat(item.NamePrefix, C.SPALTE_2_NAME);
      var finanzlage03Name = string.Concat(item.NamePrefix, C.SPALTE_3_NAME);
      var finanzlage04Name = string.Concat(item.NamePrefix, C.SPALTE_4_NAME);

      var wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.Name == finanzlage02Name);
      if (wpDocumentValue != null)
      {
        // An absent amount clears the field instead of keeping the previous value; present amounts
        // are formatted with the current culture.
        wpDocumentValue.Value = !item.Betrag.HasValue ? string.Empty : item.Betrag.Value.ToString(CultureInfo.CurrentCulture);
      }
      wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.Name == finanzlage03Name);
      if (wpDocumentValue != null)
      {
        wpDocumentValue.Value = !item.BetragVorjahr.HasValue ? string.Empty : item.BetragVorjahr.Value.ToString(CultureInfo.CurrentCulture);
      }
      wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.Name == finanzlage04Name);
      if (wpDocumentValue != null)
      {
        var anzahlVerbindlichkeiten = item.Verbindlichkeiten.Count;
        // The count column is written with ToString() and no explicit culture.
        wpDocumentValue.Value = anzahlVerbindlichkeiten.ToString();
      }

      // Only summary lines fill the summary text column; on other lines that field is not changed.
      if (item.IstSummenprotokoll)
      {
        var finanzlage05Name = string.Concat(item.NamePrefix, C.SPALTE_5_NAME);
        wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.Name == finanzlage05Name);
        if (wpDocumentValue != null)
        {
          wpDocumentValue.Value = item.Summenprotokoll;
        }
      }
    }
  }
}
