/*
 * Turns the visible question sections of a WPF document into report rows and reads four column
 * header texts. FillWithDocumentItems walks each visible StackPanel whose name ends in "_Content"
 * and derives a Pruefungsziel label from that name. For each visible group box in the panel whose
 * name contains "Frage", it builds one Zeile_G1_RTB__5CHB_U_L__RTB__RTB, fills its description,
 * checkbox values and two rich-text columns, and adds it to the container.
 * ExtractHeaderBeschreibung separately looks up named TextBlocks and stores their text in the
 * header properties, which start empty.
 */
namespace GarlaLio.Reports
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using MinoTia;
    using GarlaLio.Converters;

    public class Container_G1_RTB__5CHB_U_L__RTB__RTB : Container_Reports<Zeile_G1_RTB__5CHB_U_L__RTB__RTB>
    {
        /// <summary>
        /// Backing fields for the header properties; each holds the empty string until
        /// ExtractHeaderBeschreibung finds a matching TextBlock.
        /// </summary>
        private string _HeaderBeschreibung = "";
        private string _HeaderCheckboxes = "";
        private string _HeaderAufbaupruefung = "";
        private string _HeaderFunktionstest = "";

        public string FooterErgebnis4
        {
            get; set;
        }

        public string FooterErgebnis5
        {
            get; set;
        }

        /// <summary>
        /// Both footer values start as empty strings rather than null.
        /// </summary>
        public Container_G1_RTB__5CHB_U_L__RTB__RTB()
        {
            FooterErgebnis4 = "";
            FooterErgebnis5 = "";
        }

        /// <summary>
        /// Rows are added panel by panel, then group box by group box, in the order
        /// FindLogicalChildren returns them; a group box yields at most one row.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);

            var PruefungszielName = "";
            var sps = document.FindLogicalChildren<StackPanel>();
            foreach (var sps0 in sps.Where(pz => pz.Name.EndsWith("_Content") && pz.Visibility == Visibility.Visible))
            {
                // Strip the "_Content" suffix, then turn "ae" into "ä" and underscores into
                // hyphens, so "Gebaeude_Technik_Content" becomes "Gebäude-Technik". Every row
                // built from this panel shares the result.
                PruefungszielName = sps0.Name.Substring(0, sps0.Name.Length - "_Content".Length);
                PruefungszielName = PruefungszielName.Replace("ae", "ä");
                PruefungszielName = PruefungszielName.Replace("_", "-");
                var grbs = sps0.FindLogicalChildren<SynGroupBox>();
                foreach (var grb in grbs.Where(z => z.Name.Contains("Frage") && z.Visibility == Visibility.Visible))
                {
                    var Zeile = new Zeile_G1_RTB__5CHB_U_L__RTB__RTB
                    {
                        Pruefungsziel = PruefungszielName
                    };
                    var rtbs = grb.FindLogicalChildren<RichTextBox>();
                    // Each accepted rich text box overwrites Beschreibung, so the last accepted
                    // one in the group box wins. A plain RichTextBox is always accepted, while a
                    // SynRichTextBox must pass the filter below.
                    foreach (var rtb in rtbs)
                    {
                        if (rtb is SynRichTextBox)
                        {
                            string test = "";
                            // test is a marker that rejects a SynRichTextBox whose persistence id
                            // contains it. Inside FreiFragen_Content it is "*****"; otherwise it
                            // is the group box name without underscores plus "_", so "FreiFrage_3"
                            // gives "FreiFrage3_".
                            if (sps0.Name == "FreiFragen_Content")
                            {
                                test = "*****";
                            }
                            else
                            {
                                test = grb.Name.Replace("_", "") + "_";
                            }
                            // A SynRichTextBox is kept only when the group box name and its
                            // persistence id both contain "FreiFrage", its id does not contain
                            // test, and it has text; any other case skips it.
                            if (DocumentPersistenceManager.GetPersistenceId(rtb).Contains(test) || !grb.Name.Contains("FreiFrage") ||
                                !DocumentPersistenceManager.GetPersistenceId(rtb).Contains("FreiFrage") || ((rtb as SynRichTextBox).HasNoText)) continue;
                        }
                        Zeile.Beschreibung = rtb.RichText2HTML();
                    }
                    // A row whose Beschreibung equals the empty string after the loop is dropped
                    // before its checkboxes or columns are read.
                    if (Zeile.Beschreibung == "")
                    {
                        continue;
                    }
                    var chkbxs = grb.FindLogicalChildren<SynRadioCheckBox>();
                    // Every checkbox passes its persistence value as a description, and checked
                    // ones also pass it to setzeCheckBoxen.
                    foreach (var chkbx in chkbxs)
                    {
                        Zeile.setzeCheckBoxDescription(DocumentPersistenceManager.GetPersistenceValue(chkbx));
                        if (chkbx.IsChecked)
                            Zeile.setzeCheckBoxen(DocumentPersistenceManager.GetPersistenceValue(chkbx));
                    }
                    // The first Border in grid column 2 supplies Aufbaupruefung and the first in
                    // column 3 supplies Funktionstest, each taken from its first SynRichTextBox. A
                    // missing border or box leaves that field unset.
                    var brd = grb.FindLogicalChildren<Border>().FirstOrDefault(b => ((int)b.GetValue(Grid.ColumnProperty)) == 2);
                    if (brd != null)
                    {
                        var synRtBox0 = brd.FindLogicalChildren<SynRichTextBox>().FirstOrDefault();
                        if (synRtBox0 != null)
                            Zeile.Aufbaupruefung = synRtBox0.RichText2HTML();
                    }
                    brd = grb.FindLogicalChildren<Border>().FirstOrDefault(b => ((int)b.GetValue(Grid.ColumnProperty)) == 3);
                    if (brd != null)
                    {
                        var synRtBox1 = brd.FindLogicalChildren<SynRichTextBox>().FirstOrDefault();
                        if (synRtBox1 != null)
                            Zeile.Funktionstest = synRtBox1.RichText2HTML();
                    }
                    Add(Zeile);
                }
            }
        }

        /// <summary>
        /// Each header comes from the first TextBlock whose name starts with "HeaderBeschreibung_"
        /// and ends with a fixed suffix: _RTB1 for Beschreibung, _Checkboxes, _RTB2 for
        /// Aufbaupruefung and _RTB3 for Funktionstest. When no TextBlock matches, the property
        /// keeps its current value.
        /// </summary>
        internal override void ExtractHeaderBeschreibung(DependencyObject document)
        {
            base.ExtractHeaderBeschreibung(document);

            var HB = document.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name.StartsWith("HeaderBeschreibung_") &&
                                                                                                 t.Name.EndsWith("_RTB1"));
            if (HB != null)
                HeaderBeschreibung = HB.Text;

            var HC = document.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name.StartsWith("HeaderBeschreibung_") &&
                                                                                                 t.Name.EndsWith("_Checkboxes"));
            if (HC != null)
                HeaderCheckboxes = HC.Text;
            

            var HA = document.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name.StartsWith("HeaderBeschreibung_") &&
                                                                                                 t.Name.EndsWith("_RTB2"));
            if (HA != null)
                HeaderAufbaupruefung = HA.Text;

            var HF = document.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Name.StartsWith("HeaderBeschreibung_") &&
                                                                                                 t.Name.EndsWith("_RTB3"));
            if (HF != null)
                HeaderFunktionstest = HF.Text;


        }
        public string HeaderBeschreibung
        {
            get
            {
                return _HeaderBeschreibung;
            }
            set
            {
                _HeaderBeschreibung = value;
            }
        }

        public string HeaderCheckboxes
        {
            get
            {
                return _HeaderCheckboxes;
            }
            set
            {
                _HeaderCheckboxes = value;
            }
        }

        public string HeaderAufbaupruefung
        {
            get
            {
                return _HeaderAufbaupruefung;
            }
            set
            {
                _HeaderAufbaupruefung = value;
            }
        }

        public string HeaderFunktionstest
        {
            get
            {
                return _HeaderFunktionstest;
            }
            set
            {
                _HeaderFunktionstest = value;
            }
        }
    }

}
