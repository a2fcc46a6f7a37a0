// Members of FinanzlageViewModel that nothing calls (no binding, no caller); they need Accounting.GetDateFormatFromCurrentAccountingYear,
// Accounting.PivotViewDocumentsFiltered*, Accounting.ColumnIsVisible, WpCompany, Settings.CurrentCurrencyType and the resource texts
// LfdJahr/DOC_WITHOUT_NUMBER/OHNE_BEZIFFERUNG, which exist nowhere. Moved verbatim from FinanzlageViewModel.RowValueAndTitle.cs.
// EditCommand (nothing binds it) needs DocumentLayoutChoiceViewmodel, which exists nowhere; moved verbatim from FinanzlageViewModel.cs.
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq;
using System.Text;
using Holders;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        public string CurrentYearHeader
        {
            get
            {
                var stringBuilder = new StringBuilder(
                    Accounting.GetDateFormatFromCurrentAccountingYear(Accounting.CurrentAccountingYear));

                stringBuilder.Append(StringPool.GetString2(6678));

                // The running-year label is added only when the pivot result has columns. The
                // null-conditional stops this from throwing when there is no final result.
                if (Accounting.PivotViewDocumentsFilteredFinalResult?.Columns is not null)
                {
                    stringBuilder.Append(WpResource.LfdJahr).Append(StringPool.GetString2(6678));
                }

                stringBuilder.Append(
                    WpCompany.DefaultCurrencySymbol(Settings.CurrentCurrencyType, true));

                return stringBuilder.ToString();
            }
        }

        public string CurrentYearCurrency
        {
            get
            {
                var stringBuilder = new StringBuilder();

                // The extra label is added only when the selected period contains the no-number
                // marker and that column is visible. A null visibility result counts as not
                // visible.
                if (Accounting.PivotViewDocumentsFilteredSelectedPeriod.Contains(WpResource.DOC_WITHOUT_NUMBER,
                        StringComparison.Ordinal))
                {
                    bool? isPreviousYearColumnVisible = Accounting.ColumnIsVisible(
                        Accounting.PivotViewDocumentsFilteredSelectedPeriod,
                        WpResource.DOC_WITHOUT_NUMBER,
                        Accounting.PivotViewDocumentsFilteredFinalResult.Columns);

                    if (isPreviousYearColumnVisible.GetValueOrDefault())
                    {
                        stringBuilder.Append(WpResource.OHNE_BEZIFFERUNG);
                    }
                }

                stringBuilder.Append(
                    WpCompany.DefaultCurrencySymbol(Settings.CurrentCurrencyType, true));

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// This mirrors CurrentYearHeader but passes false for the previous-year date format. It
        /// also adds the no-number label under the same rule as CurrentYearCurrency.
        /// </summary>
        public string PreviousYearHeader
        {
            get
            {
                var stringBuilder = new StringBuilder(
                    Accounting.GetDateFormatFromCurrentAccountingYear(
                        Accounting.CurrentAccountingYear, false));
                stringBuilder.Append(StringPool.GetString2(6678));

                // Unlike CurrentYearHeader, this reads Columns without a null-conditional, so it
                // needs a final result to be present.
                if (Accounting.PivotViewDocumentsFilteredFinalResult.Columns is not null)
                {
                    stringBuilder.Append(WpResource.LfdJahr).Append(StringPool.GetString2(6678));
                }

                if (Accounting.PivotViewDocumentsFilteredSelectedPeriod.Contains(WpResource.DOC_WITHOUT_NUMBER,
                        StringComparison.Ordinal))
                {
                    bool? isPreviousYearColumnVisible = Accounting.ColumnIsVisible(
                        Accounting.PivotViewDocumentsFilteredSelectedPeriod,
                        WpResource.DOC_WITHOUT_NUMBER,
                        Accounting.PivotViewDocumentsFilteredFinalResult.Columns);

                    if (isPreviousYearColumnVisible.GetValueOrDefault())
                    {
                        stringBuilder.Append(WpResource.OHNE_BEZIFFERUNG);
                    }
                }

                stringBuilder.Append(
                    WpCompany.DefaultCurrencySymbol(Settings.CurrentCurrencyType, true));

                return stringBuilder.ToString();
            }
        }


        public ICommand EditCommand {
          get {
            // The command is created once and reused for the lifetime of the view model.
            return editCommand ??= new RelayCommand(() => {
              string currentType = ReadTitleFromDocuments();
              string subType = DocumentLayoutChoiceViewmodel.Dialog(currentType);
              // An empty or null result means the dialog was cancelled, so the stored layout stays as
              // it is.
              if (string.IsNullOrEmpty(subType)) {
                return;
              }

              SaveTitle(subType);
              // The title is re-read by bindings after saving, which also covers the case where
              // nothing was written.
              RaisePropertyChanged(() => ReportTitle);
            });
          }
        }

    }
}
