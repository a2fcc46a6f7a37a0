/*
 * Collects the data of a cover sheet: header values read from named text controls, a Schwerpunkt
 * justification assembled as HTML, and two kinds of rows in the same list. Schwerpunkt rows have
 * an empty Gruppierung, while table-of-contents rows have Gruppierung set to Inhaltsverzeichnis.
 * Every lookup searches the document's logical tree by control name through
 * UIHelper.FindLogicalChildren and yields an empty string or false when no matching control is
 * found. Rows are appended in the order the Add helpers are called, and that fixes their order in
 * the report.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using MinoTia;
using System.Dynamic;
using GarlaLio.Models;
using System.Windows.Controls;
using System.Windows;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents;
using GarlaLio.Converters;

namespace GarlaLio.Reports
{
    public class Container_G0_PRF_ApDeckblatt : Container_Reports<Zeile_G0_PRF_ApDeckblatt>
    {

        public string MandantName { get; set; }
        public string Stichtag { get; set; }
        public string PositionswertStichtag { get; set; }
        public string PositionswertVorjahr { get; set; }
        public string SchwerpunktBegruendung { get; set; }
        public string SchwerpunktWert { get; set; }

        public override void FillWithDocumentItems(DependencyObject document)
        {
            // The base fill clears the list and reads the titles, signature and attachments before
            // any row is added here.
            base.FillWithDocumentItems(document);
            this.MandantName = getTextBlockText(document, "Mandant");
            this.Stichtag = getTextBlockText(document, "Stichtag");
            this.PositionswertStichtag = getTextBoxText(document, "PositionsWertStichtag");
            this.PositionswertVorjahr = getTextBoxText(document, "PositionsWertVorjahr");
            this.SchwerpunktWert = getTextBlockTextRich(document, "SchwerpunktWert");
            // The justification is built as an HTML paragraph of SchwerpunktText1 followed by a
            // line break, then SchwerpunktText2, then one more line break only when
            // SchwerpunktWert contains Nein, then BegruendungKeinSchwerpunkt. Hidden or missing
            // text blocks contribute empty strings.
            this.SchwerpunktBegruendung = RichText2HTMLConverter.getHTMLParagraph(getTextBlockTextRich(document, "SchwerpunktText1")) + "<BR>";
            this.SchwerpunktBegruendung += getTextBlockTextRich(document, "SchwerpunktText2");
            if (this.SchwerpunktWert.Contains("Nein"))
                this.SchwerpunktBegruendung += "<BR>";
            this.SchwerpunktBegruendung += getTextBlockTextRich(document, "BegruendungKeinSchwerpunkt");

            // SchwerpunktWert must already be set here, because each call adds its row only when
            // that value contains Ja, which is a case-sensitive substring test.
            AddSchwerpunktPosition(document, "Inhaerent");
            AddSchwerpunktPosition(document, "IKS");
            AddSchwerpunktPosition(document, "Mindestpruefung");
            AddSchwerpunktPosition(document, "EinzelfallPflicht");
            AddSchwerpunktPosition(document, "EinzelfallFreiwillig");

            // Text-block entries are added only when their text is non-empty, and checkbox entries
            // only when the box is visible and checked. The resulting rows keep this call order.
            AddInhaltsverzeichnisPositionTextBlock(document, "tbDeckblatt");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbInhaerent");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbInhaerentPruefungsziele");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbIKSPruefung");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbFehlerrisiko");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbMindestpruefungshandlungen");
            AddInhaltsverzeichnisPositionTextBlock(document, "tbEinzelfallpruefungen");
            AddInhaltsverzeichnisPositionCheckBox(document, "cbZusammensetzung");
            AddInhaltsverzeichnisPositionCheckBox(document, "cbSonstige");

        }

        /// <summary>
        /// Holt sich ein TextBlock wo möglicherweise auch Bold und Co drin ist und konvertiert das in Text vor.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="feldName"></param>
        /// <returns></returns>
        private string getTextBlockTextRich(DependencyObject document, String feldName)
        {
            string wert = "";

            // Only a visible TextBlock with that name counts. Its content, including bold and
            // similar formatting, is turned into HTML by RichText2HTMLConverter.TextBlock2HTML.
            TextBlock guiR = UIHelper.FindLogicalChildren<TextBlock>(document).
               FirstOrDefault(t => t.Name == feldName && t.Visibility == Visibility.Visible);
            if (guiR != null)
            {
                wert = Converters.RichText2HTMLConverter.TextBlock2HTML(guiR);
            }
            return wert;
        }

        private void AddInhaltsverzeichnisPositionCheckBox(DependencyObject document, String feldName)
        {
            // Name, visibility and checked state must all match, so an unchecked or hidden box
            // adds no row.
            SynRadioCheckBox guiR = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).
               FirstOrDefault(cb => cb.Name == feldName &&
                        cb.Visibility == Visibility.Visible
                        && cb.IsChecked);
            if (guiR != null)
            {
                Zeile_G0_PRF_ApDeckblatt z = new Zeile_G0_PRF_ApDeckblatt();
                z.InhaltsverzeichnisPosition = guiR.Text;
                z.Gruppierung = "Inhaltsverzeichnis";
                this.Add(z);
            }
        }


        /// <summary>
        /// Reads the TextBlocks named prefix plus Text and prefix plus JaNein; for example,
        /// Inhaerent reads InhaerentText and InhaerentJaNein. Missing or hidden blocks yield empty
        /// strings.
        /// </summary>
        private void AddSchwerpunktPosition(DependencyObject document, String gemeinsamerPrefix)
        {
            Zeile_G0_PRF_ApDeckblatt z = new Zeile_G0_PRF_ApDeckblatt();
            z.Gruppierung = "";
            z.InhaltsverzeichnisPosition = "";
            z.SchwerpunktPositionText = getTextBlockText(document, gemeinsamerPrefix + "Text");
            z.SchwerpunktpositionWert = getTextBlockText(document, gemeinsamerPrefix + "JaNein") ;
            if (this.SchwerpunktWert.Contains("Ja"))
                this.Add(z);

        }


        private void AddInhaltsverzeichnisPositionTextBlock(DependencyObject document, String TextBlockName)
        {
            Zeile_G0_PRF_ApDeckblatt z = new Zeile_G0_PRF_ApDeckblatt();
            z.InhaltsverzeichnisPosition = getTextBlockText(document, TextBlockName);
            // HatCheckbox is set on every text-block entry, whereas the checkbox entries do not
            // set it.
            z.HatCheckbox = true;
            z.Gruppierung = "Inhaltsverzeichnis"; 
            z.SchwerpunktPositionText = "";
            z.SchwerpunktpositionWert = "";
            // Empty text means the TextBlock was missing or hidden, so no entry is added.
            if (z.InhaltsverzeichnisPosition != "")
            {
                this.Add(z);
            }

        }


        private string getTextBoxText(DependencyObject document, String feldName)
        {
            string wert = "";

            // Unlike the TextBlock lookups, this one does not test visibility, so a hidden TextBox
            // still supplies its text.
            TextBox gui = UIHelper.FindLogicalChildren<TextBox>(document).
               FirstOrDefault(t => t.Name == feldName);
            if (gui != null)
            {
                wert = gui.Text;
            }
            return wert;
        }



        private string getTextBlockText(DependencyObject document, String feldName)
        {
            string wert = "";

            TextBlock guiBlock = UIHelper.FindLogicalChildren<TextBlock>(document).
               FirstOrDefault(t => t.Name == feldName && t.Visibility == Visibility.Visible);
            if (guiBlock != null)
            {
                wert = guiBlock.Text;
            }
            return wert;
        }

        private Boolean getSynRadioCheckBoxValue(DependencyObject document, String feldName)
        {
            bool wert = false;

            // Returns false both for an unchecked box and for one that is missing or not visible.
            SynRadioCheckBox gui = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).
               FirstOrDefault(cb => cb.Name == feldName && cb.Visibility == Visibility.Visible);
            if (gui != null)
            {
                wert = gui.IsChecked;
            }
            return wert;
        }
    }
}
