/*
 * Sets up a balance-sheet report view model for a Jahresabschluss: one main constructor builds the
 * report, puts a single space in blank item texts, cuts or keeps certain rows by GUID, fills in
 * missing leaf numbers and copies the result into the silent report. GenerateReport fills the
 * Aktiv rows and then the Passiv rows from stored documents for individual accounts, and hands
 * every other case to SetValueIndividual. CheckReport sums the rows between the "A k T i V" and "P
 * a S S i V" headers and the rows after the Passiv header, then shows a message box when they do
 * not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using ReportGenerator.Reports;
using ReportGenerator.ReportViewModels;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Microsoft.Practices.ObjectBuilder2;

namespace GarlaLio.Reports.ReportViewModels
{
    public partial class VermoegenslageViewModel : BilanzViewModel
    {
        /// <summary>
        /// The shorter constructors pass false for isSilent and for isMicroBilGSchemaVef, so they
        /// end in the three-argument constructor.
        /// </summary>
        public VermoegenslageViewModel(Jahresabschluss _jap)
            :this(_jap, false)
        {

        }
        public VermoegenslageViewModel(Jahresabschluss _jap, bool isSilent)
            : this(_jap, isSilent, false)
        {

        }

        public VermoegenslageViewModel(Jahresabschluss _jap, bool isSilent, bool isMicroBilGSchemaVef)
            : base(_jap)
        {
            RefreshReport(isSilent);
            IsMicroBilGSchema = isMicroBilGSchemaVef;
            // Report items whose text is null, empty or whitespace get a single space in place of
            // their text.
            report.Items.Where(c => (string.IsNullOrWhiteSpace(c.Text)))
                .ForEach(c => c.Text = " ");

            SetSpecialSilentReportReportItems();
            if (_report.BilanzReportItems.Any())
            {
                // The section headers are found by substring match on these exact spaced strings,
                // so a changed header text means nothing is found and the cleanup is skipped.
                var indexAktiv = _report.BilanzReportItems.FindIndex(c => c.Text.Contains("A k T i V"));
                var indexPassiv = _report.BilanzReportItems.FindIndex(c => c.Text.Contains("P a S S i V"));

                // The check passes only when exactly one row sits between the headers: Aktiv at
                // index 3 and Passiv at index 5 means the row at index 4 is checked.
                if (indexAktiv >= 0
                    && indexPassiv >= 0
                    && indexPassiv > indexAktiv
                    && (indexPassiv - indexAktiv) == 2)
                {
                    if (indexAktiv < _report.BilanzReportItems.Count)
                    {
                        var item = _report.BilanzReportItems[indexAktiv + 1];

                        // That single row is removed only if its GUID marks the uncovered-deficit
                        // Passiv entry, which leaves the two headers next to each other.
                        if (item != null
                            && item.GuidId.HasValue
                            && item.GuidId == WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragPassiv)
                            _report.BilanzReportItems.RemoveAt(indexAktiv + 1);
                    }
                }
                
            }
            
            // These rows are removed only outside the MicroBilG schema. Individual reports lose
            // the first- and second-rank bank financing rows, and all other reports lose the
            // Baudarlehen and Erhaltungsrueckstellungen rows.
            if (!isMicroBilGSchemaVef)
            {
                if (IsIndividual)
                {
                    _report.BilanzReportItems.RemoveAll(c => (c.GuidId == WpDefaultDocumentGuid.BaufinanzierungBankErstrangigPassiv)
                            || (c.GuidId == WpDefaultDocumentGuid.BaufinanzierungBankZweitrangigPassiv)
                    );
                }
                else
                {
                    _report.BilanzReportItems.RemoveAll(c => c.GuidId == WpDefaultDocumentGuid.Baudarlehen
                    || c.GuidId == WpDefaultDocumentGuid.ErhaltungsrueckstellungenPassiv);

                }
            }

            SetMissingNumbers();

            // Messages gathered while the report is built are dropped here, so a later CheckReport
            // only shows what it finds itself.
            errorMsg.Clear();

            copyToSilentReport();

        }

        protected override bool IsIndividual
        {
            get
            {
                return Jahresabschluss.IsIndividual();
            }
        }

        protected override bool IsTeur
        {
            get
            {
                // The flag is true only when jap exists, TaxData is not blank and the OPTION_TEUR
                // JSON key holds true. A missing key or a false value returns false.
                if (jap != null
                    && !string.IsNullOrWhiteSpace(jap.TaxData)
                    && (bool?)jap.TaxData.GetKeyValueOfJsonValue(WpBaseForm.OPTION_TEUR) == true)
                {
                    return (bool)jap.TaxData.GetKeyValueOfJsonValue(WpBaseForm.OPTION_TEUR);
                }

                return false;
            }
        }

        protected override void SetRootGuid()
        {
            // RootGuid gets the same GUID whichever way IsIndividual turns out.
            if (IsIndividual)
                RootGuid = WpDefaultDocumentGuid.AccountImportingVermoegenslage;
            else
                RootGuid = WpDefaultDocumentGuid.AccountImportingVermoegenslage;
        }

        public override void CheckReport()
        {
            var isValid = true;

            var aktivVal = _report.BilanzReportItems.FindIndex(a => a.Text.Contains("A k T i V"));

            // An Aktiv header at index 0 or one that is not found (-1) skips the balance
            // comparison.
            if (aktivVal > 0)
            {
                // The Passiv header is searched for starting at the Aktiv header's index, so an
                // earlier Passiv header is not used.
                var passivVal = _report.BilanzReportItems.FindIndex(aktivVal, c => c.Text.Contains("P a S S i V"));

                if (passivVal > 1)
                {
                    // Takes only the rows strictly between the headers: Aktiv at 2 and Passiv at 7
                    // gives GetRange(3, 4), which is indexes 3 to 6.
                    var items = _report.BilanzReportItems.GetRange(aktivVal + 1, passivVal - aktivVal - 1);

                    var amounts = GetSumsAsDouble(items);
                    var diffAkt = Math.Round(amounts[0],2);

                    // The Passiv side is every row after its header through to the end of the
                    // list.
                    var itemsPassiv = _report.BilanzReportItems.GetRange(passivVal + 1, _report.BilanzReportItems.Count - passivVal - 1);

                    var amountsPassiv = GetSumsAsDouble(itemsPassiv);
                    var diffPas = Math.Round(amountsPassiv[0], 2);

                    var differenz = Math.Round(diffAkt - diffPas,2);
                    // Only an Aktiv surplus of at least 0.01 is reported, and only when the Aktiv
                    // sum is at least 0.01. Aktiva 100.00 against Passiva 99.98 gives a difference
                    // of 0.02 and a message, while a Passiva surplus gives a negative difference
                    // and no message.
                    if (diffAkt >= 0.01D && differenz >= 0.01D)
                    {
                        errorMsg.AppendLine(DefaultReport.ErrorMessageAktiva).Append("(Aktiva = ").Append(CurrentFormatDecimal(diffAkt))
                            .AppendLine(", Passiva = ").Append(CurrentFormatDecimal(diffPas))
                            .Append(", Differenz = ").Append(CurrentFormatDecimal(differenz)).AppendLine(")");
                    }

                }
            }


            // Anything in errorMsg marks the report invalid, including text appended before this
            // method ran.
            if (errorMsg.Length > 0)
            {
                isValid = false;
                // Silent reports stay invalid but show no dialog.
                if (!_report.IsSilent)
                {
                    SynMessageBox.Show(errorMsg.ToString(), DefaultReport.ErrorMessageCheckHeader, GlobalSettings.MainWindowHandler,
                        SynMessageBoxIcons.Information);
                }
            }

            SetValidForDifferentProperty(isValid);
        }

        protected override void GenerateReport()
        {
            if (IsIndividual)
            {
                using (var db = new WpSoftDatabase(ConfigurationManager.WpConnection))
                {
                    // The template document is matched on the report's part, category and page
                    // number.
                    var doc = (from d in db.WpDocuments
                        where d.Part == _report.Part
                              && d.ReportCategoryId == _report.ReportCategoryId
                              && d.PageNumber == _report.PageNumber
                        select d).FirstOrDefault();

                    // Aktiv rows are added only when that template document exists. Every row
                    // starts at the same first Aktiv row and column I.
                    if (doc.IsValid())
                    {
                        var aktivas = (from d in CurrentWpDocuments
                                       where d.Part == PartEnum.Zero
                                               && d.ReportCategoryId == ReportCategoryCompleteEnum.VermoegenslageAktiv
                                       orderby d.PositionNo
                                       select d).ToList();
                        foreach (var item in aktivas)
                        {
                            int col = (int)Column.I;
                            int row = (int)AktivColspan.VermoegenslageAktivFirst;
                            if (item.IsValid())
                            {
                                AddToBilanz(db, doc, item, row, col);
                            }
                        }
                    }
                    // The totals taken after the Aktiv rows are kept for the balancing value at
                    // the end.
                    var amounts = GetTotalAmount();
                    SetValue(string.Empty, 11, 6, 8, amounts);

                    // Rows whose GUID is in ReportValuesGuids and whose part is Zero or Three take
                    // their number from the stored document value for this Jahresabschluss, which
                    // overwrites the value already computed.
                    if (documentValues.Any())
                    {
                        foreach (var item in _report.BilanzReportItems)
                        {
                            if (item != null
                                && item.GuidId.HasValue
                                && WpDefaultDocumentGuid.ReportValuesGuids.Contains(item.GuidId.Value)
                            )
                            {
                                if (item.Part == PartEnum.Zero
                                    || item.Part == PartEnum.Three)
                                {
                                    var docVal = (from dv in db.WpDocumentValues
                                        where dv.WpDocumentId == item.GuidId.Value
                                              && dv.JahresabschlussId == JahresabschlussId
                                        select dv
                              ).FirstOrDefault();

                                    if (docVal.IsValid())
                                    {
                                        // In TEUR mode the stored value is divided by
                                        // DefaultReport.TEUR_Diviisor before it is converted to
                                        // double.
                                        if (IsTeur)
                                        {
                                            item.Number = (docVal.Value / (decimal)DefaultReport.TEUR_Diviisor).ToDouble();
                                        }
                                        else
                                            item.Number = docVal.Value.ToDouble();
                                    }
                                }
                                
                                
                            }

                           
                        }
                    }

                   
                    var passivas = (from d in CurrentWpDocuments
                                    where d.Part == PartEnum.Zero
                                            && d.ReportCategoryId == ReportCategoryCompleteEnum.VermoegenslagePassiv
                                    orderby d.PositionNo
                                    select d).ToList();

                    foreach (var item in passivas)
                    {
                        int col = (int)Column.I;
                        int row = (int)AktivColspan.VermoegenslagePassivFirst;
                        if (item.IsValid())
                        {
                            // The trailing true sets AddToBilanz's extra parameter for the Passiv
                            // rows, which the Aktiv loop leaves at its default.
                            AddToBilanz(db, doc, item, row, col, true);
                        }
                    }

                    
                    var amounts2 = GetTotalAmount();

                    // (a - b) * -1 gives the second total minus the first. With amounts[0] at 500
                    // and amounts2[0] at 800 the value written is 300, and the second index is
                    // handled the same way.
                    SetValue("", 28, 6, 8, (amounts[0] - amounts2[0]) * -1, (amounts[1] - amounts2[1]) * -1);
                }
            }
            else
            {
                // Reports that are not individual are filled only through
                // SetValueIndividual(false) and never touch the database here.
                SetValueIndividual(false);
            }
        }

        /// <summary>
        /// For individual reports only, rows in part Zero or Three that have a parent but are
        /// nobody's parent get a null Number or NumberEW set to 0. Values that are already set stay
        /// as they are.
        /// </summary>
        private void SetMissingNumbers()
        {
            if (IsIndividual)
            {
                if (_report.BilanzReportItems != null)
                {
                    foreach (var doc in _report.BilanzReportItems)
                    {
                        if (doc != null
                            && (doc.Part == PartEnum.Zero || doc.Part == PartEnum.Three)
                            && doc.WpDocument != null
                            && doc.WpDocument.ParentId.HasValue)
                        {
                            // For each candidate this scans the whole list for a child, so the
                            // cost grows with the square of the row count.
                            if (!_report.BilanzReportItems.Any(c => c.WpDocument != null
                                && doc.WpDocument.Id.Equals(c.WpDocument.ParentId)))
                            {
                                doc.Number = doc.Number ?? 0d;
                                doc.NumberEW = doc.NumberEW ?? 0d;
                            }

                        }
                    }

                }
            }

            

        }
    }
}
