/*
 * Computes one value per report row of a financial-position view model from the `WpDocument`
 * entries in `Documents`, and builds the export title. `CalculateRowValue` looks up the document
 * for a sub-group id and chooses a formula by that id. Some ids pass the current-year value
 * through or scale it, some add a paired document's value, and balance-type ids take a signed
 * year-over-year difference, optionally net of a paired document's difference. `ReportTitle` joins
 * configuration text with the note of the GuV document, or falls back to a resource text.
 */
#region

using System;
using System.Linq;
using System.Text;
using Holders;
using GarlaLio.MVVM.ViewModel;
using WpDefaultDocumentGuid = GarlaLio.Interface.Constants.WpDefaultDocumentGuid;
using WpResource = GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage.FinanzlageViewModel.FinanzlageResource;
using GarlaLio.Konzern;
using WpDocument = GarlaLio.Models.Entities.WpDocument;

#endregion

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns null when there is no id, no document list or no matching document; otherwise
        /// the result depends on which group the id falls into. `cY` is reassigned in several
        /// branches and is used mostly to check whether a value is present.
        /// </summary>
        private double? CalculateRowValue(Guid wpDocumentSubGroupGuid)
        {
            double? result = null;

            if (wpDocumentSubGroupGuid == Guid.Empty)
            {
                return result;
            }

            if (Documents is null)
            {
                return result;
            }

            // Only the first document with a matching id is used, so later duplicates are ignored.
            var wpDocument = Documents.FirstOrDefault(item =>
                item.WpDefaultDocumentId == wpDocumentSubGroupGuid);

            if (wpDocument is null)
            {
                return result;
            }

            double? cY = wpDocument!.CurrentYearValue;

            //Aufwendungen für immaterielle Vermögensgegenstände des Anlagevermögens und
            //Sachanlagen
            //Steuern vom Einkommen und vom Ertrag

            if (cY.HasValue &&
                (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV ||
                 wpDocumentSubGroupGuid == WpDefaultDocumentGuid.AbschreibungenImmaterielleVermoegensgegenstaende ||
                 wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ErtragsSteuer))
            {
                // If one of these three ids has no current-year value, it skips this branch and
                // the later ones, and the final else returns that null value.
                if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV)
                {
                    cY = wpDocument.CurrentYearValue;

                    // The net-income row is the current-year value times an embedded integer
                    // factor.
                    double amount = EmbeddedData.GetInt(108532);

                    result = cY * amount;
                }
                else
                {
                    result = wpDocument.CurrentYearValue;
                }
            }
            else if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ZinsAufwand ||
                     wpDocumentSubGroupGuid == WpDefaultDocumentGuid.AusserordentlicherAufwand)
            {
                //SonstigerZinsErtragAufwand, AusserordentlicherErtragAufwand
                Guid? result0 = null;

                // Each expense id is paired with its income counterpart, so `result0` always has a
                // value inside this branch.
                if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ZinsAufwand)
                {
                    result0 = WpDefaultDocumentGuid.SonstigerZinsErtrag;
                }
                else if (wpDocumentSubGroupGuid ==
                         WpDefaultDocumentGuid.AusserordentlicherAufwand)
                {
                    result0 = WpDefaultDocumentGuid.AusserordentlicherErtrag;
                }

                if (result0.HasValue)
                {
                    var wpDocumentItem = Documents.FirstOrDefault(item =>
                        item.WpDefaultDocumentId == result0);

                    var cYHelper = wpDocument.CurrentYearValue;

                    // A missing own value is allowed only if the paired document exists and has a
                    // value; otherwise the row stays null.
                    if (cYHelper.HasValue is false)
                    {
                        if (wpDocumentItem is null)
                        {
                            return result;
                        }

                        cYHelper = wpDocumentItem!.CurrentYearValue;

                        if (cYHelper.HasValue is false)
                        {
                            return result;
                        }
                    }

                    // `aMS` is the paired document's value, or an embedded fallback number when
                    // there is no paired document or it has no value. For example, own 200 and
                    // paired 50 give 250, and own null with paired 50 gives 50 + 0 = 50.
                    double aMS = wpDocumentItem is not null && wpDocumentItem!.CurrentYearValue.HasValue
                        ? wpDocumentItem!.CurrentYearValue.Value
                        : EmbeddedData.ToDoubleValue(108536);

                    cY = wpDocument.CurrentYearValue;
                    double cYValuePLUS = cY.GetValueOrDefault();

                    result = aMS + cYValuePLUS;
                }
            }
            else if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.Rueckstellungen ||
                     wpDocumentSubGroupGuid == WpDefaultDocumentGuid.Vorraete ||
                     wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ForderungenLieferungenLeistungen ||
                     wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ForderungenSonstigeVgg ||
                     wpDocumentSubGroupGuid == WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen)
            {
                // A balance row needs at least one of the previous-year amount and the
                // current-year value; a missing one then counts as 0 below.
                cY = wpDocument.PreviousYearAmount;

                if (cY.HasValue is false)
                {
                    cY = wpDocument.CurrentYearValue;

                    if (cY.HasValue is false)
                    {
                        return result;
                    }
                }

                // The factor starts as one embedded value and is replaced by another when the
                // document's `Sign` matches either of two embedded codes.
                int sign = EmbeddedData.GetInt(108544);

                if ((int)wpDocument.Sign == EmbeddedData.GetInt(108548) ||
                    (int)wpDocument.Sign == EmbeddedData.GetInt(108552))
                {
                    sign = EmbeddedData.GetInt(108556);
                }

                double pYValue = wpDocument.PreviousYearAmount.GetValueOrDefault() * sign;
                double cYValue = wpDocument.CurrentYearValue.GetValueOrDefault() * sign;

                // This is the signed change. For example, current 120, previous 100 and factor s
                // give 20·s.
                result = cYValue - pYValue;

                WpDocument? pYDocument = null;

                // Only these two ids have a paired document. The other balance ids keep the plain
                // signed change.
                if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.ForderungenSonstigeVgg)
                {
                    pYDocument = Documents.FirstOrDefault(item =>
                        item.WpDefaultDocumentId ==
                        WpDefaultDocumentGuid.ForderungenLieferungenLeistungen);
                }
                else if (wpDocumentSubGroupGuid == WpDefaultDocumentGuid.Rueckstellungen)
                {
                    pYDocument = Documents.FirstOrDefault(item =>
                        item.WpDefaultDocumentId ==
                        WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen);
                }

                if (pYDocument is not null)
                {
                    cY = pYDocument!.CurrentYearValue;

                    // If the paired document has neither value, the unpaired change computed above
                    // is returned.
                    if (cY.HasValue is false)
                    {
                        cY = pYDocument.PreviousYearAmount;

                        if (cY.HasValue is false)
                        {
                            return result;
                        }
                    }

                    double p = pYDocument.PreviousYearAmount.GetValueOrDefault() * sign;

                    double c = pYDocument.CurrentYearValue.GetValueOrDefault() * sign;

                    // The paired document's change is subtracted, using this document's factor.
                    // For example, own 120/100, paired 50/40 and factor 1 give (120−50) − (100−40)
                    // = 10, which is 20 − 10.
                    result = cYValue - c - (pYValue - p);
                }
            }
            else
            {
                // Any other id returns the current-year value unchanged, which may be null.
                result = wpDocument.CurrentYearValue;
            }

            return result;
        }

        #region Public properties, indexers

        /// <summary>
        /// The title is built on every read, so it reflects the current configuration and
        /// `Documents` at that moment.
        /// </summary>
        public string ReportTitle
        {
            get
            {
                if (Config.ConfigHelper.LabService.IsNullOrEmpty() is false)
                {
                    var stringBuilder = new StringBuilder();

                    stringBuilder.Append(Config.ConfigHelper.LabService);

                    // The second configuration part is added, after a hyphen, only when the
                    // lab-service part is present as well.
                    if (Config.ConfigHelper.AzpArztpraxis.IsNullOrEmpty() is false)
                    {
                        stringBuilder.Append("-");

                        stringBuilder.Append(Config.ConfigHelper.AzpArztpraxis);
                    }

                    var wpDocument = Documents.FirstOrDefault(item =>
                        item.WpDefaultDocumentId ==
                        WpDefaultDocumentGuid.GuV);

                    // The GuV note is appended after a pooled separator string only when that
                    // document exists and its note is non-empty.
                    if (wpDocument is not null && wpDocument!.Notiz.IsNullOrEmpty() is false)
                    {
                        stringBuilder.Append(StringPool.GetString2(6678));

                        stringBuilder.Append(wpDocument!.Notiz);
                    }

                    return stringBuilder.ToString();
                }

                // An empty lab-service value skips all other parts, even when the other
                // configuration value or the note is set.
                return WpResource.EXPORT_DATA_TO_EXCEL_INSTITUTION_IS_NOT_SPECIFIED;
            }
        }

        // The export title reads the lab-service configuration and a resource text that are not
        // part of this build.
        static class Config
        {
            internal static class ConfigHelper
            {
                /// <summary>
                /// Reading either property throws `NotSupportedException`, so `ReportTitle` throws
                /// at its first check.
                /// </summary>
                internal static string LabService => throw new NotSupportedException("the lab-service configuration is not part of this build");
                internal static string AzpArztpraxis => throw new NotSupportedException("the lab-service configuration is not part of this build");
            }
        }

        public static class FinanzlageResource
        {
            public static string EXPORT_DATA_TO_EXCEL_INSTITUTION_IS_NOT_SPECIFIED => throw new NotSupportedException("the resource text is not part of this build");
        }

        #endregion
    }
}
