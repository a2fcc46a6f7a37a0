/*
 * Turns a filled-in form, given as a WPF logical tree, into report rows of type
 * Zeile_G1_Groessenklasse. FillWithDocumentItems lets the base class act first. It then finds
 * named group boxes anywhere in the document and copies their header texts and cell contents into
 * up to three rows: a criteria row, a values row, and a third row that is added only when its
 * check box is ticked. Three private helpers read the cells. Each finds the first Border in a
 * group box that sits in a given grid column and returns the trimmed content of a RichTextBox,
 * TextBlock or TextBox inside it. A missing element leaves the matching row field untouched rather
 * than stopping the fill.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using GarlaLio.Converters;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Rows are filled through Gruppierungsebene, HeaderSpalte1 to 4, HeaderZeile1 to 3, Z1S1 to
    /// Z3S3 and IsErweitertePruefung; this class adds only the form-reading logic on top of
    /// Container_Reports.
    /// </summary>
    public class Container_G1_Groessenklasse : Container_Reports<Zeile_G1_Groessenklasse>
    {
        /// <summary>
        /// The base call runs before any row is added here, and rows are then passed to Add in a
        /// fixed order: criteria, values, extended check.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);


            // First row is the criteria row, labelled by HeaderBeschreibung_Kriterien. Each group
            // box is searched for in the whole document, not under a common parent, so the first
            // element with a given name wins if names repeat.
            Zeile_G1_Groessenklasse zeile2 = new Zeile_G1_Groessenklasse();
            TextBlock hbKriterien = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "HeaderBeschreibung_Kriterien");
            if(hbKriterien != null) zeile2.Gruppierungsebene = hbKriterien.Text;
            // Kriterien_Z1 supplies the column headers: grid columns 2, 3 and 4 map to
            // HeaderSpalte2, 3 and 4, and their text comes from RichTextBox content converted to
            // HTML.
            MinoTia.SynGroupBox kriterienZ1 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Kriterien_Z1");
            if (kriterienZ1 != null)
            {
                // The leftmost header is set to an empty string in this row, whereas the values
                // row below puts the check box state there.
                zeile2.HeaderSpalte1 = "";
                zeile2.HeaderSpalte2 = getRTBContentFromInsideBorder(kriterienZ1, 2);
                zeile2.HeaderSpalte3 = getRTBContentFromInsideBorder(kriterienZ1, 3);
                zeile2.HeaderSpalte4 = getRTBContentFromInsideBorder(kriterienZ1, 4);
            }

            MinoTia.SynGroupBox kriterienZ2 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Kriterien_Z2");
            if (kriterienZ2 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(kriterienZ2).FirstOrDefault(t => t.Name == "Header_Kriterien_Z2");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile1 = textBlock.Text;
                }
                // Cell columns are shifted by one here: grid column 2 feeds Z1S1, 3 feeds Z1S2 and
                // 4 feeds Z1S3. Kriterien_Z3 and Z4 repeat this pattern for the second and third
                // cell rows, and each takes its row header from a TextBlock named after the box.
                zeile2.Z1S1 = getTextBlockContentFromInsideBorder(kriterienZ2, 2);
                zeile2.Z1S2 = getTextBlockContentFromInsideBorder(kriterienZ2, 3);
                zeile2.Z1S3 = getTextBlockContentFromInsideBorder(kriterienZ2, 4);
            }

            MinoTia.SynGroupBox kriterienZ3 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Kriterien_Z3");
            if (kriterienZ3 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(kriterienZ3).FirstOrDefault(t => t.Name == "Header_Kriterien_Z3");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile2 = textBlock.Text;
                }
                zeile2.Z2S1 = getTextBlockContentFromInsideBorder(kriterienZ3, 2);
                zeile2.Z2S2 = getTextBlockContentFromInsideBorder(kriterienZ3, 3);
                zeile2.Z2S3 = getTextBlockContentFromInsideBorder(kriterienZ3, 4);
            }

            MinoTia.SynGroupBox kriterienZ4 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Kriterien_Z4");
            if (kriterienZ4 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(kriterienZ4).FirstOrDefault(t => t.Name == "Header_Kriterien_Z4");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile3 = textBlock.Text;
                }
                zeile2.Z3S1 = getTextBlockContentFromInsideBorder(kriterienZ4, 2);
                zeile2.Z3S2 = getTextBlockContentFromInsideBorder(kriterienZ4, 3);
                zeile2.Z3S3 = getTextBlockContentFromInsideBorder(kriterienZ4, 4);
            }
            Add(zeile2);

            // Second row is the values row, read from Werte_Z1 to Z4 and labelled by
            // HeaderBeschreibung_Werte; a fresh instance starts without any of the criteria row's
            // fields.
            zeile2 = new Zeile_G1_Groessenklasse();
            TextBlock hbWert = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "HeaderBeschreibung_Werte");
            if (hbWert != null) zeile2.Gruppierungsebene = hbWert.Text;
            MinoTia.SynGroupBox werteZ1 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z1");
            if (werteZ1 != null)
            {
                // The cbNeugruendung check box lives inside Werte_Z1; if it is absent,
                // HeaderSpalte1 stays at its default.
                MinoTia.SynRadioCheckBox cbNeugruendung = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(werteZ1).FirstOrDefault(c => ((FrameworkElement)c).Name == "cbNeugruendung");
                if (cbNeugruendung != null)
                {
                    // The label and state are wrapped in bold tags. For example, an unchecked box
                    // with Text "Neugründung" gives "<B>Neugründung: nein</B>".
                    zeile2.HeaderSpalte1 = "<B>" + cbNeugruendung.Text + ":";

                    if (cbNeugruendung.IsChecked)
                    {
                        zeile2.HeaderSpalte1 += " ja";
                    }
                    else
                    {
                        zeile2.HeaderSpalte1 += " nein";
                    }

                    zeile2.HeaderSpalte1 += "</B>";
                }
                
                // Header cells in this box are TextBlocks converted to HTML, read the same way as
                // the cells of Kriterien_Z2 to Z4.
                zeile2.HeaderSpalte2 = getTextBlockContentFromInsideBorder(werteZ1, 2);
                zeile2.HeaderSpalte3 = getTextBlockContentFromInsideBorder(werteZ1, 3);
                zeile2.HeaderSpalte4 = getTextBlockContentFromInsideBorder(werteZ1, 4);
            }
            MinoTia.SynGroupBox werteZ2 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z2");
            if (werteZ2 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ2).FirstOrDefault(t => t.Name == "Header_Werte_Z2");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile1 = textBlock.Text;
                }
                // Value cells are TextBoxes, and their Text is taken as is, without the HTML
                // conversion used for TextBlocks; Werte_Z3 and Z4 follow the same pattern for the
                // second and third cell rows.
                zeile2.Z1S1 = getTextBoxContentFromInsideBorder(werteZ2, 2);
                zeile2.Z1S2 = getTextBoxContentFromInsideBorder(werteZ2, 3);
                zeile2.Z1S3 = getTextBoxContentFromInsideBorder(werteZ2, 4);
            }

            MinoTia.SynGroupBox werteZ3 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z3");
            if (werteZ3 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ3).FirstOrDefault(t => t.Name == "Header_Werte_Z3");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile2 = textBlock.Text;
                }
                zeile2.Z2S1 = getTextBoxContentFromInsideBorder(werteZ3, 2);
                zeile2.Z2S2 = getTextBoxContentFromInsideBorder(werteZ3, 3);
                zeile2.Z2S3 = getTextBoxContentFromInsideBorder(werteZ3, 4);
            }

            MinoTia.SynGroupBox werteZ4 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z4");
            if (werteZ4 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ4).FirstOrDefault(t => t.Name == "Header_Werte_Z4");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile3 = textBlock.Text;
                }
                zeile2.Z3S1 = getTextBoxContentFromInsideBorder(werteZ4, 2);
                zeile2.Z3S2 = getTextBoxContentFromInsideBorder(werteZ4, 3);
                zeile2.Z3S3 = getTextBoxContentFromInsideBorder(werteZ4, 4);
            }
            Add(zeile2);

            // Third row is the extended check, read from Werte_Z5 to Z8. It gets no
            // Gruppierungsebene and no HeaderSpalte1, so those keep whatever value a new row
            // starts with.
            zeile2 = new Zeile_G1_Groessenklasse();

            MinoTia.SynGroupBox werteZ5 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z5");
            if (werteZ5 != null)
            {
                MinoTia.SynRadioCheckBox cbErweitertePruefung = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(werteZ5).FirstOrDefault(c => ((FrameworkElement)c).Name == "cbErweitertePruefung");
                if (cbErweitertePruefung != null)
                {
                    zeile2.IsErweitertePruefung = cbErweitertePruefung.IsChecked;
                }
                // Werte_Z5 header cells are TextBlocks in grid columns 2 to 4, mapped as in
                // Werte_Z1; nothing is read from column 1.
                zeile2.HeaderSpalte2 = getTextBlockContentFromInsideBorder(werteZ5, 2);
                zeile2.HeaderSpalte3 = getTextBlockContentFromInsideBorder(werteZ5, 3);
                zeile2.HeaderSpalte4 = getTextBlockContentFromInsideBorder(werteZ5, 4);
            }
            MinoTia.SynGroupBox werteZ6 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z6");
            if (werteZ6 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ6).FirstOrDefault(t => t.Name == "Header_Werte_Z6");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile1 = textBlock.Text;
                }
                zeile2.Z1S1 = getTextBoxContentFromInsideBorder(werteZ6, 2);
                zeile2.Z1S2 = getTextBoxContentFromInsideBorder(werteZ6, 3);
                zeile2.Z1S3 = getTextBoxContentFromInsideBorder(werteZ6, 4);
            }

            MinoTia.SynGroupBox werteZ7 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z7");
            if (werteZ7 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ7).FirstOrDefault(t => t.Name == "Header_Werte_Z7");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile2 = textBlock.Text;
                }
                zeile2.Z2S1 = getTextBoxContentFromInsideBorder(werteZ7, 2);
                zeile2.Z2S2 = getTextBoxContentFromInsideBorder(werteZ7, 3);
                zeile2.Z2S3 = getTextBoxContentFromInsideBorder(werteZ7, 4);
            }

            MinoTia.SynGroupBox werteZ8 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(tb => ((FrameworkElement)tb).Name == "Werte_Z8");
            if (werteZ8 != null)
            {
                TextBlock textBlock = UIHelper.FindLogicalChildren<TextBlock>(werteZ8).FirstOrDefault(t => t.Name == "Header_Werte_Z8");
                if (textBlock != null)
                {
                    zeile2.HeaderZeile3 = textBlock.Text;
                }
                zeile2.Z3S1 = getTextBoxContentFromInsideBorder(werteZ8, 2);
                zeile2.Z3S2 = getTextBoxContentFromInsideBorder(werteZ8, 3);
                zeile2.Z3S3 = getTextBoxContentFromInsideBorder(werteZ8, 4);
            }
            

            // The row is filled in full even when the box is clear, but it is added only when the
            // box is ticked. If Werte_Z5 or its check box is missing, IsErweitertePruefung keeps
            // the value a new row starts with.
            if(zeile2.IsErweitertePruefung) Add(zeile2);
        }

        /// <summary>
        /// Reads the header cell at grid column Spalte through its RichTextBox and returns it as
        /// trimmed HTML, or an empty string when no Border sits in that column.
        /// </summary>
        private string getRTBContentFromInsideBorder(MinoTia.SynGroupBox groupBox, int Spalte)
        {
            string result = "";
            // Grid.Column reads 0 for an element never placed in a column, so such borders match
            // only Spalte 0. The int cast holds because the attached property is an int. If two
            // borders share a column, the first in logical tree order is used.
            var b = UIHelper.FindLogicalChildren<Border>(groupBox).FirstOrDefault(b1 => (int)b1.GetValue(Grid.ColumnProperty) == Spalte);
            if (b != null)
            {
                var rtb = UIHelper.FindLogicalChildren<RichTextBox>(b).FirstOrDefault();
                result = RichText2HTMLConverter.RichText2HTML(rtb);
            }
            return result.Trim();
        }

        /// <summary>
        /// Uses the same column lookup as getRTBContentFromInsideBorder, but converts the first
        /// visible TextBlock in the border to HTML. Hidden or collapsed TextBlocks are skipped, so
        /// a border holding alternative texts yields the one currently shown.
        /// </summary>
        private string getTextBlockContentFromInsideBorder(MinoTia.SynGroupBox groupBox, int Spalte)
        {
            string result = "";
            var b = UIHelper.FindLogicalChildren<Border>(groupBox).FirstOrDefault(b1 => (int)b1.GetValue(Grid.ColumnProperty) == Spalte);
            if (b != null)
            {
                TextBlock t = UIHelper.FindLogicalChildren<TextBlock>(b).FirstOrDefault(t1 => t1.Visibility == Visibility.Visible);
                if(t != null)
                    result = RichText2HTMLConverter.TextBlock2HTML(t);

            }
            return result.Trim();
        }

        /// <summary>
        /// Uses the same column lookup again and returns the plain Text of the first visible
        /// TextBox in the column, trimmed. It returns an empty string if there is no border or no
        /// visible TextBox.
        /// </summary>
        private string getTextBoxContentFromInsideBorder(MinoTia.SynGroupBox groupBox, int Spalte)
        {
            string result = "";
            var b = UIHelper.FindLogicalChildren<Border>(groupBox).FirstOrDefault(b1 => (int)b1.GetValue(Grid.ColumnProperty) == Spalte);
            if (b != null)
            {
                TextBox t = UIHelper.FindLogicalChildren<TextBox>(b).FirstOrDefault(t1 => t1.Visibility == Visibility.Visible);
                if (t != null)
                    result = t.Text;

            }
            return result.Trim();
        }
    }

    
}
