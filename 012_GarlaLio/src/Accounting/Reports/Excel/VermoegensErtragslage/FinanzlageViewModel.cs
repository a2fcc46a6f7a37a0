/*
 * Holds the data behind a "Finanzlage" report view: document values, the current documents and
 * four ordered lists of item view models built once in the constructor. A title stored as the
 * ReportType of the ZahlenmodulFinanzLage document is read from the in-memory documents and
 * written both to the database and back into that list, so both stay in step. The reset command
 * clears that title, and IsDirty tells whether any item in the first three parts has unsaved
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Interface.Constants;
using LinqToDB;
using MinoTia;
using GarlaLio.Properties;
using GalaSoft.MvvmLight.CommandWpf;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage {
  public partial class FinanzlageViewModel : ViewModelBase {

    ICommand editCommand;
    ICommand resetCommand;

    readonly IList<WpDocumentValue> documentValues;
    readonly IList<WpDocument> Documents;
    readonly bool averageMode;

    const string SheetName = "Finanzlage";
    const string CvSuffix = "-CV";
    const string PvSuffix = "-PV";
    const string SignSuffix = "-Sign";
    const string UDefSuffix = "-UDef";

    const string ReportGuidPrimary = "99EC6C44-BC52-4767-8EC6-72AD2CD53FB2";
    const string ReportGuidSecondary = "7287B7C5-A94E-4A47-B3D8-EC454C7987B1";

    ObservableCollection<FinanzlageItemViewModel> cashFlowPart1Items;
    ObservableCollection<FinanzlageItemViewModel> cashFlowPart2Items;
    ObservableCollection<FinanzlageItemViewModel> cashFlowPart3Items;
    ObservableCollection<FinanzlageItemViewModel> cashFlowSummaryItems;

    /// <summary>
    /// Each sign entry pairs a display label and a document value id with two flags, set when the
    /// matching integer setting is non-zero.
    /// </summary>
    readonly List<SignItem> allSignItems = new()
    {
        new SignItem(
            Strings.AccountView_Box_Header_IncomeStatement_Result_Sign,
            DocumentValue.IGS_IST_Vorzeichen_PositivOderNegativ,
            Settings.Default.AccountView_Box_Header_IncomeStatement_Result_Sign_AddForPositive != 0,
            Settings.Default.AccountView_Box_Header_IncomeStatement_Result_Sign_AddForNegativ != 0),

        new SignItem(
            Strings.AccountView_Box_Header_IncomeStatement_Income_Sign,
            DocumentValue.IGS_IST_Vorzeichen_PositiveEinkuenfte,
            Settings.Default.AccountView_Box_Header_IncomeStatement_Income_Sign_AddForPositive != 0,
            Settings.Default.AccountView_Box_Header_IncomeStatement_Income_Sign_AddForNegativ != 0),

        new SignItem(
            Strings.AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign,
            DocumentValue.IGS_IST_Vorzeichen_VeraenderungEK,
            Settings.Default.AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForPositive != 0,
            Settings.Default.AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign_AddForNegativ != 0),

        new SignItem(
            Strings.AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign,
            DocumentValue.IGS_IST_Vorzeichen_Bilanzergebnis,
            Settings.Default.AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForPositive != 0,
            Settings.Default.AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign_AddForNegativ != 0),
    };

    readonly List<SignItem> filteredSigns;
    List<SignItem> pendingSigns;
    List<SignItem> extraSigns;
    ObservableCollection<FinanzlageItemViewModel> extraItems;
    double? cachedSourceDifference;

    // Ids of the four sign entries; their values are not part of this build.
    static class DocumentValue
    {
      internal static int IGS_IST_Vorzeichen_PositivOderNegativ => throw new NotSupportedException("the sign ids are not part of this build");
      internal static int IGS_IST_Vorzeichen_PositiveEinkuenfte => throw new NotSupportedException("the sign ids are not part of this build");
      internal static int IGS_IST_Vorzeichen_VeraenderungEK => throw new NotSupportedException("the sign ids are not part of this build");
      internal static int IGS_IST_Vorzeichen_Bilanzergebnis => throw new NotSupportedException("the sign ids are not part of this build");
    }

    /// <summary>
    /// The third argument is stored as averageMode; the four part collections are filled in a fixed
    /// order.
    /// </summary>
    public FinanzlageViewModel( IList<WpDocumentValue> documentValues, IList<WpDocument> currentDocuments, bool roundValues) {

      this.documentValues = documentValues;
      Documents = currentDocuments;
      averageMode = roundValues;

      // A separate list holding the four sign entries in their declared order, so later changes to
      // it leave allSignItems untouched.
      filteredSigns = new List<SignItem>
      {
          allSignItems[0],
          allSignItems[1],
          allSignItems[2],
          allSignItems[3],
      };

      cashFlowPart1Items = new ObservableCollection<FinanzlageItemViewModel>(BuildItems());
      cashFlowPart2Items = new ObservableCollection<FinanzlageItemViewModel>(BuildFinanceItems());
      cashFlowPart3Items = new ObservableCollection<FinanzlageItemViewModel>(BuildItemList());
      cashFlowSummaryItems = new ObservableCollection<FinanzlageItemViewModel>(BuildCashFlowItems());
    }

    public ICommand ResetCommand {
      get {
        // Created on first access and reused afterwards; it writes an empty title, then raises
        // ReportTitle so bound views read the cleared value.
        return resetCommand ??= new RelayCommand(() => {
          SaveTitle("");
          RaisePropertyChanged(() => ReportTitle);
        });
      }
    }

    /// <summary>
    /// Uses the first document in the in-memory list with the ZahlenmodulFinanzLage default id; if
    /// there is none, the title is an empty string rather than null.
    /// </summary>
    string ReadTitleFromDocuments() {
      WpDocument? document = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == (Guid)WpDefaultDocumentGuid.ZahlenmodulFinanzLage);
      if (document is not null) {
        return document.ReportType;
      }

      return string.Empty;
    }

    /// <summary>
    /// Opens its own connection for each call and looks up the ZahlenmodulFinanzLage row of the
    /// current Jahresabschluss.
    /// </summary>
    void SaveTitle(string reportSubType) {

      WpSoftDatabase db = new(WpSingleton.Instance.BuildCurrentConnectionString());
      try {
        ITable<WpDocument> table = db.WpDocuments;
        WpDocument? preRow = (from x in table where
                              x.WpDefaultDocumentId == (Guid)WpDefaultDocumentGuid.ZahlenmodulFinanzLage &&
                              x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss!.Id
                              select x).FirstOrDefault();
        // Nothing is written when no row exists or the title is unchanged, so saving the same
        // title twice costs only the lookup.
        if (preRow is not null && preRow.ReportType != reportSubType) {
          preRow.ReportType = reportSubType;
          db.Update(preRow);
          // Mirrors the new title into the in-memory document so ReadTitleFromDocuments returns it
          // without reloading from the database.
          WpDocument? otherSideRow = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == (Guid)WpDefaultDocumentGuid.ZahlenmodulFinanzLage);
          if (otherSideRow is not null) {
            otherSideRow.ReportType = reportSubType;
          }
        }
      } finally {
        // Dispose runs even if the query or the update throws, so the connection is released on
        // every path.
        db.Dispose();
      }
    }

    /// <summary>
    /// Only the first three parts count; the summary items are never checked. A null collection
    /// counts as clean because the comparison with true yields false.
    /// </summary>
    public bool IsDirty => cashFlowPart1Items?.Any(x => x.IsDirty) == true ||
          cashFlowPart2Items?.Any(x => x.IsDirty) == true ||
          cashFlowPart3Items?.Any(x => x.IsDirty) == true;
  }
}
