using LinqToDB;
using ReportGenerator.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    using Constants = GarlaLio.Interface.Constants;
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        protected void UpdateDocumentName(WpSoftDatabase db, string documentName, Guid defaultDocId)
        {
            // Only the document of the current Jahresabschluss that is linked to this default
            // document is renamed. If there is none, nothing happens.
            var document = db.WpDocuments
                        .LoadWith(doc => doc.WpDefaultDocument)
                        .FirstOrDefault(doc => doc.JahresabschlussId == Jahresabschluss.Id &&
                              doc.WpDefaultDocumentId == defaultDocId);
            if (document != null)
            {
                try
                {
                    // The document is saved only when the name really changes, which avoids
                    // needless writes.
                    if (!documentName.Equals(document.Name))
                    {
                        document.Name = documentName;
                        db.Save(document);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so the caller still gets the computed
                    // name.
                    logger.Error(ex);
                }
            }
        }

        protected void UpdateCalculatedItem(WpSoftDatabase db, int valueType, double? currentValue, double? _previousValue)
        {
            var calculatedItem = db.CalculatedValues.FirstOrDefault(x => x.JahresabschlussId == Jahresabschluss.Id && x.ValueType == valueType);

            if (calculatedItem == null)
            {
                // With both values null and no stored row there is nothing to keep, so no row is
                // created.
                if (!currentValue.HasValue && !_previousValue.HasValue)
                {
                    return;
                }

                // IsNew marks a row that is not yet in the database, so Save can tell it apart
                // from an existing one.
                calculatedItem = new CalculatedValue
                {
                    ValueType = valueType,
                    JahresabschlussId = Jahresabschluss.Id,
                    IsNew = true
                };
            }

            // A null current value removes the stored row even when a previous value was given, so
            // a previous value alone is never kept.
            if (currentValue == null)
            {
                db.Delete(calculatedItem);
                return;
            }
            calculatedItem.CurrentValue = currentValue.Value;
            calculatedItem.PreviousValue = _previousValue;
            db.Save(calculatedItem);
        }

        protected string GetNameJahresUeberschuss(WpSoftDatabase db, double currentValue, double previousValue)
        {
            var textJahresueberschuss = new StringBuilder();
            var textition = "Jahresüberschuss";

            if (currentValue < 0)
            {
                textition = "fehl";
            }

            textJahresueberschuss.Append(textition);

            var textition2 = "";
            if (previousValue < 0)
            {
                textition2 = "fehl";
            }

            // The suffix is appended only when it differs from the first part. For example,
            // current 10 and previous -3 give "Jahresüberschussfehl", current -5 and previous -3
            // give "fehl", and current 10 and previous 4 give "Jahresüberschuss".
            if (!textition2.Equals(textition))
            {
                textJahresueberschuss.Append(textition2);
            }

            // The same name is written to both the GuV and the Passiv default document, so the two
            // stay in step.
            UpdateDocumentName(db, textJahresueberschuss.ToString(),
                Constants.WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV);
            UpdateDocumentName(db, textJahresueberschuss.ToString(),
                Constants.WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv);

            return textJahresueberschuss.ToString();
        }

        protected string GetNameBilanzgewinn(WpSoftDatabase db, double? currentValue, double? previousValue)
        {
            var textBilanzgewinn = new StringBuilder();
            var textition = "Bilanzgewinn";
            if (currentValue != null)
            {
                if (currentValue < 0)
                {
                    textition = "verlust";
                }
            }

            textBilanzgewinn.Append(textition);

            if (previousValue != null)
            {
                // A null previous value adds no suffix, and a null current value keeps the
                // "Bilanzgewinn" text.
                var textition2 = previousValue.Value < 0 ? "verlust" : "";
                if (!textition2.Equals(textition))
                {
                    textBilanzgewinn.Append(textition2);
                }
            }

            UpdateDocumentName(db, textBilanzgewinn.ToString(),
                Constants.WpDefaultDocumentGuid.BilanzgewinnVerlustGuV);
            UpdateDocumentName(db, textBilanzgewinn.ToString(),
                Constants.WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv);

            return textBilanzgewinn.ToString();
        }

        protected string GetFullNumbering(int level, List<int> _fullNumbering, ReportItem item)
        {
            var fullNumbering = new StringBuilder();
            for (var i = 0; i < _fullNumbering.Count; i += 1)
            {
                var n = GetNumberingAdditionByLevel(i, _fullNumbering[i], item);
                if (string.IsNullOrEmpty(n))
                {
                    continue;
                }
                // Entries made only of a separator, or empty, add nothing to the joined number.
                if (!n.Equals(")") &&
                    !n.Equals(".") &&
                    !n.Equals(":"))
                {
                    fullNumbering.Append(n);
                }
            }
            return fullNumbering.ToString();
        }
    }
}
