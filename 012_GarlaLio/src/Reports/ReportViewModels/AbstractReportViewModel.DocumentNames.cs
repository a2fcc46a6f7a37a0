/*
 * Derives display names for the annual-surplus and balance-sheet-profit items from the signs of
 * the current and previous values, then writes each name onto this Jahresabschluss's two matching
 * stored documents. Each name builder calls UpdateDocumentName twice with the same text and
 * returns that text to the caller.
 */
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
            // Takes the first document of the current Jahresabschluss linked to the given default
            // document; LoadWith also loads that linked default document.
            var document = db.WpDocuments
                        .LoadWith(doc => doc.WpDefaultDocument)
                        .FirstOrDefault(doc => doc.JahresabschlussId == Jahresabschluss.Id &&
                              doc.WpDefaultDocumentId == defaultDocId);
            if (document != null)
            {
                try
                {
                    // Saves only when the name actually changes, so unchanged names cause no
                    // database write.
                    if (!documentName.Equals(document.Name))
                    {
                        document.Name = documentName;
                        db.Save(document);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the compare or save are logged and swallowed, so callers still
                    // get the computed name.
                    logger.Error(ex);
                }
            }
        }

        protected string GetNameJahresUeberschuss(WpSoftDatabase db, double currentValue, double previousValue)
        {
            var textJahresueberschuss = new StringBuilder();
            var textition = "Jahresüberschuss";

            // A negative current value replaces the base word; zero counts as non-negative.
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

            // Traced: 10 and 5 give "Jahresüberschuss" (empty suffix), -10 and -5 give "fehl", 10
            // and -5 give "Jahresüberschussfehl", -10 and 5 give "fehl".
            if (!textition2.Equals(textition))
            {
                textJahresueberschuss.Append(textition2);
            }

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
            // A null current value keeps "Bilanzgewinn", since a lifted comparison with null is
            // false anyway.
            if (currentValue != null)
            {
                if (currentValue < 0)
                {
                    textition = "verlust";
                }
            }

            textBilanzgewinn.Append(textition);

            // With a null previous value nothing is appended; traced, 2 and -1 give
            // "Bilanzgewinnverlust", while -2 and -1 give "verlust".
            if (previousValue != null)
            {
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

    }
}
