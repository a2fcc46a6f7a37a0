/*
 * Builds the rows of an order-planning report from a WPF document in three passes, each adding
 * rows to the container in turn. Column headings and "Industriestunden" sub-headings are first
 * read from the PostenHeader panel into the ueberschriften array and the SubHeader properties.
 * Visible group boxes in grbPosten are then walked in the order they are found: grouping-level
 * boxes update the current group labels, and every other box becomes an item row tagged with them.
 * Visible group boxes in Kalkulationen after the first become "Kosten" rows, and
 * VorabeinschaetzungBox adds one final row of rich-text assessments and a Ja/Nein answer.
 */
namespace GarlaLio.Reports
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using MinoTia;
    using GarlaLio.Converters;

    public class Container_G3_Auftragsplanung : Container_Reports<Zeile_G3_Auftragsplanung>
    {
        /// <summary>
        /// Header getters read fixed slots of ueberschriften; FillWithDocumentItems writes slot i+1
        /// from the i-th heading TextBlock.
        /// </summary>
        public string HeaderColumnPostenText
        {
            get
            {
                return ueberschriften[0];
            }
        }

        public string HeaderColumnPostenVorhandenNotwendig
        {
            get
            {
                return ueberschriften[1];
            }
        }

        public string HeaderColumn3
        {
            get
            {
                return ueberschriften[2];
            }
        }

        public string HeaderColumn4
        {
            get
            {
                return ueberschriften[3];
            }
        }

        public string HeaderColumn5
        {
            get
            {
                return ueberschriften[4];
            }
        }

        public string HeaderColumn6
        {
            get
            {
                return ueberschriften[5];
            }
        }

        public string HeaderColumn7
        {
            get
            {
                return ueberschriften[6];
            }
        }

        public string HeaderColumn8
        {
            get
            {
                return ueberschriften[7];
            }
        }
        /// <summary>
        /// When PostenHeader exists, each fill resets these properties to empty and then sets them
        /// to "Industriestunden" in order, one for each such TextBlock found.
        /// </summary>
        public string SubHeaderColumn3
        {
            get; set;
        }

        public string SubHeaderColumn4
        {
            get; set;
        }

        public string SubHeaderColumn5
        {
            get; set;
        }

        public string SubHeaderColumn6
        {
            get; set;
        }

        public string SubHeaderColumn7
        {
            get; set;
        }

        public string SubHeaderColumn8
        {
            get; set;
        }

        /// <summary>
        /// Eight slots, one per report column. Its Length bounds the per-column loops, which
        /// therefore cover grid columns 2 to 7.
        /// </summary>
        private string[] ueberschriften = new string[] { "", "", "", "", "", "", "", "" };

        public string GeschaetzteGesamtKostenText
        {
            get;
            set;
        }

        public string GeschaetzteGesamtkostenWert
        {
            get;
            set;
        }

        public string PruefungshonorarText
        {
            get;
            set;
        }

        public string PruefungshonorarWert
        {
            get;
            set;
        }

        /// <summary>
        /// Text that marks a TextBlock in PostenHeader as a sub-heading rather than a column
        /// heading.
        /// </summary>
        private const string subHeader = "Industriestunden";

        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);

            var ueberschriftenPanel = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Name == "PostenHeader");

            if (ueberschriftenPanel != null)
            {
                // The header panel's TextBlocks are split by their text: those not equal to
                // subHeader become column headings, and for those equal to it only the count is
                // kept.
                var ueberschriftenTextblocks = ueberschriftenPanel.FindLogicalChildren<TextBlock>().Where(tb => tb.Text != subHeader).ToList();
                var ueberschriftenFuerSubheader = ueberschriftenPanel.FindLogicalChildren<TextBlock>().Where(tb => tb.Text == subHeader).ToList().Count;
                SubHeaderColumn3 = "";
                SubHeaderColumn4 = "";
                SubHeaderColumn5 = "";
                SubHeaderColumn6 = "";
                SubHeaderColumn7 = "";
                SubHeaderColumn8 = "";

                // Runs i from 0 to 6 and writes heading i into slot i+1. Headings beyond the
                // seventh are ignored, and slots with no heading or with null text become empty.
                // With three headings, slots 1 to 3 get them and slots 4 to 7 are cleared.
                for (int i = 0; i < ueberschriften.Count() - 1; i++)
                {
                    if (i >= ueberschriftenTextblocks.Count)
                    {
                        ueberschriften[i + 1] = "";
                        continue;
                    }
                    if (ueberschriftenTextblocks[i].Text != null)
                    {
                        ueberschriften[i + 1] = ueberschriftenTextblocks[i].Text;
                    }
                    else
                    {
                        ueberschriften[i + 1] = "";
                    }
                }

                // Sub-headings are assigned by count, not by position: two "Industriestunden"
                // TextBlocks set SubHeaderColumn3 and SubHeaderColumn4 and leave 5 to 8 empty. A
                // count above six changes nothing more.
                for (int i = 0; i < ueberschriftenFuerSubheader; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SubHeaderColumn3 = subHeader;
                            continue;
                        case 1:
                            SubHeaderColumn4 = subHeader;
                            continue;
                        case 2:
                            SubHeaderColumn5 = subHeader;
                            continue;
                        case 3:
                            SubHeaderColumn6 = subHeader;
                            continue;
                        case 4:
                            SubHeaderColumn7 = subHeader;
                            continue;
                        case 5:
                            SubHeaderColumn8 = subHeader;
                            continue;
                        default:
                            continue;
                    }
                }
            }

            // Running group labels for item rows: gruppe0 is fixed, while gruppe1 and gruppe2 hold
            // the latest Gruppe2-level and Gruppe3-level labels.
            var gruppe0 = "Posten";
            var gruppe1 = "";
            var gruppe2 = "";

            var gruppe3 = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Name == "grbPosten");

            if (gruppe3 != null)
            {
                var grbs = gruppe3.FindLogicalChildren<SynGroupBox>().Where(s => s.Visibility == Visibility.Visible);

                foreach (var grb in grbs)
                {
                    // A Gruppe1-level box produces nothing, a Gruppe2-level Label sets gruppe1 and
                    // clears gruppe2, a Gruppe3-level Label sets gruppe2, and a box at any other
                    // level becomes an item row.
                    string gXKz = grb.GetGroupingLevel();

                    switch (gXKz)
                    {
                        case "Gruppe1":
                            break;
                        case "Gruppe2":
                            if (grb.Content is Label)
                            {
                                gruppe1 = (string)((Label)grb.Content).Content;
                                gruppe2 = "";
                            }
                            break;
                        case "Gruppe3":
                            if (grb.Content is Label)
                            {
                                gruppe2 = (string)((Label)grb.Content).Content;
                            }
                            break;
                        default:
                            var postenZeile = new Zeile_G3_Auftragsplanung();
                            // The row's levels run innermost first: after a Gruppe2 label "A" and
                            // a Gruppe3 label "B", a row gets Gruppe1 "B", Gruppe2 "A" and Gruppe3
                            // "Posten".
                            postenZeile.Gruppe1 = gruppe2;
                            postenZeile.Gruppe2 = gruppe1;
                            postenZeile.Gruppe3 = gruppe0;

                            // Column 0 gives the item text. A TextBlock with text overrides a
                            // TextBox because it is read second.
                            var postentextSpalte = grb.FindLogicalChildren<Border>().FirstOrDefault(t => ((int)t.GetValue(Grid.ColumnProperty)) == 0);
                            if (postentextSpalte != null)
                            {
                                var tbPosten = postentextSpalte.FindLogicalChildren<TextBox>().FirstOrDefault();
                                if (tbPosten != null && tbPosten.Text != null)
                                {
                                    postenZeile.Postentext = tbPosten.Text;
                                }
                                var lbPosten = postentextSpalte.FindLogicalChildren<TextBlock>().FirstOrDefault();
                                if (lbPosten != null && lbPosten.Text != null)
                                {
                                    postenZeile.Postentext = lbPosten.Text;
                                }
                            }

                            // Column 1 gives PostenVorhandenNotwendig, where the text of the first
                            // checked SynRadioCheckBox overrides the TextBlock text.
                            var postenVorhandenNotwendigSpalte = grb.FindLogicalChildren<Border>().FirstOrDefault(t => ((int)t.GetValue(Grid.ColumnProperty)) == 1);
                            if (postenVorhandenNotwendigSpalte != null)
                            {
                                var lbPostenVorhandenNotwendig = postenVorhandenNotwendigSpalte.FindLogicalChildren<TextBlock>().FirstOrDefault();
                                if (lbPostenVorhandenNotwendig != null && lbPostenVorhandenNotwendig.Text != null)
                                {
                                    postenZeile.PostenVorhandenNotwendig = lbPostenVorhandenNotwendig.Text;
                                }

                                var rdPostenVorhandenNotwendig = postenVorhandenNotwendigSpalte.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => c.IsChecked);
                                if (rdPostenVorhandenNotwendig != null)
                                {
                                    postenZeile.PostenVorhandenNotwendig = rdPostenVorhandenNotwendig.Text;
                                }
                            }

                            // Grid columns 2 to 7 map to numbers 1 to 6 for
                            // SetzePruferWertNachNummer via prueferSpalte - 1, so column 2 gives
                            // number 1. Columns lacking a Border or TextBox are skipped.
                            for (var prueferSpalte = 2; prueferSpalte < ueberschriften.Length; prueferSpalte++)
                            {
                                var spaltenText = grb.FindLogicalChildren<Border>().FirstOrDefault(b => ((int)b.GetValue(Grid.ColumnProperty)) == prueferSpalte);
                                if (spaltenText != null)
                                {
                                    var tbSpaltenText = spaltenText.FindLogicalChildren<TextBox>().FirstOrDefault();
                                    if (tbSpaltenText != null)
                                    {
                                        postenZeile.SetzePruferWertNachNummer(prueferSpalte - 1, tbSpaltenText.Text);
                                    }
                                }
                            }

                            // Item rows with null or empty Postentext are not added.
                            if (!string.IsNullOrEmpty(postenZeile.Postentext))
                            {
                                Add(postenZeile);
                            }
                            break;
                    }
                }
            }

            // nummer counts the visible Kalkulationen group boxes so that the first one produces
            // no row; every later box becomes a "Kosten" row.
            var nummer = 0;

            var kalkulationen = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Name == "Kalkulationen");
            if (kalkulationen != null)
            {
                var grbs = kalkulationen.FindLogicalChildren<SynGroupBox>().Where(s => s.Visibility == Visibility.Visible);
                foreach (var grb in grbs)
                {
                    if (nummer != 0)
                    {
                        var postenZeile = new Zeile_G3_Auftragsplanung();
                        // Only Gruppe1 is set on cost rows. The column 0 TextBlock gives the text,
                        // and the row is added even when that text is empty.
                        postenZeile.Gruppe1 = "Kosten";

                        var postentextSpalte = grb.FindLogicalChildren<Border>().FirstOrDefault(b => ((int)b.GetValue(Grid.ColumnProperty)) == 0);
                        if (postentextSpalte != null)
                        {
                            var postenLabel = postentextSpalte.FindLogicalChildren<TextBlock>().FirstOrDefault();
                            if (postenLabel != null)
                            {
                                postenZeile.Postentext = postenLabel.Text;
                            }
                        }

                        // Same column mapping as item rows: grid columns 2 to 7 become numbers 1
                        // to 6.
                        for (var prueferSpalte = 2; prueferSpalte < ueberschriften.Length; prueferSpalte++)
                        {
                            var spaltenText = grb.FindLogicalChildren<Border>().FirstOrDefault(b => ((int)b.GetValue(Grid.ColumnProperty)) == prueferSpalte);
                            if (spaltenText != null)
                            {
                                var tbSpaltenText = spaltenText.FindLogicalChildren<TextBox>().FirstOrDefault();
                                if (tbSpaltenText != null)
                                {
                                    postenZeile.SetzePruferWertNachNummer(prueferSpalte - 1, tbSpaltenText.Text);
                                }
                            }
                        }

                        Add(postenZeile);
                    }
                    nummer++;
                }
            }

            // Box VorabeinschaetzungBox

            var VorabeinschaetzungBox = document.FindLogicalChildren<SynGroupBox>().FirstOrDefault(gb => gb.Name == "VorabeinschaetzungBox");
            // Produces one row with all three group labels empty. The first and last rich text
            // boxes in the box give its two texts as HTML, so a box with a single rich text box
            // fills both with the same text.
            if (VorabeinschaetzungBox != null)
            {
                var postenZeile = new Zeile_G3_Auftragsplanung();
                var rtbs = VorabeinschaetzungBox.FindLogicalChildren<RichTextBox>();
                postenZeile.Gruppe1 = string.Empty;
                postenZeile.Gruppe2 = string.Empty;
                postenZeile.Gruppe3 = string.Empty;
                if (rtbs != null)
                {
                    postenZeile.VorabeinschaetzungText1 = rtbs.First().RichText2HTML();
                    postenZeile.VorabeinschaetzungText2 = rtbs.Last().RichText2HTML();
                }

                // The Ja/Nein checkbox is searched for across the whole document, not just this
                // box. The paragraph is an indented bold "Ja" when it is checked and "Nein"
                // otherwise, and stays unset when no such checkbox exists.
                var weitereAngebote = document.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(cb => cb.Name == "VorabeinschaetzungBoxJa");
                if (weitereAngebote != null)
                {
                    if (weitereAngebote.IsChecked)
                    {
                        postenZeile.VorabeinschaetzungTextJa =
                           RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Ja"));

                    }
                    else
                    {
                        postenZeile.VorabeinschaetzungTextJa =
                           RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Nein"));
                    }
                }

                // This row is added whether or not the checkbox was found.
                Add(postenZeile);
            }
        }

        /// <summary>
        /// When Feld is null or empty, copies the TextBlock text into it (or the empty string if
        /// that text is null) and returns false. When Feld already has text, it stays unchanged and
        /// the result is true.
        /// </summary>
        private static bool SetIfEmpty([NotNull] ref string Feld, [NotNull] TextBlock tbSpalte)
        {
            bool swSpalteSet = false;
            if (string.IsNullOrEmpty(Feld))
            {
                if ((tbSpalte).Text != null)
                {
                    Feld = tbSpalte.Text;
                }
                else
                {
                    Feld = "";
                }
            }
            else
            {
                swSpalteSet = true;
            }
            return swSpalteSet;
        }

    }
}
