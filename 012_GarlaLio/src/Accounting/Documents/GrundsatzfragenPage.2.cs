using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        /// <summary>
        /// Clears all account assignments of the current year's capital-difference document and
        /// tells the user once. It does nothing when the document is missing or has no assignments.
        /// </summary>
        private void RemoveAccountAssignments()
        {
            using (var db = new WpSoftDatabase())
            {
                // Assignments are loaded eagerly so they can be deleted one by one within the same
                // connection.
                var dokument = db.WpDocuments.LoadWith(x => x.Assignments).FirstOrDefault(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                                                                                               x.WpDefaultDocumentId == WpDefaultDocumentSumGuid.AktiverUnterschiedsbetrag);
                if (dokument != null)
                {
                    if (dokument.Assignments.Any())
                    {
                        foreach (var assignment in dokument.Assignments)
                        {
                            db.Delete(assignment);
                        }

                        // Submits the deletions before the message is shown, so the reset has been
                        // stored by the time the user sees it.
                        db.Submit();
                        var result = SynMessageBox.Show("Der Aktive Unterschiedsbetrag im Kapitalkontoblatt wurde aufgrund von Änderungen an den Geschäftsführern im Deckblatt zurückgesetzt.", "Warnung", Screens.Current(), SynMessageBoxIcons.Info);
                    }
                }
            }
        }

        private static string? ExtractSelectedValue(object element)
        {
            // Default returned for hidden elements, unknown element types, blank text and panels
            // with no visible radio.
            string result = "0,00";
            var view = element as FrameworkElement;
            var breake = false;
            // Walks up the logical parents; if any ancestor is not Visible, the element counts as
            // hidden even when its own Visibility is Visible, and the default is returned.
            while (view != null && !breake)
            {
                view = view.Parent as FrameworkElement;
                if (view != null && view.Visibility != Visibility.Visible)
                {
                    breake = true;
                }
            }

            if (!breake)
            {
                var radio = element as SynRadioCheckBox;
                if (radio != null)
                {
                    if (radio.Visibility.Equals(Visibility.Visible))
                    {
                        // Tag is converted with ToString, so a radio without a Tag throws here
                        // instead of returning the default.
                        result = radio.Tag.ToString();
                    }
                }
                else
                {
                    var stack = element as StackPanel;
                    if (stack != null)
                    {
                        if (stack.Visibility == Visibility.Visible)
                        {
                            // Only the first visible radio in the panel counts; hidden options are
                            // skipped, and if none is visible the default "0,00" is kept.
                            var radio2 = stack.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(x => x.Visibility == Visibility.Visible);
                            if (radio2 != null)
                            {
                                result = radio2.Tag.ToString();
                            }
                        }
                    }
                    else
                    {
                        var text = element as TextBox;
                        if (text != null)
                        {
                            // Blank or whitespace text keeps the default rather than returning an
                            // empty value.
                            if (!string.IsNullOrWhiteSpace(text.Text))
                            {
                                if (text.Visibility.Equals(Visibility.Visible))
                                {
                                    result = text.Text;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        private void FillCapitalDocumentIds(WpSoftDatabase db, bool isComplementare)
        {
            int count = 0;
            List<Guid> ids;
            if (isComplementare)
            {
                // The count is compared against a fixed list of 15 document ids, so shareholders
                // beyond the fifteenth get no capital-share document.
                count = FirstShareHolders.Count;
                ids = new List<Guid> ()
                {
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer1,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer2,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer3,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer4,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer5,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer6,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer7,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer8,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer9,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer10,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer11,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer12,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer13,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer14,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer15,
                };
            }
            else
            {
                count = SecondShareHolders.Count;
                ids = new List<Guid> ()
                {
                    WpDefaultDocumentGuid.KapitalanteileKommanditist1,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist2,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist3,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist4,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist5,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist6,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist7,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist8,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist9,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist10,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist11,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist12,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist13,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist14,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist15,
                };
            }

            for (int i = 0; i < ids.Count; i++)
            {
                bool signed = false;
                var id = ids.ElementAtOrDefault(i);
                // Slots below the shareholder count are signed and the rest are unsigned, e.g.
                // with 3 shareholders slots 1–3 are signed and 4–15 unsigned. Every one of the 15
                // documents is initialised each time, so earlier signatures on surplus slots are
                // cleared.
                if (i < count)
                {
                    signed = true;
                }

                InitWpDocSignature(db, id, signed);
            }
        }

        private static string NormalizeDisplayValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Equals(""))
                {
                    return "";
                }
            }

            return value;
        }

        private bool HandleSignatureState(bool isSigned)
        {
            // An unsigned state resets the position number to 0 before anything else happens.
            if (!isSigned)
            {
                DocumentSignature.PositionNumber = 0;
            }

            if (isSigned)
            {
                // When signed, selects the shareholder automatically only if exactly one exists;
                // the result reports whether that selection happened.
                return ShareHolderDataGrid.SelectShareHolderIfIsOnlyOne(this, DocumentSignature, true);
            }

            return false;
        }

        private void RecalculateUnderestimatedAmount()
        {
            double sum = 0d;

            // Adds up the positive capital percentages of both shareholder lists; null and
            // non-positive values are ignored, and with no shareholders the sum stays 0.
            if (FirstShareHolders.Count > 0 || SecondShareHolders.Count > 0)
            {
                var allShareHolders = new List<ShareHolder>();
                // Both lists are merged only for summing; the order has no effect on the total.
                allShareHolders.AddRange(SecondShareHolders);
                allShareHolders.AddRange(FirstShareHolders);

                foreach (var acc in allShareHolders)
                {
                    var capital = acc.CapitalPercentage;
                    if (capital != null)
                    {
                        if (acc.CapitalPercentage > 0d)
                        {
                            sum += acc.CapitalPercentage.Value;
                        }
                    }
                }
            }

            // Books the sum only when it differs from the remaining value by at least 0.01, so
            // rounding noise below one cent does not trigger a new booking.
            if (Math.Abs(sum - ShareHolderDataGrid.CalculateRemainingValue(this)) >= 0.01)
            {
                ShareHolderDataGrid.AcceptAccountIntoBalanceSheet(this, sum);
            }
        }
    }
}
