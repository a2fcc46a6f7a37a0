/*
 * Generic base for report containers: the rows of a report are the elements of this List, and
 * header and footer data are held as properties. That data covers titles, the Grundsatz text,
 * signature fields, processing dates and the attachment list. Subclasses override
 * FillWithDocumentItems and call it first; it hands off to MasterFillWithDocumentItems, which
 * clears the rows and, for a non-null document, runs the extraction steps in a fixed order. Each
 * step searches the page's logical tree by control type and name, and several steps cast the
 * document to WpBasicPage, so the document passed in must be one. Unset dates are held as 1
 * January of year 1 and detected by the IstGesetzt methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using MinoTia;
using System.Dynamic;
using GarlaLio.Models;
using System.Windows.Controls;
using System.Windows;
using GarlaLio.Documents.Helpers;
using GarlaLio.Converters;
using Mindscape.LightSpeed;
using GarlaLio.Documents;


namespace GarlaLio.Reports
{
    /// <summary>
    /// The type parameter is the row type that each subclass adds to the list, for example
    /// Zeile_G0_Firma in Container_G0_Firma.
    /// </summary>
    public class Container_Reports<Zeile_Reports> : List<Zeile_Reports>
    {
        #region Eigenschaften

        public String FooterErgebnis { get; set; }
        public String FooterErgebnis2 { get; set; }
        public String FooterErgebnis3 { get; set; }

        public String AttachmentsListe { get; set; }

        internal string headerGrundsatz = "";
        internal string headerPruefungsRisiko = "";
        internal string reportPageTitle="";
        internal string reportDocumentTitle="";

        internal string footerDocumentDetails="";

        internal string bearbeitetVon = "";

        internal DateTime bearbeitetAm;

        internal string genehmigtVon = "";

        internal DateTime genehmigtAm;

        internal string reviewedVon = "";

        internal DateTime reviewedAm;

        internal string ordnerAblage = "";

        /**
         * ist noch nicht final fertig bearbeitet
         */
        internal bool istFertigBearbeitet;

        /// <summary>
        /// Set only by ExtractDocumentSignature, and only when a visible IsFinishedLabel with
        /// string content is found.
        /// </summary>
        internal string istNochNichtFertigText = "";

        /// <summary>
        /// Equals DateTime.MinValue, 1 January of year 1. The three date fields start at this
        /// value, and the IstGesetzt methods treat it as meaning that no date has been set.
        /// </summary>
        internal DateTime defaultDateTimeWert;

        public Container_Reports()
        {
            defaultDateTimeWert = new DateTime(1, 1, 1);
            reportPageTitle = "";
            reportDocumentTitle = "";
            headerGrundsatz = "";
            headerPruefungsRisiko = "";
            FooterErgebnis = "";
            FooterErgebnis2 = "";
            FooterErgebnis3 = "";
            AttachmentsListe = "";
            footerDocumentDetails = "";
            bearbeitetVon = "";
            // AddDays(0) returns the same value, so all three dates start equal to
            // defaultDateTimeWert.
            bearbeitetAm = defaultDateTimeWert.AddDays(0);
            genehmigtVon = "";
            genehmigtAm = defaultDateTimeWert.AddDays(0);
            reviewedVon = "";
            reviewedAm = defaultDateTimeWert.AddDays(0);
            ordnerAblage = "";
            istFertigBearbeitet = false;
        }
#region Implement public properties
        public string HeaderGrundsatz
        {
            set { this.headerGrundsatz = value; }
            get { return this.headerGrundsatz; }
        }


        public string HeaderPruefungsrisiko
        {
            set { this.headerPruefungsRisiko = value; }
            get { return this.headerPruefungsRisiko; }
        }
        public string FooterDocumentDetails
        {
            set { this.footerDocumentDetails = value; }
            get { return this.footerDocumentDetails; }
        }

        public string ReportPageTitle
        {
            set { this.reportPageTitle = value; }
            get { return this.reportPageTitle; }
        }

        public string ReportDocumentTitle
        {
            set { this.reportDocumentTitle = value; }
            get { return this.reportDocumentTitle; }
        }

        public string BearbeitetVon
        {
            set { this.bearbeitetVon = value; }
            get { return this.bearbeitetVon; }
        }

        public DateTime BearbeitetAm
        {
            set { this.bearbeitetAm = value; }
            get { return this.bearbeitetAm; }
        }
        public Boolean BearbeitetAmIstGesetzt()
        {
            // True once any date other than 1 January of year 1 has been stored, for example after
            // a date was picked in the bearbeitet_am picker.
            return !(bearbeitetAm.CompareTo(defaultDateTimeWert) == 0);
        }

        public string GenehmigtVon
        {
            set { this.genehmigtVon = value; }
            get { return this.genehmigtVon; }
        }

        public DateTime GenehmigtAm
        {
            set { this.genehmigtAm = value; }
            get { return this.genehmigtAm; }
        }
        public Boolean GenehmigtAmIstGesetzt()
        {
            return !(genehmigtAm.CompareTo(defaultDateTimeWert) == 0);
        }

        public string ReviewedVon
        {
            set
            {
                // Null is stored as an empty string, so ReviewedVon never returns null.
                if (value != null)
                    this.reviewedVon = value;
                else
                    this.reviewedVon = "";
            }

            get
            {
                
                return this.reviewedVon;
            }
        }

        public DateTime ReviewedAm
        {
            set { this.reviewedAm = value; }
            get { return this.reviewedAm; }
        }
        public Boolean ReviewedAmIstGesetzt()
        {
            return !(reviewedAm.CompareTo(defaultDateTimeWert) == 0);
        }

        public string OrdnerAblage
        {
            set { this.ordnerAblage = value; }
            get { return this.ordnerAblage; }
        }

        public bool IstFertigBearbeitet
        {
            set { this.istFertigBearbeitet = value; }
            get { return this.istFertigBearbeitet; }
        }
#endregion implement public properties

        /// <summary>
        /// extrahiert die sogenannte Unterschriftzeile im Formularkopf von
        /// Dokumenten. Die benutzt man zum Beispiel für den Header im Grundsatzpapier.
        /// 
        /// </summary>
        /// <param name="document"></param>
        internal void ExtractDocumentSignature(DependencyObject document)
        {
            // Only the first WpDocumentSignature in the tree is read. Without one, none of the
            // signature fields change.
            WpDocumentSignature dsigHeader =
                UIHelper.FindLogicalChildren<WpDocumentSignature>(document).
                    FirstOrDefault();

            if (dsigHeader != null)
            {
                IEnumerable<TextBox> DKdocumentBoxes = UIHelper.FindLogicalChildren<TextBox>(dsigHeader);
                foreach (TextBox dsitb in DKdocumentBoxes)
                {
                    if (dsitb.Name == "Ordnerablage")
                    {
                        this.OrdnerAblage = dsitb.Text;
                    }
                    else if (dsitb.Name == "reviewed_von")
                    {
                        this.ReviewedVon = dsitb.Text;
                    }
                }
                // This cast requires the document to be a WpBasicPage.
                this.IstFertigBearbeitet = ((WpBasicPage)document).IsPageFinished;
                // bearbeitung
                IEnumerable<ComboBox> DKdocumentComboBoxes = UIHelper.FindLogicalChildren<ComboBox>(dsigHeader);
                // ComboBoxes are read after TextBoxes, so a reviewed_von ComboBox overrides a
                // reviewed_von TextBox read in the loop above.
                foreach (ComboBox dscb in DKdocumentComboBoxes)
                {
                    if (dscb.Name == "bearbeitet_von")
                    {
                        this.BearbeitetVon = dscb.Text;
                    }
                    else if (dscb.Name == "genehmigt_von")
                    {
                        this.GenehmigtVon = dscb.Text;
                    }
                    else if (dscb.Name == "reviewed_von")
                    {
                        this.ReviewedVon = dscb.Text;
                    }
                }
                IEnumerable<Telerik.Windows.Controls.RadDatePicker> DKDocumentDatePickers = UIHelper.FindLogicalChildren<Telerik.Windows.Controls.RadDatePicker>(dsigHeader);

                foreach (Telerik.Windows.Controls.RadDatePicker rdp in DKDocumentDatePickers)
                {
                    if (rdp.Name == "bearbeitet_am")
                    {
                        // A picker without a selected date leaves its field at the current value,
                        // which after construction is the default date.
                        if (rdp.SelectedDate != null)
                            this.BearbeitetAm = rdp.SelectedDate.Value;
                    }
                    else if (rdp.Name == "genehmigt_am")
                    {
                        if (rdp.SelectedDate != null)
                            this.GenehmigtAm = rdp.SelectedDate.Value;
                    }
                    else if (rdp.Name == "reviewed_am")
                    {
                        if (rdp.SelectedDate != null)
                            this.ReviewedAm = rdp.SelectedDate.Value;
                    }
                }

                // Check, if unfinished
                var NochNichtFertigLabel = UIHelper.FindLogicalChildren<Label>(dsigHeader).
                                                    Where(l => l.Name=="IsFinishedLabel" && 
                                                               l.Visibility == Visibility.Visible).
                                                    FirstOrDefault();
                // Text is copied only from a visible label whose Content is a string. Otherwise
                // istNochNichtFertigText keeps its current value.
                if(NochNichtFertigLabel!=null)
                    if (NochNichtFertigLabel.Content != null)
                        if (NochNichtFertigLabel.Content is String)
                            this.istNochNichtFertigText = (String)NochNichtFertigLabel.Content;
            }
        }
        
        /// <summary>
        /// den Grundsatztext holt sich container
        /// </summary>
        /// <param name="document"></param>
        internal virtual void ExtractGrundsatz(DependencyObject document)
        {
            // Reset first because every visible RichTextBox named Grundsatz is appended. Two
            // visible boxes A and B give the HTML of A, two line breaks, the HTML of B, and two
            // more line breaks.
            this.headerGrundsatz = "";
            IEnumerable<RichTextBox> rtbs = UIHelper.FindLogicalChildren<RichTextBox>(document).
                Where(rtbn => rtbn.Name == "Grundsatz");

            foreach (RichTextBox rtb in rtbs)
            {
                if (rtb.Visibility == Visibility.Visible)
                {
                    this.headerGrundsatz += RichText2HTMLConverter.RichText2HTML(rtb) + "<BR><BR>";
                }
            }

        }

        /// <summary>
        /// holt sich die Attachementsübersicht
        /// </summary>
        /// <param name="document"></param>
        internal virtual void ExtractAttachmentsBox(DependencyObject document)
        {
            // The cast requires a WpBasicPage. Its WpDocument is attached to a new unit of work,
            // and its Attachments are enumerated inside the using block.
            WpBasicPage page = (WpBasicPage)document;
            this.AttachmentsListe = "";
            using (var unitOfWork = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {
                unitOfWork.Attach(page.WpDocument);
                foreach (Models.Attachment attachment in page.WpDocument.Attachments)
                {
                    // Each file name becomes one indented line ending in a line break, so two
                    // attachments give two such lines.
                    this.AttachmentsListe += RichText2HTMLConverter.getHTMLIndent() + attachment.Filename + "<BR/>";
                }
            }
            // The bold Anhang heading paragraph is prepended only when at least one attachment
            // exists. With none, AttachmentsListe stays empty.
            if (this.AttachmentsListe != "")
            {
                this.AttachmentsListe = RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLBold("Anhang:")) + 
                            this.AttachmentsListe;
            }
        }

        /// <summary>
        /// muss überschrieben werden
        /// extrahiert die einzelnen Positionen aus dem Docuementtrack
        /// je nach eigenem Container
        /// </summary>
        /// <param name="document"></param>
        public virtual void FillWithDocumentItems(DependencyObject document)
        {
            // Overrides call this first and then add their rows, because the master fill clears
            // the list.
            MasterFillWithDocumentItems(document);
        }

        public void MasterFillWithDocumentItems(DependencyObject document)
        {
            this.Clear();

            // With a null document the list is still cleared, but the header and signature data
            // keep their previous values.
            if (document == null)
                return;

            // The order matters: ExtractHeaderBeschreibung runs after ExtractReportTitles, so an
            // override such as the one in Container_G0_Ordnerinhalte can replace the titles read
            // here.
            ExtractReportTitles(document);
            ExtractGrundsatz(document);
            ExtractDocumentSignature(document);
            ExtractHeaderBeschreibung(document);
            ExtractAttachmentsBox(document);
        }

        /// <summary>
        /// extrahiert die Reporttitles. Der Header ist ein andere.
        /// </summary>
        /// <param name="document"></param>
        internal void ExtractReportTitles(DependencyObject document)
        {
            WpBasicPage page = (WpBasicPage)document;
            bool deckblattErkennung = false;

            // Cover-sheet detection needs ContextId to equal the full type name exactly. A null or
            // empty ContextId leaves it false.
            string contextId = page.ContextId;
            if (!string.IsNullOrEmpty(contextId))
                deckblattErkennung = contextId.Equals("GarlaLio.Documents.ApDeckblattPage");

            string formalfeld = page.WpFormalfeld.FolderName;

            // Forces a WPF layout pass before the logical tree is searched.
            page.UpdateLayout();
            // Only TextBlocks whose Name contains Title are inspected. If several share the same
            // name, the last one found wins.
            IEnumerable<TextBlock> documentTextBlocks = UIHelper
                .FindLogicalChildren<TextBlock>(page).Where(ll => ll.Name.Contains("Title"));
            foreach (TextBlock textBlock in documentTextBlocks)
            {
                if (textBlock.Name == "ReportDocumentTitle")
                {
                    this.ReportDocumentTitle = textBlock.Text;

                    //Falls wir wirklich ein Deckblatt sind, dann sollte der Tab auch richtig benannt sein
                    if (deckblattErkennung && !string.IsNullOrEmpty(formalfeld) && !ReportDocumentTitle.Contains(formalfeld))
                    {
                        // On a cover sheet the folder name is appended once, so title X with
                        // folder F becomes X (F). A title that already contains F is left
                        // unchanged.
                        ReportDocumentTitle = ReportDocumentTitle + " " + "(" + formalfeld + ")";
                    }
                }
                else if (textBlock.Name == "SubPageTitle")
                {
                    this.ReportPageTitle = textBlock.Text;
                }
            }
        }

        /// <summary>
        /// muss überschrieben werden
        /// extrahiert die Beschreibung, wenn benötigt
        /// Extrahiert vor allem den Replacement String
        /// </summary>
        /// <param name="document"></param>
        internal virtual void ExtractHeaderBeschreibung(DependencyObject document)
        { }
        #endregion
    }
}
