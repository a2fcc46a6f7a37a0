/*
 * Builds one Zeile_Wesentlichkeit row from named controls of the document and adds it to this
 * container after the base fill. Column headers, three rows of table values and the checked option
 * in column 4 of each row's group box are read by Name through the private get helpers, where the
 * first match wins. Then justification HTML is gathered from visible result and reason group
 * boxes. Two visible StackPanels, "EndCalc_2" and "EndCalc", fill the Toleranz fields and the
 * Nichtaufgriffsgrenze/Wesentlichkeit fields independently.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Reports
{
    public class Container_Wesentlichkeit : Container_Reports<Zeile_Wesentlichkeit>
    {
        /// <summary>
        /// Exactly one row is added per call. Fields filled through the helpers get "" when their
        /// control is missing (except the RichTextBox ones). Fields set inside the conditional
        /// blocks below keep their defaults when the block does not run.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {

            base.FillWithDocumentItems(document);

            Zeile_Wesentlichkeit z = new Zeile_Wesentlichkeit();
            // TextBlock values go through TextBlock2HTML, so headers and the S3/S5 columns hold
            // converted output. TextBox and ComboBox values are copied as raw Text.
            z.UeberschriftTabelle = getTextBlockText(document, "UeberschriftTabelle");
            // Control names count from 1 and fields from 0: tbSpalte1 fills HeaderSpalte0, and so
            // on up to tbSpalte6 into HeaderSpalte5.
            z.HeaderSpalte0 = getTextBlockText(document, "tbSpalte1");
            z.HeaderSpalte1 = getTextBlockText(document, "tbSpalte2");
            z.HeaderSpalte2 = getTextBlockText(document, "tbSpalte3");
            z.HeaderSpalte3 = getTextBlockText(document, "tbSpalte4");
            z.HeaderSpalte4 = getTextBlockText(document, "tbSpalte5");
            z.HeaderSpalte5 = getTextBlockText(document, "tbSpalte6");

            z.HeaderZeile1 = getRichTextBoxText(document, "Zeile1Header");
            z.HeaderZeile2 = getRichTextBoxText(document, "Zeile2Header");
            z.HeaderZeile3 = getRichTextBoxText(document, "Zeile3Header");

            z.Wert_Z1S1 = getTextBoxText(document, "Betrag01");
            z.Wert_Z2S1 = getTextBoxText(document, "Betrag02");
            z.Wert_Z3S1 = getTextBoxText(document, "Betrag03");

            z.Wert_Z1S2 = getComboBoxText(document, "Prozent01");
            z.Wert_Z2S2 = getComboBoxText(document, "Prozent02");
            z.Wert_Z3S2 = getComboBoxText(document, "Prozent03");

            z.Wert_Z1S3 = getTextBlockText(document, "Wesentlichkeit01");
            z.Wert_Z2S3 = getTextBlockText(document, "Wesentlichkeit02");
            z.Wert_Z3S3 = getTextBlockText(document, "Wesentlichkeit03");

            // This takes the Text of the checked SynRadioCheckBox in grid column 4 of group box
            // "sgbZeile1" (and likewise for rows 2 and 3), or "" if none is checked.
            z.Wert_Z1S4 = getCheckedCheckBox(document, "sgbZeile1", 4);
            z.Wert_Z2S4 = getCheckedCheckBox(document, "sgbZeile2", 4);
            z.Wert_Z3S4 = getCheckedCheckBox(document, "sgbZeile3", 4);

            z.Wert_Z1S5 = getTextBlockText(document, "MinRelKriterien01");
            z.Wert_Z2S5 = getTextBlockText(document, "MinRelKriterien02");
            z.Wert_Z3S5 = getTextBlockText(document, "MinRelKriterien03");

            // When this box is visible, the rich text of the first RichTextBox in the visible
            // "sgbDummyResult" group box is appended to BegruendungAusschlussWesentlichkeit.
            DummyErgebnis ResultNotEvaluated = document.FindLogicalChildren<DummyErgebnis>().FirstOrDefault(d => d.Name == "NotEvaluatedBox");

            if (ResultNotEvaluated.Visibility == Visibility.Visible)
            {
                var gb = document.FindLogicalChildren<SynGroupBox>().FirstOrDefault(g => ((FrameworkElement)g).Name == "sgbDummyResult" && g.Visibility == Visibility.Visible);
                if (gb != null)
                {
                    var box = gb.FindLogicalChildren<RichTextBox>().FirstOrDefault();

                    z.BegruendungAusschlussWesentlichkeit += RichText2HTMLConverter.RichText2HTML(box);
                }
            }

            // Only the first visible one of ReasonGB or AllNoReasonGB is used. Its rich text boxes
            // are joined with "<BR><BR>" between them, and no separator is placed before the first
            // one. For example, three boxes give h0 + "<BR><BR>" + h1 + "<BR><BR>" + h2, appended
            // directly after any dummy-result text.
            var groupControl = document.FindLogicalChildren<SynGroupBox>().FirstOrDefault(s => (s.Name == "ReasonGB" && s.Visibility == Visibility.Visible) ||
                                                                                               (s.Name == "AllNoReasonGB" && s.Visibility == Visibility.Visible));

            if (groupControl != null)
            {
                var reasonboxes = groupControl.FindLogicalChildren<RichTextBox>().ToList();
                for (int i = 0; i < reasonboxes.Count; i++)
                {
                    var box = reasonboxes[i];

                    z.BegruendungAusschlussWesentlichkeit += (i > 0) ? "<BR><BR>" + RichText2HTMLConverter.RichText2HTML(box) : RichText2HTMLConverter.RichText2HTML(box);
                }
            }

            // The panel is used only when visible, and it feeds only the fields ending in
            // Toleranz.
            StackPanel Epilog_2 = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "EndCalc_2");

            if (Epilog_2 != null)
            {
                // Only the two paragraph texts must be visible. The first is wrapped by
                // getHTMLParagraphCenterBold and the second by getHTMLParagraph, both appended to
                // PrologToleranz. The lookups after them ignore visibility.
                var tb1_2 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "tbEndCalc1_2");
                if (tb1_2 != null)
                {
                    z.PrologToleranz += RichText2HTMLConverter.getHTMLParagraphCenterBold(tb1_2.Text);
                }

                var tb2_2 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "tbEndCalc2_2");
                if (tb2_2 != null)
                {
                    z.PrologToleranz += RichText2HTMLConverter.getHTMLParagraph(tb2_2.Text);
                }

                var tbHeaderWesentlichkeit_2 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "tbHeaderWesentlichkeit_2");
                if (tbHeaderWesentlichkeit_2 != null && tbHeaderWesentlichkeit_2.Text != null)
                {
                    z.TextWesentlichkeitToleranz = tbHeaderWesentlichkeit_2.Text;
                }

                // The TextBlock is preferred. If it is missing, its Text is null or it is
                // Collapsed, the TextBox "tbWesentlichkeit04_2" is tried under the same test. If
                // neither passes, WertWesentlichkeitToleranz is left as it was. A Hidden control
                // still counts, since only Collapsed is excluded.
                var ws4_2_1 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "Wesentlichkeit04_2");
                if (ws4_2_1 != null && ws4_2_1.Text != null && ws4_2_1.Visibility != Visibility.Collapsed)
                {
                    z.WertWesentlichkeitToleranz = ws4_2_1.Text;
                }
                else
                {
                    var ws4_2_2 = Epilog_2.FindLogicalChildren<TextBox>().FirstOrDefault(t => t.Name == "tbWesentlichkeit04_2");
                    if (ws4_2_2 != null && ws4_2_2.Text != null && ws4_2_2.Visibility != Visibility.Collapsed)
                    {
                        z.WertWesentlichkeitToleranz = ws4_2_2.Text;
                    }
                }
                // ComboBox.Text is the text shown in the box, so this takes the selected or typed
                // percentage as displayed.
                var w4_2 = Epilog_2.FindLogicalChildren<ComboBox>().FirstOrDefault(c => c.Name == "Prozent04_2");
                if (w4_2 != null && w4_2.Text != null)
                {
                    z.WertPruefungsdifferenzToleranz = w4_2.Text;
                }

                var tbNichtaufgriffsgrenze_2 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "tbNichtAufgriffsgrenze_2");
                if (tbNichtaufgriffsgrenze_2 != null && tbNichtaufgriffsgrenze_2.Text != null)
                {
                    z.TextToleranz = tbNichtaufgriffsgrenze_2.Text;
                }

                var w4_2_2 = Epilog_2.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "Nichtaufgriffsgrenze01_2");
                if (w4_2_2 != null && w4_2_2.Text != null)
                {
                    z.WertToleranz = w4_2_2.Text;
                }
            }

            // This mirrors the "EndCalc_2" block with names lacking the "_2" suffix, filling
            // PrologNichtaufgriffsgrenze, the Wesentlichkeit fields and the Nichtaufgriffsgrenze
            // fields. When both panels are visible, both sets are filled.
            StackPanel Epilog = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "EndCalc");

            if (Epilog != null)
            {
                var tb1 = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "tbEndCalc1");
                if (tb1 != null)
                {
                    z.PrologNichtaufgriffsgrenze += RichText2HTMLConverter.getHTMLParagraphCenterBold(tb1.Text);
                }

                var tb2 = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(s => s.Visibility == Visibility.Visible && s.Name == "tbEndCalc2");
                if (tb2 != null)
                {
                    z.PrologNichtaufgriffsgrenze += RichText2HTMLConverter.getHTMLParagraph(tb2.Text);
                }

                var tbHeaderWesentlichkeit = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "tbHeaderWesentlichkeit");
                if (tbHeaderWesentlichkeit != null && tbHeaderWesentlichkeit.Text != null)
                {
                    z.TextWesentlichkeit = tbHeaderWesentlichkeit.Text;
                }

                var ws4 = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "Wesentlichkeit04");
                // Same fallback as above: the TextBlock is used unless it is missing, has null
                // Text or is Collapsed, and then the TextBox "tbWesentlichkeit04" is tried.
                if (ws4 != null && ws4.Text != null && ws4.Visibility != Visibility.Collapsed)
                {
                    z.WertWesentlichkeit = ws4.Text;
                }
                else
                {
                    var ws4_2 = Epilog.FindLogicalChildren<TextBox>().FirstOrDefault(t => t.Name == "tbWesentlichkeit04");
                    if (ws4_2 != null && ws4_2.Text != null && ws4_2.Visibility != Visibility.Collapsed)
                    {
                        z.WertWesentlichkeit = ws4_2.Text;
                    }
                }
                var w4 = Epilog.FindLogicalChildren<ComboBox>().FirstOrDefault(c => c.Name == "Prozent04");
                if (w4 != null && w4.Text != null)
                {
                    z.WertPruefungsdifferenz = w4.Text;
                }

                var tbNichtaufgriffsgrenze = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "tbNichtAufgriffsgrenze");
                if (tbNichtaufgriffsgrenze != null && tbNichtaufgriffsgrenze.Text != null)
                {
                    z.TextNichtaufgriffsgrenze = tbNichtaufgriffsgrenze.Text;
                }

                var w4_2 = Epilog.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == "Nichtaufgriffsgrenze01");
                if (w4_2 != null && w4_2.Text != null)
                {
                    z.WertNichtaufgriffsgrenze = w4_2.Text;
                }
            }

            this.Add(z);

        }

        /// <summary>
        /// Finds the group box by Name, then the Border placed in grid column gridSpalteNummer,
        /// then the first checked SynRadioCheckBox in that border, and returns its Text. It returns
        /// "" when any step finds nothing. The cast to FrameworkElement is used to read Name.
        /// </summary>
        private string getCheckedCheckBox(DependencyObject document, string groupBoxName, int gridSpalteNummer)
        {
            string retValue = "";
            var gb = document.FindLogicalChildren<SynGroupBox>().FirstOrDefault(g => ((FrameworkElement)g).Name == groupBoxName);
            if (gb != null)
            {
                var border = gb.FindLogicalChildren<Border>().FirstOrDefault(b => (int)b.GetValue(Grid.ColumnProperty) == gridSpalteNummer);
                if (border != null)
                {
                    var cb = border.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => (c.IsChecked == true));
                    if (cb != null)
                    {
                        retValue = cb.Text;
                    }
                }
            }
            return retValue;
        }


        /// <summary>
        /// Returns the ComboBox's displayed Text, or "" when no box has that Name or its Text is
        /// null.
        /// </summary>
        private string getComboBoxText(DependencyObject document, string comboBoxName)
        {
            string retValue = "";
            var box = document.FindLogicalChildren<ComboBox>().FirstOrDefault(t => t.Name == comboBoxName);

            if (box != null && box.Text != null)
            {
                retValue = box.Text;
            }
            return retValue;
        }

        /// <summary>
        /// No "" default is set here. The result is whatever RichText2HTML returns for the first
        /// RichTextBox with that Name.
        /// </summary>
        private string getRichTextBoxText(DependencyObject document, string richTextBoxName)
        {
            string retValue;
            var box = document.FindLogicalChildren<RichTextBox>().FirstOrDefault(t => t.Name == richTextBoxName);

            retValue = RichText2HTMLConverter.RichText2HTML(box);
            return retValue;
        }

        /// <summary>
        /// Returns the raw Text of the first TextBox with that Name, or "" when none is found or
        /// its Text is null.
        /// </summary>
        private string getTextBoxText(DependencyObject document, string textBoxName)
        {
            string retValue = "";
            var box = document.FindLogicalChildren<TextBox>().FirstOrDefault(t => t.Name == textBoxName);

            if (box != null && box.Text != null)
            {
                retValue = box.Text;
            }
            return retValue;
        }

        /// <summary>
        /// Returns the TextBlock2HTML conversion of the block rather than its plain Text. It
        /// returns "" when no block has that Name or its Text is null.
        /// </summary>
        private string getTextBlockText(DependencyObject document, string textBlockName)
        {
            string retValue = "";
            var block = document.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name == textBlockName);

            if (block != null && block.Text != null)
            {
                retValue = RichText2HTMLConverter.TextBlock2HTML(block);
            }
            return retValue;
        }
    }
}
