/*
 * Builds the Einzelfallprüfung report rows by walking a WPF document's logical tree and turning
 * each question group box into a Zeile_G1_PRF_Einzelfallpruefung. FillWithDocumentItems visits
 * three areas in a fixed order: the General_Content minimum checks, then the RiskBasedContent
 * panels, then the two GuV extension parts. It hands the last two areas to ProcessFragenGuV. A
 * GruppierungZaehler counter passed by reference lets each area and each heading box raise the
 * two-digit group number seen by later rows, and a prolog built from the GuV extension box goes to
 * the first GuV row. The helpers find a cell by its Grid column and read it as HTML or as the
 * persisted value of the checked option.
 */
using GarlaLio.Converters;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using System.Windows.Markup;
using MinoTia;
using log4net;
using System;

/// <summary>
/// Container containing all Gruppe1 - Prüfung 1-5 answers
/// </summary>
namespace GarlaLio.Reports
{
    public class Container_G1_PRF_Einzelfallpruefung : Container_Reports<Zeile_G1_PRF_Einzelfallpruefung>
    {
        /// <summary>
        /// Makes ProcessFragenGuV read the narrower column layout (2, 3, 4 instead of 4, 5, 6) for
        /// rows whose test-case type lacks "Frei". It is read only while FillWithDocumentItems
        /// runs, so it must be set before that call.
        /// </summary>
        public bool HatNurAusweisUndVollstaendigkeit { get; set; }
        public Container_G1_PRF_Einzelfallpruefung()
        {
            // With the default, every GuV row reads columns 4 to 6 unless the caller opts in.
            HatNurAusweisUndVollstaendigkeit = false;
        }
        /// <summary>
        /// Extracts all data from a document
        /// </summary>
        /// <param name="document">Document containing the items</param>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            // Each area reads its header captions once and copies them into every row of that
            // area; the GuV section overwrites them before each part.
            string tempHeaderTextPruefungsbereich ="";
            string tempHeaderTextPruefungshandlung = "";
            string tempHeaderTextPruefungsantwort = "";
            string tempHeaderTextPruefungStellungnahme = "";
            string tempProlog = "";
            // Running group number formatted with "D2". The minimum checks get "00" and the
            // risk-based area starts at "01"; each area change or heading box adds one. For
            // example, one heading inside the risk-based area makes it "02", and GuV rows then
            // start at "03".
            int GruppierungZaehler = 0;

            base.FillWithDocumentItems(document);

            //Fragen Allgemeiner Teil, außer GuV (im Default sichtbar)

            StackPanel GruppePruefung = UIHelper.FindLogicalChildren<StackPanel>(document).FirstOrDefault(stp => ((stp.Name == "General_Content") && (stp.Visibility == Visibility.Visible)));
            // Only a visible General_Content panel is used; if it is hidden or absent, the minimum
            // checks add no rows, but the counter still advances afterwards.
            if (GruppePruefung != null)
            {
                tempHeaderTextPruefungsbereich = getTextBlockTextByName(document,"HeaderBeschreibung_Mindestheader1");
                tempHeaderTextPruefungshandlung =getTextBlockTextByName( document,"HeaderBeschreibung_Mindestheader2");
                tempHeaderTextPruefungsantwort = getTextBlockTextByName(document, "HeaderBeschreibung_Mindestheader3");
                tempHeaderTextPruefungStellungnahme = getTextBlockTextByName(document, "HeaderBeschreibung_Mindestheader4");             

                // Each SynGroupBox under the panel becomes one four-column question row, without
                // the visibility and test-case filter that ProcessFragenGuV applies.
                var frageZeilen = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(GruppePruefung);
                if (frageZeilen != null)
                {
                    foreach (MinoTia.SynGroupBox aktGroupBox in frageZeilen)
                    {
                        Zeile_G1_PRF_Einzelfallpruefung neueFrage = new Zeile_G1_PRF_Einzelfallpruefung();
                        //constants Headers
                        neueFrage.Gruppierung = "Mindestpruefungen";
                        // This is always "00", because the counter is raised only after this loop.
                        neueFrage.GruppierungNummer = GruppierungZaehler.ToString("D2");
                        neueFrage.IstMindestPruefungshandlung = true;
                        //From UI Mindestpruefungen
                        neueFrage.HeaderTextPruefungsbereich = tempHeaderTextPruefungsbereich;
                        neueFrage.HeaderTextPruefungshandlung = tempHeaderTextPruefungshandlung;
                        neueFrage.HeaderTextPruefungsantwort = tempHeaderTextPruefungsantwort;
                        neueFrage.HeaderTextStellungnahme = tempHeaderTextPruefungStellungnahme;

                        //spalte 1
                        var RichTextBoxGroup = UIHelper.FindLogicalChildren<RichTextBox>(aktGroupBox).FirstOrDefault(rt => ((int)rt.GetValue(Grid.ColumnProperty)) == 0);
                        neueFrage.Pruefungsbereich = RichText2HTMLConverter.RichText2HTML(RichTextBoxGroup);
                        //spalte 2
                        neueFrage.PruefungsHandlungen = RtbInBorderInSpalte(aktGroupBox,1);
                        //spalte 3
                        neueFrage.setzeErgebnis(SChbInBorderInSpalte(aktGroupBox, 2));
                        //spalte 4
                        neueFrage.Stellungnahme = SRtbInBorderInSpalte(aktGroupBox, 3);
                        // Rows whose action HTML is empty are dropped, so a group box without a
                        // column-1 Border yields no row.
                        if (neueFrage.PruefungsHandlungen != "")
                        {
                            Add(neueFrage);
                        }
                    }
                }
            }

            // The risk-based rows start one group above the minimum checks.
            GruppierungZaehler++;
            //Statischer Teil Kapitalgesellschaft / Personengesellschaft
            StackPanel GruppePruefung1 = UIHelper.FindLogicalChildren<StackPanel>(document).FirstOrDefault(stp => (stp.Name == "RiskBasedContent"));
            if (GruppePruefung1 != null)
            { 
                tempHeaderTextPruefungsbereich = "";
                tempHeaderTextPruefungshandlung = getTextBlockTextByName(document, "HeaderBeschreibung_TB5");
                tempHeaderTextPruefungsantwort = getTextBlockTextByName(document, "HeaderBeschreibung_CHB1");
                tempHeaderTextPruefungStellungnahme = getTextBlockTextByName(document, "HeaderBeschreibung_RTB");

                // If a grpKapitalgesellschaft panel exists, only whichever of it and
                // grpPersonengesellschaft is visible gets processed; without it, the whole
                // RiskBasedContent panel is processed as one block.
                var KapitalPruefung = UIHelper.FindLogicalChildren<StackPanel>(GruppePruefung1).FirstOrDefault(s => (s.Name == "grpKapitalgesellschaft"));
                if (KapitalPruefung != null)
                {
                    if (KapitalPruefung.Visibility == Visibility.Visible)
                    {
                        // tempProlog is still empty at this point, so rows from this area get an
                        // empty GroupProlog.
                        ProcessFragenGuV(KapitalPruefung,tempHeaderTextPruefungsbereich, tempHeaderTextPruefungshandlung, tempHeaderTextPruefungsantwort, tempHeaderTextPruefungStellungnahme, "Einzelfallpruefung", ref tempProlog, ref GruppierungZaehler);
                    }

                    // The Personengesellschaft panel is looked up only in this branch, that is,
                    // only when the Kapitalgesellschaft panel exists.
                    var PersonenPruefung = UIHelper.FindLogicalChildren<StackPanel>(GruppePruefung1).FirstOrDefault(s => (s.Name == "grpPersonengesellschaft"));
                    if (PersonenPruefung != null)
                    {
                        if (PersonenPruefung.Visibility == Visibility.Visible)
                        {
                            ProcessFragenGuV(PersonenPruefung, tempHeaderTextPruefungsbereich, tempHeaderTextPruefungshandlung, tempHeaderTextPruefungsantwort, tempHeaderTextPruefungStellungnahme, "Einzelfallpruefung", ref tempProlog, ref GruppierungZaehler);
                        }
                    }
                }
                else
                {
                    ProcessFragenGuV(GruppePruefung1, tempHeaderTextPruefungsbereich, tempHeaderTextPruefungshandlung, tempHeaderTextPruefungsantwort, tempHeaderTextPruefungStellungnahme, "Einzelfallpruefung", ref tempProlog, ref GruppierungZaehler);
                }
            }

            // GuV rows start one past whatever number the risk-based headings reached.
            GruppierungZaehler++;
            //Fragen aus der dynamischen GuV-Gruppe
            StackPanel GruppePruefungGuV = UIHelper.FindLogicalChildren<StackPanel>(document).FirstOrDefault(stp => (stp.Name == "GuVContent"));
            if (GruppePruefungGuV != null)
            {
                bool hatErweiterung = false;
                // Builds the HTML prolog from the extension box and reports whether "Ja" was
                // checked. Without that check, no GuV question rows are produced at all.
                tempProlog = ExtractPruefungserweiterungGuV(document, ref hatErweiterung);

                //1. Teil ISA-GuV-Fragen, innerhalb der Prüfungserweiterung
                if (hatErweiterung == true)
                { 
                    tempHeaderTextPruefungsbereich = "";
                    tempHeaderTextPruefungshandlung = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_TB5");
                    tempHeaderTextPruefungsantwort = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_CHB1");
                    tempHeaderTextPruefungStellungnahme = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_RTB");

                    // This lookup searches the whole document, not only inside GuVContent.
                    StackPanel GuVTeil1 = UIHelper.FindLogicalChildren<StackPanel>(document).FirstOrDefault(s => (s.Name == "ZusaetzlichePruefungserweiterung_Teil_1"));
                    if (GuVTeil1 != null)
                    { 
                        // The prolog is passed by reference and cleared once the first question
                        // row takes it. Part 2 therefore gets an empty prolog unless part 1 built
                        // no question row.
                        ProcessFragenGuV(GuVTeil1, tempHeaderTextPruefungsbereich, tempHeaderTextPruefungshandlung, tempHeaderTextPruefungsantwort, tempHeaderTextPruefungStellungnahme, "GuVErweiterung1", ref tempProlog, ref GruppierungZaehler);
                    }

                    tempHeaderTextPruefungsbereich = "";
                    tempHeaderTextPruefungshandlung = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_TB2_5");
                    tempHeaderTextPruefungsantwort = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_CHB2_1");
                    tempHeaderTextPruefungStellungnahme = getTextBlockTextByName(document, "HeaderBeschreibung_GuV_RTB2");
                    // Part 2 rows carry the next group number after part 1.
                    GruppierungZaehler++;
                    //2. Teil ISA-GuV-Fragen, innerhalb der Prüfungserweiterung
                    StackPanel GuVTeil2 = UIHelper.FindLogicalChildren<StackPanel>(document).FirstOrDefault(s => (s.Name == "ZusaetzlichePruefungserweiterung_Teil_2"));
                    if (GuVTeil2 != null)
                    { 
                        ProcessFragenGuV(GuVTeil2, tempHeaderTextPruefungsbereich, tempHeaderTextPruefungshandlung, tempHeaderTextPruefungsantwort, tempHeaderTextPruefungStellungnahme, "GuVErweiterung2", ref tempProlog, ref GruppierungZaehler);
                    }
                }
            }
        }
        /// <summary>
        /// Extracts the GuV PruefungserweiterungsRichTextBox, since it is located outside the Expander
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>String with the Text inside the Prüfungserweiterung</returns>
        public string ExtractPruefungserweiterungGuV(DependencyObject document, ref bool hatGuVErweiterung)
        {
            string tempProlog = "";
            // Reset first, so a missing box or radio button reports no extension.
            hatGuVErweiterung = false;

            MinoTia.SynGroupBox GuVPruefungErweiterung = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(g => (g.Name == "ZusaetzlichePruefungserweiterungBox"));
            if (GuVPruefungErweiterung != null)
            { 
                // Only the RichTextBox in grid row 0 supplies the prolog text; any others in the
                // box are ignored.
                var GuVPruefungErweiterung_TextBox = UIHelper.FindLogicalChildren<RichTextBox>(GuVPruefungErweiterung).FirstOrDefault(r => ((int)r.GetValue(Grid.RowProperty)) == 0);
                if (GuVPruefungErweiterung_TextBox != null)
                { 
                    tempProlog += RichText2HTMLConverter.RichText2HTML(GuVPruefungErweiterung_TextBox);
                }

                var GuVPruefungErweiterung_Radiobutton = UIHelper.FindLogicalChildren<SynRadioCheckBox>(GuVPruefungErweiterung).FirstOrDefault(c => c.Name == "Pruefungserweiterung");
                if (GuVPruefungErweiterung_Radiobutton != null)
                {
                    // IsChecked is a nullable bool, so an undetermined (null) state falls into the
                    // "Nein" branch.
                    if (GuVPruefungErweiterung_Radiobutton.IsChecked == true)
                    {
                        tempProlog += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Ja"));
                        hatGuVErweiterung = true;
                    }
                    else
                    {
                        tempProlog += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Nein"));
                    }
                }
            }
            // Returns an empty string when the box is missing; otherwise it returns the text
            // followed by the Ja/Nein paragraph.
            return tempProlog;
        }

        /// <summary>
        /// Turns one panel's visible group boxes into rows. Boxes named Ueberschrift… only change
        /// the group label and number for the rows that follow; other boxes are read only if they
        /// carry a non-empty test-case type. Gruppierung is a value parameter, so a heading's label
        /// applies only within this call. GruppierungZaehler and tempProlog are passed by
        /// reference, so changes to them reach the caller.
        /// </summary>
        private void ProcessFragenGuV(StackPanel GuVTeil1, string HeaderPruefungsbereich, string HeaderPruefungshandlung, string HeaderTextPruefungsantwort, string HeaderTextPruefungStellungnahme, string Gruppierung, ref string tempProlog, ref int GruppierungZaehler)
        {
            //GroupBox1.2.3
            var frageZeilen = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(GuVTeil1).Where(gb => (((gb.Visibility == Visibility.Visible)
                                                                                                                && ((((WpProperties.GetTypeOfTestCase(gb)) != null && WpProperties.GetTypeOfTestCase(gb) != "")) || (gb.Name.StartsWith("Ueberschrift")))
                                                                                                                )));
            if (frageZeilen != null)
            {
                foreach (MinoTia.SynGroupBox aktGroupBox in frageZeilen)
                {
                    // Example: with the counter at 1 on entry, a heading with text "A" makes the
                    // following rows "02" and "A". A heading without a TextBlock, or with null
                    // text, changes nothing.
                    if (aktGroupBox.Name.StartsWith("Ueberschrift"))
                    {
                        var ueberschrift = UIHelper.FindLogicalChildren<TextBlock>(aktGroupBox).FirstOrDefault();
                        if (ueberschrift != null && ueberschrift.Text != null)
                        {
                            Gruppierung = ueberschrift.Text;
                            GruppierungZaehler = GruppierungZaehler + 1;
                        }
                    }
                    else
                    {
                        Zeile_G1_PRF_Einzelfallpruefung neueFrage = new Zeile_G1_PRF_Einzelfallpruefung();
                        //constants Headers
                        neueFrage.Gruppierung = Gruppierung;
                        neueFrage.GruppierungNummer = GruppierungZaehler.ToString("D2");
                        //From UI Mindestpruefungen
                        neueFrage.HeaderTextPruefungsbereich = HeaderPruefungsbereich;
                        neueFrage.HeaderTextPruefungshandlung = HeaderPruefungshandlung;
                        neueFrage.HeaderTextPruefungsantwort = HeaderTextPruefungsantwort;
                        neueFrage.HeaderTextStellungnahme = HeaderTextPruefungStellungnahme;
                        //Content Prolog, via Memberfunktion
                        neueFrage.GroupProlog = tempProlog;
                        tempProlog = "";

                        // The type is non-null and non-empty here, because the filter admits
                        // untyped boxes only when their name starts with Ueberschrift, and those
                        // take the other branch.
                        string typeOfTestCaseString = (WpProperties.GetTypeOfTestCase(aktGroupBox));
                        // The substring checks are independent, so a type with several markers
                        // sets several flags; "Ausweis/Bewertung" sets both IstAusweis and
                        // IstBewertung.
                        if (typeOfTestCaseString.Contains("Ausw"))
                        {
                            neueFrage.IstAusweis = true;
                        }
                        if (typeOfTestCaseString.Contains("Best"))
                        {
                            neueFrage.IstBestand = true;
                        }
                        if (typeOfTestCaseString.Contains("Vollst"))
                        {
                            neueFrage.IstVollstaendigkeit = true;
                        }
                        if (typeOfTestCaseString.Contains("Bew"))
                        {
                            neueFrage.IstBewertung = true;
                        }

                        //spalte1
                        // entfällt bei Aktionstyp Prüfungsauftrag bei den ersten beiden Elementen
                        if (HatNurAusweisUndVollstaendigkeit && (!typeOfTestCaseString.Contains("Frei")))
                        {
                            neueFrage.PruefungsHandlungen = RtbInBorderInSpalte(aktGroupBox, 2);
                        }
                        else
                        {
                            neueFrage.PruefungsHandlungen = RtbInBorderInSpalte(aktGroupBox, 4);
                        }
                        //spalte 2
                        if (HatNurAusweisUndVollstaendigkeit && (!typeOfTestCaseString.Contains("Frei")))
                        {
                            neueFrage.setzeErgebnis(SChbInBorderInSpalte(aktGroupBox, 3));
                        }
                        else
                        {
                            neueFrage.setzeErgebnis(SChbInBorderInSpalte(aktGroupBox, 5));
                        }
                        //spalte 3
                        if (HatNurAusweisUndVollstaendigkeit && (!typeOfTestCaseString.Contains("Frei")))
                        {
                            neueFrage.Stellungnahme = SRtbInBorderInSpalte(aktGroupBox, 4);
                        }
                        else
                        {
                            neueFrage.Stellungnahme = SRtbInBorderInSpalte(aktGroupBox, 6);
                        }
                        // As in the minimum checks, rows with empty action HTML are not added.
                        if (neueFrage.PruefungsHandlungen != "")
                        {
                            Add(neueFrage);
                        }
                    }
                }
            }
        }

        #region Hilfsmethoden
        /// <summary>
        /// Returns the first TextBlock with exactly that Name under document, or an empty string
        /// when none exists or its text is null, so header captions never come back null.
        /// </summary>
        private string getTextBlockTextByName(DependencyObject document, string TextBoxName)
        {
            string theText = "";
            var textBox = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(h => ((h.Name == TextBoxName)));
            if (textBox != null && textBox.Text != null)
            {
                theText = textBox.Text;
            }
            return theText;
        }

        /// <summary>
        /// Takes the first Border whose Grid.Column equals Spalte and converts the first
        /// RichTextBox inside it. Without such a Border, the result is an empty string and the
        /// converter is not called.
        /// </summary>
        private string RtbInBorderInSpalte(MinoTia.SynGroupBox frageZeile, int Spalte)
        {
            string theHTML = "";
            var aktBorder = UIHelper.FindLogicalChildren<Border>(frageZeile).FirstOrDefault(rt => ((int)rt.GetValue(Grid.ColumnProperty)) == Spalte);
            if (aktBorder != null)
            {
                var RichTextBoxPruefungshandlungen = UIHelper.FindLogicalChildren<RichTextBox>(aktBorder).FirstOrDefault();
                theHTML = RichText2HTMLConverter.RichText2HTML(RichTextBoxPruefungshandlungen);
            }
            return theHTML;
        }

        /// <summary>
        /// Returns the persisted value of the first checked SynRadioCheckBox in the column's
        /// Border, not its caption. The result is empty when the Border is missing or nothing is
        /// checked.
        /// </summary>
        private string SChbInBorderInSpalte(MinoTia.SynGroupBox aktGroupBox, int Spalte)
        {
            string theHTML = "";
            var aktBorder1 = UIHelper.FindLogicalChildren<Border>(aktGroupBox).FirstOrDefault(rt => ((int)rt.GetValue(Grid.ColumnProperty)) == Spalte);
            if (aktBorder1 != null)
            {
                var aktCheckBoxArstPruefung1 = UIHelper.FindLogicalChildren<SynRadioCheckBox>(aktBorder1).FirstOrDefault(cb => cb.IsChecked == true);
                if (aktCheckBoxArstPruefung1 != null)
                {
                    theHTML = DocumentPersistenceManager.GetPersistenceValue(aktCheckBoxArstPruefung1);
                }
            }
            return theHTML;
        }

        /// <summary>
        /// Does the same lookup as RtbInBorderInSpalte but matches only SynRichTextBox controls; it
        /// feeds the statement column.
        /// </summary>
        private string SRtbInBorderInSpalte(MinoTia.SynGroupBox aktGroupBox, int Spalte)
        {
            string theHTML = "";
            var aktBorder = UIHelper.FindLogicalChildren<Border>(aktGroupBox).FirstOrDefault(rt => ((int)rt.GetValue(Grid.ColumnProperty)) == Spalte);
            if (aktBorder != null)
            {
                var RichTextBoxStellungnahme = UIHelper.FindLogicalChildren<SynRichTextBox>(aktBorder).FirstOrDefault();
                theHTML = RichText2HTMLConverter.RichText2HTML(RichTextBoxStellungnahme);
            }
            return theHTML;

        }
        #endregion
    }
}
