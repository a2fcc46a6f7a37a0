using System;
using System.Diagnostics;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using GarlaLio.Documents;
using GarlaLio.Models;

namespace GarlaLio.Reports
{
    public class Report_Basic : Telerik.Reporting.Report
    {
        /// <summary>
        /// Ratio used to shrink widths when going landscape to portrait; landscape uses its
        /// inverse, e.g. 600 units wide in portrait become about 900 in landscape, and 900 shrink
        /// back to about 600.
        /// </summary>
        public const double skalierungsFaktor = 0.6666666666666;

        /// <summary>
        /// Standardmässig soll die Seitenausrichtung Hochformat sein.
        /// </summary>
        public bool DefaultOrientationPortrait { get; set; }

        /// <summary>
        /// Falls die Seitenausrichtung Hochformat nicht unterstützt wird, dann muss dieses Flag auf false gesetzt werden.
        /// </summary>
        public bool supportsPortrait { get; set; }

        /// <summary>
        /// Falls die Seitenausrichtung Querformat nicht unterstützt wird, dann muss dieses Flag auf false gesetzt werden.
        /// </summary>
        public bool supportsLandscape { get; set; }

        /// <summary>
        /// Der aktuell relevante Skalierungsfaktor. Dieser wird intern über die 
        /// Querformat-Einstellung gesetzt.
        /// </summary>
        protected double aktSkalierungsfaktor = 1.0;

        /// <summary>
        /// By default a report is portrait only; subclasses must set supportsLandscape to true
        /// before landscape requests have any effect.
        /// </summary>
        public Report_Basic()
        {
            this.DefaultOrientationPortrait = true;
            this.supportsPortrait = true;
            this.supportsLandscape = false;
        }


        /// <summary>
        /// Stellt die Breite der Textboxen passend zu einem A4-Hochformat bzw einem A4-Querformat ein.
        /// </summary>
        public virtual void setzeSeitenausrichtung(bool istQuerformat)
        {
            // A requested orientation the report does not support is ignored entirely, leaving the
            // page settings, the width and aktSkalierungsfaktor unchanged.
            if ((istQuerformat && !supportsLandscape) || (!istQuerformat && !supportsPortrait))
                return;

            // Scaling happens only on an actual change of orientation, so calling this twice with
            // the same value does not rescale the width a second time.
            if (PageSettings.Landscape != istQuerformat)
            {
                PageSettings.Landscape = istQuerformat;
                // The factor is applied to the current width, not to a stored base width, so each
                // switch multiplies by 1.5 or by 0.666…; repeated round trips can drift slightly
                // because the constant is not exactly two thirds.
                if (istQuerformat && supportsLandscape)
                    aktSkalierungsfaktor = 1.0 / skalierungsFaktor;
                else
                    aktSkalierungsfaktor = Report_Basic.skalierungsFaktor;

                // Only the report width is scaled here; subclasses that override this method are
                // responsible for rescaling their own text boxes, for example with the Rescale
                // helpers and aktSkalierungsfaktor.
                Width = Width.Multiply(aktSkalierungsfaktor);
            }
        }

        /// <summary>
        /// Stellt die Breite der Textboxen passend zu Seitenausrichtung-Einstellung ein.
        /// </summary>
        public void setzeSeitenausrichtung(Seitenausrichtung seitenAusrichtung)
        {
            // Any other value of Seitenausrichtung leaves the orientation unchanged.
            if (seitenAusrichtung == Seitenausrichtung.saHochformat)
                setzeSeitenausrichtung(false);
            else if (seitenAusrichtung == Seitenausrichtung.saQuerformat)
                setzeSeitenausrichtung(true);
        }

        /// <summary>
        ///     Findet eine HTML-Textbox im Report anhand name-Attribut heraus.
        /// </summary>
        /// <returns>
        ///     Bei Erfolg gefundene HTML-Textbox, ansonsten Null.
        /// </returns>
        protected HtmlTextBox findHtmlTextBoxByName(String textBoxName)
        {
            HtmlTextBox gefundeneTextbox = null;
            HtmlTextBox aktTextBox = null;
            // The search only goes two levels deep: the items of each top-level section. Boxes
            // nested inside panels or further containers are not found.
            foreach (Telerik.Reporting.ReportItemBase aktItem in Items)
            {
                foreach (ReportItem aktReportItem in aktItem.Items)
                {
                    if (aktReportItem is HtmlTextBox)
                    {
                        aktTextBox = (HtmlTextBox)aktReportItem;
                        // The name comparison is ordinal and case sensitive; the first match wins
                        // if several items share a name.
                        if (aktTextBox.Name == textBoxName)
                        {
                            gefundeneTextbox = aktTextBox;
                            break;
                        }
                    }
                }
                // Stops the outer loop as well once the inner loop has found a match.
                if (gefundeneTextbox != null)
                    break;
            }
            return gefundeneTextbox;
        }

        /// <summary>
        ///     Findet eine Textbox im Report anhand name-Attribut heraus.
        /// </summary>
        /// <returns>
        ///     Bei Erfolg gefundene Textbox, ansonsten Null.
        /// </returns>
        protected TextBox findTextBoxByName(String textBoxName)
        {
            TextBox gefundeneTextbox = null;
            TextBox aktTextBox = null;
            // Same two-level search as findHtmlTextBoxByName, but for plain TextBox items; an
            // HtmlTextBox with the same name is not returned here.
            foreach (Telerik.Reporting.ReportItemBase aktItem in Items)
            {
                foreach (ReportItem aktReportItem in aktItem.Items)
                {
                    if (aktReportItem is TextBox)
                    {
                        aktTextBox = (TextBox)aktReportItem;
                        if (aktTextBox.Name == textBoxName)
                        {
                            gefundeneTextbox = aktTextBox;
                            break;
                        }
                    }
                }
                if (gefundeneTextbox != null)
                    break;
            }
            return gefundeneTextbox;
        }

        /// <summary>
        ///     Rescaled die Breite und eventuell auch die X-Position einer TextBox abgängig von der Skalierung.
        /// </summary>
        protected void RescaleTextBox(TextBox aktTextBox, double aktSkalierungsfaktor, bool doRepositionX)
        {
            // The factor is the caller's parameter, which hides the aktSkalierungsfaktor field of
            // the same name.
            aktTextBox.Width = aktTextBox.Width.Multiply(aktSkalierungsfaktor);
            // Y stays unchanged; move X only for items whose left edge should follow the scaled
            // page, such as boxes in a right-hand column.
            if (doRepositionX)
                aktTextBox.Location = new PointU(aktTextBox.Location.X.Multiply(aktSkalierungsfaktor), aktTextBox.Location.Y);
        }

        /// <summary>
        ///     Rescaled die Breite und eventuell auch die X-Position einer CheckBox abgängig von der Skalierung.
        /// </summary>
        protected void RescaleCheckBox(CheckBox aktCheckBox, double aktSkalierungsfaktor, bool doRepositionX)
        {
            aktCheckBox.Width = aktCheckBox.Width.Multiply(aktSkalierungsfaktor);
            if (doRepositionX)
                aktCheckBox.Location = new PointU(aktCheckBox.Location.X.Multiply(aktSkalierungsfaktor), aktCheckBox.Location.Y);
        }

        /// <summary>
        ///     Rescaled die Breite und eventuell auch die X-Position einer HTML-TextBox abgängig von der Skalierung.
        /// </summary>
        protected void RescaleTextBox(HtmlTextBox aktTextBox, double aktSkalierungsfaktor, bool doRepositionX)
        {
            aktTextBox.Width = aktTextBox.Width.Multiply(aktSkalierungsfaktor);
            if (doRepositionX)
                aktTextBox.Location = new PointU(aktTextBox.Location.X.Multiply(aktSkalierungsfaktor), aktTextBox.Location.Y);
        }

        #region Methoden für Ergebnis, Grundsatztexte, PageModel.Name



        /// <summary>
        /// Falls für das Feld Ergebnis eine nicht leere Zeichenkette übergeben wird, dann  wird die Zeichenkette in der 
        /// htbErgebnis-Textbox angezeigt, ansonsten wird diese Textbox ausgeblendet.
        /// </summary>
        protected void SetzeErgebnis(String Ergebnis1, String Ergebnis2, String Ergebnis3)
        {
            // A missing box is silently skipped, so reports without a second or third result field
            // can still call this with all three arguments.
            HtmlTextBox htbErgebnisLocal = findHtmlTextBoxByName("htbErgebnis");
            if (htbErgebnisLocal != null)
            {
                if (!String.IsNullOrEmpty(Ergebnis1))
                {
                    htbErgebnisLocal.Value = Ergebnis1;
                    htbErgebnisLocal.Visible = true;
                }
                else
                {
                    // The value is also cleared, so stale text cannot reappear if the box is made
                    // visible again elsewhere.
                    htbErgebnisLocal.Value = "";
                    htbErgebnisLocal.Visible = false;
                }
            }

            htbErgebnisLocal = findHtmlTextBoxByName("htbErgebnis2");
            if (htbErgebnisLocal != null)
            {
                if (!String.IsNullOrEmpty(Ergebnis2))
                {
                    htbErgebnisLocal.Value = Ergebnis2;
                    htbErgebnisLocal.Visible = true;
                }
                else
                {
                    htbErgebnisLocal.Value = "";
                    htbErgebnisLocal.Visible = false;
                }
            }

            htbErgebnisLocal = findHtmlTextBoxByName("htbErgebnis3");
            if (htbErgebnisLocal != null)
            {
                if (!String.IsNullOrEmpty(Ergebnis3))
                {
                    htbErgebnisLocal.Value = Ergebnis3;
                    htbErgebnisLocal.Visible = true;
                }
                else
                {
                    htbErgebnisLocal.Value = "";
                    htbErgebnisLocal.Visible = false;
                }
            }
        }

        /// <summary>
        /// Falls für das Feld Grundsatz eine nicht leere Zeichenkette übergeben wird, dann 
        /// wird die Zeichenkette in der htbGrundsatz-Textbox angezeigt, ansonsten wird diese Textbox ausgeblendet.
        /// </summary>
        protected void SetzeGrundsatz(String GrundSatzText)
        {
            HtmlTextBox htbGrundsatzLocal = findHtmlTextBoxByName("htbGrundsatz");
            if (htbGrundsatzLocal != null)
            {
                if (!String.IsNullOrEmpty(GrundSatzText))
                {
                    htbGrundsatzLocal.Visible = true;
                    htbGrundsatzLocal.Value = GrundSatzText;
                }
                else
                {
                    htbGrundsatzLocal.Visible = false;
                    htbGrundsatzLocal.Value = "";
                }
            }
        }

        /// <summary>
        /// Falls DocumentTitle und/oder PageTitle gefunden werden können, dann lässt sich hiermit die Überschrift in Header und
        /// Title dieses Reports ersetzen.
        /// </summary>
        protected void SetzeDocumentTitles(String ReportDocumentTitle, String ReportPageTitle)
        {
            // Both the page-header and the report-header copies of each title are set, so either
            // layout variant shows the same text.
            TextBox txbToChangeLocal = findTextBoxByName("pageHeaderDocumentTitle");
            if (txbToChangeLocal != null)
            {
                txbToChangeLocal.Value = ReportDocumentTitle;
            }

            txbToChangeLocal = findTextBoxByName("reportHeaderDocumentTitle");
            if (txbToChangeLocal != null)
            {
                txbToChangeLocal.Value = ReportDocumentTitle;
            }

            txbToChangeLocal = findTextBoxByName("pageHeaderPageTitle");
            if (txbToChangeLocal != null)
            {
                txbToChangeLocal.Value = ReportPageTitle;
            }

            txbToChangeLocal = findTextBoxByName("reportHeaderPageTitle");
            if (txbToChangeLocal != null)
            {
                txbToChangeLocal.Value = ReportPageTitle;
            }

            // DocumentName is always set, even when none of the boxes exist; with a page title it
            // reads "page title - document title".
            if (String.IsNullOrEmpty(ReportPageTitle))
                DocumentName = ReportDocumentTitle;
            else
                DocumentName = ReportPageTitle + " - " + ReportDocumentTitle;
        }

        /// <summary>
        /// Falls Mandant und/oder Stichtag gefunden werden können, dann lässt sich hiermit deren Inhalt
        /// ersetzen.
        /// </summary>
        protected void SetzeMandantStichtag()
        {
            // The connection exists only to attach the current Jahresabschluss while its data is
            // read; it is disposed at the end of this method.
            using (var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                dbContext.Attach(WpSingleton.Instance.CurrentJahresabschluss);
                {
                    TextBox txbToChangeLocal = findTextBoxByName("textBoxMandant");
                    if (txbToChangeLocal != null)
                    {
                        txbToChangeLocal.Value = WpSingleton.Instance.CurrentMandant.MandantName;
                    }
                }

                {
                    TextBox txbToChangeLocal = findTextBoxByName("textBoxStichtag");
                    if (txbToChangeLocal != null)
                    {
                        Debug.Assert(WpSingleton.Instance.CurrentJahresabschluss.Stichtag != null);
                        // Stichtag is nullable; .Value throws if it is null in a release build
                        // where the assertion is absent. The date uses the current culture's short
                        // date format.
                        txbToChangeLocal.Value = "Stichtag: " + WpSingleton.Instance.CurrentJahresabschluss.Stichtag.Value.ToShortDateString();
                    }
                }
            }
        }

        /// <summary>
        /// Falls der übergebene Inhalt des Attachments-Strings nicht leer ist, dann wird ein Textbaustein
        /// mit den Attachments angezeigt, ansonsten wird dieser ausgeblendet.
        /// </summary>
        protected void setzeAttachmentsListe(String attachmentsListeText)
        {
            // Like the other setters, a null or empty list hides the attachment box instead of
            // printing an empty block.
            HtmlTextBox htbAttachmentsLocal = findHtmlTextBoxByName("htbAttachments");
            if (htbAttachmentsLocal != null)
            {
                if (!String.IsNullOrEmpty(attachmentsListeText))
                {
                    htbAttachmentsLocal.Value = attachmentsListeText;
                    htbAttachmentsLocal.Visible = true;
                }
                else
                {
                    htbAttachmentsLocal.Value = "";
                    htbAttachmentsLocal.Visible = false;
                }
            }
        }

                #endregion
    }
}
