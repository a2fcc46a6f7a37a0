/*
 * Builds one report row for each visible question group of a form, read from a fixed grid layout.
 * FillWithDocumentItems selects SynGroupBoxes whose name contains "Frage" and stores the group
 * name on the row. It converts the column 0 rich text to HTML as Beschreibung and reads a first
 * checkbox set from the column 1 Border. It reads a second set from one checkbox in each Border in
 * columns 2 to 5, and the statement from a SynRichTextBox in column 6. HideSecondAndFourthCheckBox
 * is a plain stored flag that the filling does not touch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Converters;
using MinoTia;

namespace GarlaLio.Reports
{
    public class Container_G0_RTB__4CHB_U_L__4CHB_N_K__RTB : Container_Reports<Zeile_G0_RTB__4CHB_U_L__4CHB_N_K__RTB>
    {
        /// <summary>
        /// Defaults to false and is only stored and exposed; FillWithDocumentItems does not read
        /// it.
        /// </summary>
        private bool _HideSecondAndFourthCheckBox;

        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);
            // Contains is case-sensitive, so a group named "frage1" is skipped.
            IEnumerable<SynGroupBox> gruppen = from z in document.FindLogicalChildren<SynGroupBox>()
                                               where z.Name.Contains("Frage")
                                               select z;

            foreach (SynGroupBox group in gruppen)
            {
                // Collapsed and Hidden groups both fail this test and produce no row.
                if (group.Visibility == System.Windows.Visibility.Visible)
                {
                    var zeile = new Zeile_G0_RTB__4CHB_U_L__4CHB_N_K__RTB();

                    // Den GroupNamen übergeben (für die Referenz auf die originale Frage)
                    zeile.FrageName = group.Name;

                    // Beschreibung in Richtext transformieren
                    RichTextBox rtb1 = group.FindLogicalChildren<RichTextBox>().FirstOrDefault(rtb => (int)rtb.GetValue(Grid.ColumnProperty) == 0);
                    // Because Grid.Column defaults to 0, a RichTextBox with no column setting can
                    // also be the one taken here.
                    zeile.Beschreibung = RichText2HTMLConverter.RichText2HTML(rtb1);

                    // Checkboxen und Labels extrahieren
                    Border Border1 = group.FindLogicalChildren<Border>().FirstOrDefault(b => (int)b.GetValue(Grid.ColumnProperty) == 1);

                    if (Border1 != null)
                    {
                        IEnumerable<SynRadioCheckBox> CB2 = Border1.FindLogicalChildren<SynRadioCheckBox>();
                        // All labels in column 1 are passed on first, so the row knows every
                        // option before the selection is set.
                        foreach (SynRadioCheckBox s in CB2)
                        {
                            zeile.setzeCheckBoxDescription(s.Text);
                        }

                        // Only the first checked box is passed on; any other checked boxes in the
                        // same Border are ignored.
                        SynRadioCheckBox RB1 = Border1.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(rb => rb.IsChecked == true);
                        if (RB1 != null)
                        {
                            zeile.setzeCheckBoxen(RB1.Text);
                        }
                    }

                    // Every Border from column 2 onward is checked, column 6 included, but only
                    // its first checkbox counts.
                    IEnumerable<Border> Border2 = group.FindLogicalChildren<Border>().Where(sc => (int)sc.GetValue(Grid.ColumnProperty) >= 2);

                    foreach (Border b in Border2)
                    {
                        SynRadioCheckBox CB1 = b.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault();

                        if (CB1 != null)
                        {
                            if (CB1.IsChecked)
                            {
                                int column = (int)b.GetValue((Grid.ColumnProperty));
                                // Columns 2 to 5 map to flags 2_1 to 2_4; for example, a checked
                                // box in the column-4 Border sets CheckboxChecked_2_3, and any
                                // other column, such as 6, changes nothing. Flags are only ever
                                // set to true here, never cleared.
                                switch (column)
                                {
                                    case 2:
                                        zeile.CheckboxChecked_2_1 = true;
                                        break;
                                    case 3:
                                        zeile.CheckboxChecked_2_2 = true;
                                        break;
                                    case 4:
                                        zeile.CheckboxChecked_2_3 = true;
                                        break;
                                    case 5:
                                        zeile.CheckboxChecked_2_4 = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // Freitext der Stellungnahme übernehmen
                    IEnumerable<Border> Border3 = group.FindLogicalChildren<Border>().Where(b => (int)b.GetValue(Grid.ColumnProperty) == 6);
                    // Stellungnahme is assigned, not appended, so when there are several column-6
                    // Borders the last one found decides the value.
                    foreach (Border b in Border3)
                    {
                        SynRichTextBox srtb = b.FindLogicalChildren<SynRichTextBox>().FirstOrDefault();
                        zeile.Stellungnahme = RichText2HTMLConverter.RichText2HTML(srtb);
                    }

                    // Die Zeile hinzufügen
                    this.Add(zeile);
                }
            }
        }

        public bool HideSecondAndFourthCheckBox
        {
            get
            {
                return _HideSecondAndFourthCheckBox;
            }
            set
            {
                _HideSecondAndFourthCheckBox = value;
            }
        }
    }
}
