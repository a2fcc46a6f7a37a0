/*
 * Turns the group boxes under the StackPanel named "grbPosten" into Zeile_StandDerArbeiten rows
 * and adds them to this container after the base fill. Group boxes whose grouping level is
 * "Gruppe1" or "Gruppe2" add no row. They only set the current heading texts, so a heading box
 * must come before its rows in the order FindLogicalChildren yields them. Every other group box
 * becomes one row that carries the current headings, the text in its column-0 border and a flag
 * for a checked box in its column-1 border.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Reports
{
    public class Container_StandDerArbeiten : Container_Reports<Zeile_StandDerArbeiten>
    {
        /// <summary>
        /// Calls the base fill first and then appends rows. If no StackPanel named "grbPosten" is
        /// found, only the base fill happens.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {

            base.FillWithDocumentItems(document);


            StackPanel Checklist = document.FindLogicalChildren<StackPanel>().FirstOrDefault(s => s.Name=="grbPosten");

            if (Checklist != null)
            {
                // These headings carry over from one group box to the next and stay empty until
                // the first heading box. For example, boxes Gruppe1 "A", Gruppe2 "B", item,
                // Gruppe1 "C", item give the rows (A, B) and (C, ""), because a new Gruppe1 clears
                // Gruppe2.
                string Gruppe1 = "";
                string Gruppe2 = "";
                var Groups = Checklist.FindLogicalChildren<SynGroupBox>();
                foreach (var group in Groups)
                {
                    // Any other level, null included, falls through to the row branch.
                    string tp = WpProperties.GetGroupingLevel(group);
                    if (tp == "Gruppe1")
                    {
                        // A heading box whose content is not a Label leaves the current headings
                        // unchanged.
                        if (group.Content is Label)
                        {
                            Gruppe1 = (string)((Label)group.Content).Content;
                            Gruppe2 = "";
                        }
                    }
                    else if (tp == "Gruppe2")
                    {
                        if (group.Content is Label)
                        {
                            Gruppe2 = (string)((Label)group.Content).Content;
                        }
                    }
                    else
                    {
                        Zeile_StandDerArbeiten zeile = new Zeile_StandDerArbeiten();
                        zeile.Gruppe1 = Gruppe1;
                        zeile.Gruppe2 = Gruppe2;
                        // Grid.ColumnProperty defaults to 0, so a Border with no column set counts
                        // as column 0 here.
                        var bdr1 = group.FindLogicalChildren<Border>()
                            .FirstOrDefault(t => (int)t.GetValue(Grid.ColumnProperty) == 0);
                        if (bdr1 != null)
                        {
                            var tb2 = bdr1.FindLogicalChildren<TextBlock>().FirstOrDefault();
                            if (tb2 != null && tb2.Text != null)
                            {
                                zeile.Positionsname = tb2.Text;
                            }

                        }
                        var bdr2 = group.FindLogicalChildren<Border>()
                            .FirstOrDefault(t => (int)t.GetValue(Grid.ColumnProperty) == 1);
                        if (bdr2 != null)
                        {
                            // It does not matter which box is checked; any checked
                            // SynRadioCheckBox sets the flag. Otherwise IstBearbeitetErledigt
                            // keeps its default.
                            var cb = bdr2.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => (c.IsChecked == true));
                            if (cb != null)
                            {
                                zeile.IstBearbeitetErledigt = true;
                            }
                        }

                        // A row is added even when neither border is found, holding only the
                        // headings.
                        this.Add(zeile);
                    }
                }

            }
        }
    }
}
