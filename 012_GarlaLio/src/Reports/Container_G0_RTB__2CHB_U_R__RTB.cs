/*
 * Turns a filled-in report form into report rows and picks up three header texts.
 * FillWithDocumentItems builds one row for each SynGroupBox except the header, result and
 * dummy-result boxes. It reads each row from the box's grid columns: column 0 holds the subject as
 * rich text, column 1 a Border of checkboxes, and column 2 a Border of statement rich text. Rich
 * text becomes HTML through RichText2HTMLConverter. ExtractHeaderBeschreibung copies up to three
 * named TextBlocks into the header properties and leaves a property unchanged when its TextBlock
 * is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Converters;
using MinoTia;

namespace GarlaLio.Reports
{
    public class Container_G0_RTB__2CHB_U_R__RTB : Container_Reports<Zeile_G0_RTB__2CHB_U_R__RTB>
    {
        /// <summary>
        /// Header texts start empty and stay empty if ExtractHeaderBeschreibung never finds the
        /// matching TextBlock.
        /// </summary>
        private string _HeaderBeschreibung1 = "";
        private string _HeaderBeschreibung2 = "";
        private string _HeaderBeschreibung3 = "";

        public string HeaderBeschreibung1
        {
            get
            {
                return _HeaderBeschreibung1;
            }
            set
            {
                _HeaderBeschreibung1 = value;
            }
        }

        public string HeaderBeschreibung2
        {
            get
            {
                return _HeaderBeschreibung2;
            }
            set
            {
                _HeaderBeschreibung2 = value;
            }
        }

        public string HeaderBeschreibung3
        {
            get
            {
                return _HeaderBeschreibung3;
            }
            set
            {
                _HeaderBeschreibung3 = value;
            }
        }

        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);
            // Names are compared exactly, so a group named e.g. "sgbHeader2" still becomes a row.
            // Unlike the four-checkbox container, this one does not skip hidden groups.
            IEnumerable<SynGroupBox> gruppen = from s in document.FindLogicalChildren<SynGroupBox>() where s.Name != "sgbHeader" && s.Name != "ResultBox" && s.Name != "sgbDummyResult" select s;

            foreach (SynGroupBox group in gruppen)
            {
                var zeile = new Zeile_G0_RTB__2CHB_U_R__RTB();

                // Beurteilungsgegenstand in Richtext transformieren
                RichTextBox rtb1 = group.FindLogicalChildren<RichTextBox>().FirstOrDefault(c => (int)c.GetValue(Grid.ColumnProperty) == 0);
                // Grid.Column defaults to 0, so a RichTextBox with no column set also counts as
                // column 0, and the first one found is used.
                zeile.Beurteilungsgegenstand = RichText2HTMLConverter.RichText2HTML(rtb1);

                // Checkboxen und Labels extrahieren
                Border Border1 = group.FindLogicalChildren<Border>().FirstOrDefault(c => (int)c.GetValue(Grid.ColumnProperty) == 1);

                if (Border1 != null)
                {
                    IEnumerable<SynRadioCheckBox> CB2 = Border1.FindLogicalChildren<SynRadioCheckBox>();
                    // Every checkbox label is recorded, checked or not, and checked ones are also
                    // marked by their text, so the row learns both the options and the selection.
                    foreach (SynRadioCheckBox s in CB2)
                    {
                        zeile.setCheckBoxText(s.Text);

                        if (s.IsChecked)
                        {
                            zeile.setCheckBoxChecked(s.Text);
                        }
                    }
                }

                // Stellungnahme in Richtext transformieren
                Border Border2 = group.FindLogicalChildren<Border>().FirstOrDefault(c => (int)c.GetValue(Grid.ColumnProperty) == 2);
                // If the column-2 Border is missing, the row keeps whatever Stellungnahme it was
                // created with.
                if (Border2 != null)
                {
                    IEnumerable<RichTextBox> RTB2 = Border2.FindLogicalChildren<RichTextBox>();

                    foreach (RichTextBox rtb in RTB2)
                    {
                        // Several rich-text boxes are appended in the order they are found, with
                        // no separator between them.
                        zeile.Stellungnahme += RichText2HTMLConverter.RichText2HTML(rtb);
                    }
                }

                // Die Zeile hinzufügen
                this.Add(zeile);
            }
        }
        internal override void ExtractHeaderBeschreibung(DependencyObject document)
        {
            base.ExtractHeaderBeschreibung(document);
            // Each header TextBlock is looked up separately by name; if several share a name, the
            // first one found wins.
            TextBlock tb1 = document.FindLogicalChildren<TextBlock>().FirstOrDefault(tb => tb.Name == "Header_Beschreibung_1");
            if (tb1 != null)
            {
                this._HeaderBeschreibung1 = tb1.Text;
            }
            TextBlock tb2 = document.FindLogicalChildren<TextBlock>().FirstOrDefault(tb => tb.Name == "Header_Beschreibung_2");
            if (tb2 != null)
            {
                this._HeaderBeschreibung2 = tb2.Text;
            }
            TextBlock tb3 = document.FindLogicalChildren<TextBlock>().FirstOrDefault(tb => tb.Name == "Header_Beschreibung_3");
            if (tb3 != null)
            {
                this._HeaderBeschreibung3 = tb3.Text;
            }
        }
    }
}
