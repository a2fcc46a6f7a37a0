/*
 * Writes an item's amounts, the count of its Verbindlichkeiten and, for summary-protocol items,
 * its Summenprotokoll into the matching document fields. Each field is found by its PersistenceId,
 * which is the item's NamePrefix followed by a column suffix from C.
 */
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
    /// Each lookup takes the first WpDocumentValue with a matching PersistenceId; a column with no
    /// matching field is left as it is, and no field is ever added.
    /// </summary>
    public void RefreshWpDocumentValues(FinanzlageItemViewModel item)
    {
      var finanzlage02Name = string.Concat(item.NamePrefix, C.SPALTE_2_NAME);
      var finanzlage03Name = string.Concat(item.NamePrefix, C.SPALTE_3_NAME);
      var finanzlage04Name = string.Concat(item.NamePrefix, C.SPALTE_4_NAME);

      var wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.PersistenceId == finanzlage02Name);
      if (wpDocumentValue != null)
      {
        // An empty Betrag clears the field to an empty string; otherwise the current culture
        // formats it, so 1234.5 becomes "1234,5" under a German culture.
        wpDocumentValue.ControlValue = !item.Betrag.HasValue ? string.Empty : item.Betrag.Value.ToString(CultureInfo.CurrentCulture);
      }
      wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.PersistenceId == finanzlage03Name);
      if (wpDocumentValue != null)
      {
        wpDocumentValue.ControlValue = !item.BetragVorjahr.HasValue ? string.Empty : item.BetragVorjahr.Value.ToString(CultureInfo.CurrentCulture);
      }
      wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.PersistenceId == finanzlage04Name);
      if (wpDocumentValue != null)
      {
        var anzahlVerbindlichkeiten = item.Verbindlichkeiten.Count;
        // The count is formatted with no explicit culture, unlike the two amounts.
        wpDocumentValue.ControlValue = anzahlVerbindlichkeiten.ToString();
      }

      if (item.IstSummenprotokoll)
      {
        // This name is built only inside the branch, so items that are not summary protocols never
        // reach column 5.
        var finanzlage05Name = string.Concat(item.NamePrefix, C.SPALTE_5_NAME);
        wpDocumentValue = item.WpDocumentValues.FirstOrDefault(r => r.PersistenceId == finanzlage05Name);
        if (wpDocumentValue != null)
        {
          // Summenprotokoll is copied as it is, without formatting.
          wpDocumentValue.ControlValue = item.Summenprotokoll;
        }
      }
    }

    // Field-name suffixes of the report columns: column 2 holds the current, column 3 the previous
    // year's value (CvSuffix/PvSuffix); the names of columns 4 and 5 are not part of this build.
    static class C
    {
      internal const string SPALTE_2_NAME = CvSuffix;
      internal const string SPALTE_3_NAME = PvSuffix;
      internal static string SPALTE_4_NAME => throw new System.NotSupportedException("the column name is not part of this build");
      internal static string SPALTE_5_NAME => throw new System.NotSupportedException("the column name is not part of this build");
    }
  }
}
