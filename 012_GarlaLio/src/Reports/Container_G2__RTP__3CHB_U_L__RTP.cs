/*
 * Builds report rows from a WPF document by walking its SynGroupBox controls in the order the
 * logical-tree search returns them and reading each one according to its grouping level. Gruppe1
 * and Gruppe2 groups update the current heading texts. Each Frage group starts a new row that
 * carries those headings, its question, its check-box texts and values, and its statement. Each
 * ErgebnisGruppe2 group appends HTML result text to the most recent row and then copies that text
 * onto every row with the same Gruppe2 heading. Because the headings and the current row are
 * locals of one pass, the order of the groups decides what each row receives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio;
using GarlaLio.Converters;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Holds the extracted rows: the methods here call Add and Where on the container itself. It
    /// also keeps three header captions that are read from the document separately.
    /// </summary>
    public class Container_G2__RTP__3CHB_U_L__RTP : Container_Reports<Zeile_G2__RTP__3CHB_U_L__RTP> {

        /// <summary>
        /// Header caption backing fields start as "", so the captions read as empty until
        /// ExtractHeaderBeschreibung has assigned them.
        /// </summary>
        private string _HeaderColumn1 = "";
        private string _HeaderColumn2 = "";
        private string _HeaderColumn3 = "";

        /// <summary>
        /// Makes one forward pass over the visible groups, carrying the current Gruppe1 and Gruppe2
        /// heading texts and the last created row from one group to the next. Rows are appended in
        /// document order.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            // Gruppierung1 and Gruppierung2 hold the most recent heading texts and are copied into
            // every row created after them. Gruppierung holds the level of the group being
            // handled.
            string Gruppierung1 = "";
            string Gruppierung2 = "";
            string Gruppierung = "";
            // The base filling runs first, and the rows below are appended after whatever it
            // produced.
            base.FillWithDocumentItems(document);

            IEnumerable<SynGroupBox> SynGroups = UIHelper.FindLogicalChildren<SynGroupBox>(document);
            var SynGroupBoxen = new List<SynGroupBox>();
            foreach (var synGroup in SynGroups)
            {
                // The level is compared as a substring, so this keeps "Frage", "Gruppe1",
                // "Gruppe2" and "ErgebnisGruppe2". Each of these is handled below.
                if (WpProperties.GetGroupingLevel(synGroup) == "Frage" || WpProperties.GetGroupingLevel(synGroup).Contains("Gruppe"))
                {
                    // A group counts only if its parent is Visible and the group itself is not
                    // Collapsed. A Hidden group with a visible parent still passes.
                    if (((UIElement)(synGroup).Parent).Visibility == Visibility.Visible && synGroup.Visibility != Visibility.Collapsed)
                    {
                        SynGroupBoxen.Add(synGroup);
                    }
                }
            }
            // ErgebnisGruppe2 content that comes before any Frage group is appended to this
            // placeholder row. The placeholder is never added, although its text is still passed
            // to setzeErgebnisGruppe2.
            var zeile = new Zeile_G2__RTP__3CHB_U_L__RTP();
            foreach (var synGroup in SynGroupBoxen) {
                Gruppierung = WpProperties.GetGroupingLevel(synGroup);

                // Covers "Gruppe1" and "Gruppe2". "ErgebnisGruppe2" does not start with "Gruppe",
                // so it falls through to its own branch below.
                if (Gruppierung.StartsWith("Gruppe")) {
                    string GruppenText = "";
                    // The heading text comes only from the first TextBlock in the group. Inlines
                    // that are empty or whitespace are skipped.
                    var tb = UIHelper.FindLogicalChildren<TextBlock>(synGroup).FirstOrDefault();
                    if (tb != null) {
                        foreach (var run in tb.Inlines) {
                            var textRange = new System.Windows.Documents.TextRange(run.ContentStart, run.ContentEnd);
                            // Every kept inline except the last is followed by "\n\r". For
                            // example, inlines "A", " ", "B" give "A" + "\n\r" + "B". If the last
                            // inline is blank, the result keeps a trailing "\n\r".
                            if (run == tb.Inlines.LastInline)
                            {
                                GruppenText = (textRange.Text.Trim() != string.Empty && textRange.Text.Trim() != "") ? GruppenText + textRange.Text : GruppenText;
                            }
                            else
                            {
                                GruppenText = (textRange.Text.Trim() != string.Empty && textRange.Text.Trim() != "") ? GruppenText + textRange.Text  + "\n\r": GruppenText;
                            }
                        }
                    }
                    // A Gruppe1 heading does not reset Gruppierung2. For example, Gruppe2 "B"
                    // followed by Gruppe1 "C" and then a Frage gives a row with Gruppierung1 "C"
                    // and Gruppierung2 "B".
                    if (Gruppierung == "Gruppe1") {
                        Gruppierung1 = GruppenText;
                    } else if (Gruppierung == "Gruppe2") {
                        // A Gruppe2 heading clears Gruppierung1. So Gruppe1 "A", then Gruppe2 "B",
                        // then a Frage gives a row with Gruppierung1 "" and Gruppierung2 "B".
                        Gruppierung1 = "";
                        Gruppierung2 = GruppenText;
                    }
                } else if (Gruppierung == "Frage") {
                    // Each Frage gets a fresh row. Later ErgebnisGruppe2 groups keep appending to
                    // this row until the next Frage replaces it.
                    zeile = new Zeile_G2__RTP__3CHB_U_L__RTP();
                    zeile.Gruppierung1 = Gruppierung1;
                    zeile.Gruppierung2 = Gruppierung2;
                    
                    // The question is the first RichTextBox in Grid column 0 of the group.
                    // Controls with no Grid.Column set also read as column 0, because that is the
                    // property's default.
                    var rtb = UIHelper.FindLogicalChildren<RichTextBox>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0);
                    zeile.FrageText = GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb);

                    var checkbox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(synGroup);
                    // Every check box's text is registered on the row, and checked boxes are then
                    // also passed as the value. The text is always set before the value for the
                    // same box.
                    foreach (var check in checkbox) {
                        zeile.setzeCheckBoxenText(check.Text);
                        if (check.IsChecked) {
                            zeile.setzeCheckBoxenWert(check.Text);
                        }
                    }

                    // The statement is the first RichTextBox inside the first Border placed in
                    // Grid column 2. Without such a border, Stellungnahme is left unchanged.
                    var bdr = UIHelper.FindLogicalChildren<Border>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 2);
                    if (bdr != null)
                    {
                        var rtbStellungnahme = UIHelper.FindLogicalChildren<RichTextBox>(bdr).FirstOrDefault();
                        zeile.Stellungnahme =GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbStellungnahme);
                    }

                    // Only rows whose converted question is non-empty are added. A skipped row
                    // still stays the current row, so following result groups write into it.
                    if (zeile.FrageText != "") {
                        this.Add(zeile);
                    }
                } else if (Gruppierung == "ErgebnisGruppe2") {
                    // The name tests run in order and the first match wins. For example, a group
                    // named "FrageBoxHatStattgefunden" takes the ResultBox/FrageBox branch, not
                    // the HatStattgefunden branch.
                    if (synGroup.Name.Contains("NotEvaluatedBox")) {
                        // A not-evaluated box contributes every RichTextBox found in it, without
                        // any row or visibility filter.
                        var rtbs = UIHelper.FindLogicalChildren<RichTextBox>(synGroup);
                        foreach (var rtb in rtbs) {
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb);
                        }
                    } else 
                        if (synGroup.Name.Contains("ResultBox") || synGroup.Name.Contains("FrageBox")) {
                            // Layout convention used by all the branches below: row 0 holds the
                            // question text, row 1 holds a Border with radio choices, and rows 2
                            // and 3 hold nested follow-up parts. Collapsed controls are ignored in
                            // each lookup.
                            var rtb = UIHelper.FindLogicalChildren<RichTextBox>(synGroup).FirstOrDefault(r=>(int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility==Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb);

                        var bdrFeedback = UIHelper.FindLogicalChildren<Border>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility==Visibility.Collapsed));
                        if (bdrFeedback != null)
                        {
                            // The first checked radio choice is written as a bold, indented HTML
                            // paragraph.
                            var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrFeedback).FirstOrDefault(c=>c.IsChecked);
                            if (rtbgbFeedback != null)
                            {
                                zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbFeedback.Text));
                            }
                            else {
                                // With no choice checked, "<BR><BR>" is appended unless the text
                                // is empty or already ends with it. This keeps the spacing from
                                // doubling.
                                zeile.Gruppierung2_Ergebnis = ((zeile.Gruppierung2_Ergebnis.EndsWith("<BR><BR>") || zeile.Gruppierung2_Ergebnis.Length == 0) ? zeile.Gruppierung2_Ergebnis : zeile.Gruppierung2_Ergebnis += "<BR><BR>");                                
                            }
                        }

                        //DurchführungsaktionIstTrue
                        var gbHatTrue = UIHelper.FindLogicalChildren<Grid>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 2 && r.Name.Contains("HatStattgefunden") && !(r.Visibility == Visibility.Collapsed));
                        if (gbHatTrue != null) {
                            var rtbgbTrue = UIHelper.FindLogicalChildren<RichTextBox>(gbHatTrue).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility == Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbTrue);

                            var bdrgbTrueFeedback = UIHelper.FindLogicalChildren<Border>(gbHatTrue).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility == Visibility.Collapsed));
                            if (bdrgbTrueFeedback != null)
                            {
                                var rtbgbgbTrueFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrgbTrueFeedback).FirstOrDefault(c=>c.IsChecked);
                                if (rtbgbgbTrueFeedback != null)
                                {
                                    zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbgbTrueFeedback.Text));
                                }
                                else {
                                    zeile.Gruppierung2_Ergebnis = ((zeile.Gruppierung2_Ergebnis.EndsWith("<BR><BR>") || zeile.Gruppierung2_Ergebnis.Length == 0) ? zeile.Gruppierung2_Ergebnis : zeile.Gruppierung2_Ergebnis += "<BR><BR>");                                
                                }
                            }

                            // Row 2 of the nested part is a StackPanel. Its TextBlock text is
                            // appended as plain text, not converted, followed by a "<BR><BR>"
                            // separator. After that comes its SynRichTextBox converted to HTML.
                            var gridTrueSfb = (from c in UIHelper.FindLogicalChildren<StackPanel>(gbHatTrue) where (int)c.GetValue(Grid.RowProperty) == 2 && !(c.Visibility==Visibility.Collapsed) select c).FirstOrDefault();
                            if (gridTrueSfb!=null) {
                                var tb = UIHelper.FindLogicalChildren<TextBlock>(gridTrueSfb).FirstOrDefault();
                                if (tb!=null) {
                                    zeile.Gruppierung2_Ergebnis += tb.Text;
                                    zeile.Gruppierung2_Ergebnis = ((zeile.Gruppierung2_Ergebnis.EndsWith("<BR><BR>") || zeile.Gruppierung2_Ergebnis.Length == 0) ? zeile.Gruppierung2_Ergebnis : zeile.Gruppierung2_Ergebnis += "<BR><BR>");                                                                
                                }
                                var rtbTrueSfb = UIHelper.FindLogicalChildren<SynRichTextBox>(gridTrueSfb).FirstOrDefault();
                                zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbTrueSfb);
                            }

                        }

                        //DurchführungsaktionIstFini
                        var gb = UIHelper.FindLogicalChildren<Grid>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 3 && !(r.Visibility == Visibility.Collapsed));
                        if (gb!=null) {
                            var rtbgbFrage = UIHelper.FindLogicalChildren<RichTextBox>(gb).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility==Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbFrage);

                            var bdrgbFeedback = UIHelper.FindLogicalChildren<Border>(gb).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility==Visibility.Collapsed));
                            if (bdrgbFeedback != null)
                            {
                                var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrgbFeedback).FirstOrDefault(c=>c.IsChecked);
                                if (rtbgbFeedback != null)
                                {
                                    zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbFeedback.Text));
                                }
                            }

                            //DurchführungsaktionHatStattgefundenTrue
                            var gridHatTrue = UIHelper.FindLogicalChildren<Grid>(gb).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 2 && !(r.Visibility == Visibility.Collapsed));
                            if (gridHatTrue!=null) {
                                var rtbgbTrue = UIHelper.FindLogicalChildren<RichTextBox>(gridHatTrue).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility == Visibility.Collapsed));
                                zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbTrue);

                                var bdrgbTrueFeedback = UIHelper.FindLogicalChildren<Border>(gridHatTrue).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility == Visibility.Collapsed));
                                if (bdrgbTrueFeedback != null)
                                {
                                    var rtbgbgbTrueFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrgbTrueFeedback).FirstOrDefault(c=>c.IsChecked);
                                    if (rtbgbgbTrueFeedback != null)
                                    {
                                        zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbgbTrueFeedback.Text));
                                    }
                                }
                                var gridTrueSfb = (from c in UIHelper.FindLogicalChildren<Grid>(gridHatTrue) where (int)c.GetValue(Grid.RowProperty) == 2  && !(c.Visibility==Visibility.Collapsed) select c).FirstOrDefault();
                                if (gridTrueSfb!=null) {
                                    var rtb3 = UIHelper.FindLogicalChildren<RichTextBox>(gridTrueSfb).Where(r => !(r.Visibility == Visibility.Collapsed));
                                    foreach (var rtbgbTrueSfb in rtb3)
                                    {
                                        zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbTrueSfb);
                                    }
                                }
                            }
                        }

                            // After the nested parts, the group's visible row-2 RichTextBox and
                            // row-3 SynRichTextBox are appended as well.
                            var rtb2 = UIHelper.FindLogicalChildren<RichTextBox>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 2 && !(r.Visibility==Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb2);
                            var rtb4 = UIHelper.FindLogicalChildren<SynRichTextBox>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 3 && !(r.Visibility == Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb4);
                    } else 
                        if (synGroup.Name.Contains("HatStattgefunden")) {
                        var rtb = UIHelper.FindLogicalChildren<RichTextBox>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility == Visibility.Collapsed));
                        zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb);

                        var bdrFeedback = UIHelper.FindLogicalChildren<Border>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility==Visibility.Collapsed));
                        if (bdrFeedback != null)
                        {
                            var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrFeedback).FirstOrDefault(c=>c.IsChecked);
                            if (rtbgbFeedback != null)
                            {
                                zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbFeedback.Text));
                            }
                        }

                        var gridInsertFeedback = UIHelper.FindLogicalChildren<StackPanel>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 2 && !(r.Visibility==Visibility.Collapsed));
                        if (gridInsertFeedback != null) {
                            var tbAnswer = UIHelper.FindLogicalChildren<TextBlock>(gridInsertFeedback).FirstOrDefault();
                            if (tbAnswer != null) {
                                zeile.Gruppierung2_Ergebnis += tbAnswer.Text;
                            }
                            var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRichTextBox>(gridInsertFeedback).FirstOrDefault();
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbFeedback);
                        }

                    } else if (synGroup.Name.Contains("KeineBestätigungsaktion")) {
                        var rtb = UIHelper.FindLogicalChildren<RichTextBox>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility == Visibility.Collapsed));
                        zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtb);

                        var bdrFeedback = UIHelper.FindLogicalChildren<Border>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility==Visibility.Collapsed));
                        if (bdrFeedback != null)
                        {
                            var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrFeedback).FirstOrDefault(c=>c.IsChecked);
                            if (rtbgbFeedback != null)
                            {
                                zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbFeedback.Text));
                            }
                        }

                        var gb = UIHelper.FindLogicalChildren<Grid>(synGroup).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 2 && !(r.Visibility == Visibility.Collapsed));
                        if (gb!=null) {
                            var rtbgbFrage = UIHelper.FindLogicalChildren<RichTextBox>(gb).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 0 && !(r.Visibility==Visibility.Collapsed));
                            zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(rtbgbFrage);

                            var bdrgbFeedback = UIHelper.FindLogicalChildren<Border>(gb).FirstOrDefault(r => (int)r.GetValue(Grid.RowProperty) == 1 && !(r.Visibility==Visibility.Collapsed));
                            if (bdrgbFeedback != null)
                            {
                                var rtbgbFeedback = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bdrgbFeedback).FirstOrDefault(c=>c.IsChecked);
                                if (rtbgbFeedback != null)
                                {
                                    zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.getHTMLParagraph(GarlaLio.Converters.RichText2HTMLConverter.getHTMLIndent() + GarlaLio.Converters.RichText2HTMLConverter.getHTMLBold(rtbgbFeedback.Text));
                                }
                            }


                            var gridTrueSfb = (from c in UIHelper.FindLogicalChildren<Grid>(gb) where (int)c.GetValue(Grid.RowProperty) == 2 && !(c.Visibility==Visibility.Collapsed) select c).FirstOrDefault();
                            if (gridTrueSfb!=null) {
                                var rtbsTrueSfb = UIHelper.FindLogicalChildren<RichTextBox>(gridTrueSfb).Where(r => !(r.Visibility == Visibility.Collapsed));
                                foreach (var box in rtbsTrueSfb)
                                {
                                    zeile.Gruppierung2_Ergebnis += GarlaLio.Converters.RichText2HTMLConverter.RichText2HTML(box);
                                }
                            }
                        }
                            
                    }
                    
                    // Runs once for every ErgebnisGruppe2 group, matched by a name branch or not.
                    // It copies the text accumulated so far onto the rows under the current
                    // Gruppe2 heading.
                    setzeErgebnisGruppe2(Gruppierung1, Gruppierung2, zeile.Gruppierung2_Ergebnis);
                }
            }
        }

        /// <summary>
        /// Overwrites, and does not append, the result text on every row whose Gruppierung2 equals
        /// Gruppe2. Rows are matched by heading text, so two Gruppe2 sections with identical text
        /// get the same result.
        /// </summary>
        protected void setzeErgebnisGruppe2(string Gruppe1, string Gruppe2, string ergebnisGruppe)
        {
            // The matches are copied into a list before the loop changes them. Each later call for
            // the same heading replaces the text again with the longer accumulated version.
            var Oh = this.Where(z => z.Gruppierung2 == Gruppe2).ToList();
            Oh.ForEach(e =>
            {
                e.Gruppierung2_Ergebnis = ergebnisGruppe;
            });
        }

        #region ExtractHeaderBeschreibung
        /// <summary>
        /// extrahiert die Header Beschreibungen aus der Übergabe.
        /// </summary>
        internal override void ExtractHeaderBeschreibung(DependencyObject document)
        {
            // Each caption falls back to "" when no TextBlock with that name exists in the
            // document.
            HeaderColumn1 = getTextBlockContentByName(document, "HeaderColumn_1");
            HeaderColumn2 = getTextBlockContentByName(document, "HeaderColumn_2");
            HeaderColumn3 = getTextBlockContentByName(document, "HeaderColumn_3");
        }

        /// <summary>
        /// liefert den Text für die im Dokument angegebenen TextBlockColumn ( 1 bis n ), wobei der String entspricht ("HeaderColumn" im Parameter) und der Index ("_1")
        /// </summary>
        protected string getTextBlockContentByName(DependencyObject document, string ATextBlockName)
        {
            string Ergebnis = "";
            // Takes the first TextBlock with exactly this name. Later TextBlocks with the same
            // name are ignored.
            var tbb = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(t => t.Name == ATextBlockName);
            if (tbb != null)
            {
                Ergebnis = tbb.Text;
            }
            return Ergebnis;
        }

        #endregion

        #region Header-Auslesung für RTP -  "Header Spaltenbeschrifung"

        /// <summary>
        /// Plain wrapper around _HeaderColumn1. It is set by ExtractHeaderBeschreibung and can also
        /// be assigned directly.
        /// </summary>
        public string HeaderColumn1
        {
            get
            {
                return _HeaderColumn1;
            }
            set
            {
                _HeaderColumn1 = value;
            }
        }
        /// <summary>
        /// Plain wrapper around _HeaderColumn2, set from the "HeaderColumn_2" TextBlock.
        /// </summary>
        public string HeaderColumn2
        {
            get
            {
                return _HeaderColumn2;
            }
            set
            {
                _HeaderColumn2 = value;
            }
        }
        /// <summary>
        /// Plain wrapper around _HeaderColumn3, set from the "HeaderColumn_3" TextBlock.
        /// </summary>
        public string HeaderColumn3
        {
            get
            {
                return _HeaderColumn3;
            }
            set
            {
                _HeaderColumn3 = value;
            }
        }

        #endregion
    }
}
