/*
 * Renumbers the question headers and the title of a report page before printing, and again
 * whenever a numbering checkbox changes. CheckBoxValueChanged enables or disables the rich text
 * boxes inside the numbered header group and updates the moveable region visibility, then calls
 * SetHeaderAndTitleNumbers. SetHeaderNumbers sorts the numbered group boxes into printed and
 * non-printed ones, gives the printed headers consecutive level-one values starting at zero, and
 * exports each group box number with the matching print type. SetTitleNumber then rebuilds the
 * page title and the printed title number through GetNumbering, which forwards to
 * FormatPageRangeHeader with no level-one value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using MinoTia;
using MinoTia.Moveable;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Interface;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Handles a change on a SynRadioCheckBox and ignores senders of any other type. Only the
        /// first group box that holds a tbNumHead block is affected, and nothing happens if there
        /// is none.
        /// </summary>
        protected virtual void CheckBoxValueChanged(object sender, RoutedEventArgs e)
        {
            SynRadioCheckBox cbNumbered = sender as SynRadioCheckBox;
            if (cbNumbered == null)
                return;

            // Alle Sub-Controls ein-/ausblenden
            SynGroupBox sgb = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(child => IsNumberedHeader(child));
            if (sgb == null)
                return;

            List<SynRichTextBoxResetable> richBoxes = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(sgb).ToList();
            List<SynRadioCheckBox> radios = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sgb).ToList();
            // A focused radio inside the group decides which branch runs. With no focused radio,
            // every rich text box simply follows the sender's checked state.
            SynRadioCheckBox focusedRadio = radios.FirstOrDefault(r => r.IsFocused);

            // SetVisibilty
            SetMoveableRegionsVisibility(cbNumbered, sgb);
            if (focusedRadio == null)
            {
                foreach(SynRichTextBoxResetable srtb in richBoxes)
                {
                    srtb.IsEnabled = (bool)cbNumbered.IsChecked;
                }
            }
            else if (cbNumbered.Name.Equals("cb_0"))
            {
                foreach (SynRichTextBoxResetable srtb in richBoxes)
                {
                    srtb.IsEnabled = (bool)cbNumbered.IsChecked;
                }
            }
            else if (cbNumbered.Name.Equals("cb_1") || cbNumbered.Name.Equals("cb_2"))
            {
                foreach (SynRichTextBoxResetable srtb in richBoxes)
                {
                    srtb.IsEnabled = (bool)cbNumbered.IsChecked;
                    if (srtb.Visibility == Visibility.Visible)
                    {
                        srtb.Focus();
                    }
                }
            }

            // Erst am Schluss SetHeaderAndTitleNumbers
            SetHeaderAndTitleNumbers();
        }

        // vor dem tatsächlichen Ausdrucken die Titelnr. und Kopfnr. setzen bzw. jene Kopfnr. entfernen, die nicht gedruckt werden      
        public void SetHeaderAndTitleNumbers() { SetHeaderNumbers(); SetTitleNumber(); }

        // Kopfnr. vor dem tatsächlichen Ausdrucken setzen bzw. jene Kopfnr. entfernen, die nicht gedruckt werden
        public virtual void SetHeaderNumbers()
        {
            // Counts the printed headers. It ends at the number of printed header blocks, and that
            // final value is then used for every non-printed header.
            int? startWertLevel1 = 0;
            List<SynGroupBox> allSynGroupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(this).ToList();
            // Only frames that pass ShouldShowFrame count as existing targets of a DependsOn link.
            List<Frame> allFrames = UIHelper.FindLogicalChildren<Frame>(this).Where(frame => ShouldShowFrame(frame)).ToList();
            IEnumerable<SynGroupBox> sgbToHandle = allSynGroupBoxes.Where(sgb => IsNumberedHeader(sgb));

            List<SynGroupBox> printedGroupBoxes = new List<SynGroupBox>(); // beinhaltet die (sichtbare) SGB-Header für die Drucke
            List<TextBlock> printedHeaders = new List<TextBlock>();
            List<SynGroupBox> nonPrintedGroupBoxes = new List<SynGroupBox>(); // beinhaltet die (unsichtbaren) SGB-Header für die Verknüpfungen
            List<TextBlock> nonPrintedHeaders = new List<TextBlock>();

            // A group box counts as printed when any name in its DependsOn list matches a group
            // box or a shown frame.
            foreach (SynGroupBox sgb in sgbToHandle)
            {
                List<string> regions = sgb.DependsOn;
                bool printed = false;
                if (regions != null)
                {
                    foreach (string region in regions)
                    {
                        bool anyExists = allSynGroupBoxes.Any(groupBox => groupBox.Name.Equals(region));
                        anyExists |= allFrames.Any(frame => frame.Name.Equals(region));

                        if (anyExists)
                        {
                            printed = true;
                            break;
                        }
                    }
                }

                // This is the fallback for a moveable group box that heads a region. It counts as
                // printed if any yes/no question is printed in the MoveableRegion whose Tag equals
                // IsRegionHeaderOf.
                if (!printed)
                {
                    SynMoveableGroupBox sgbMGB = sgb as SynMoveableGroupBox;
                    if (sgbMGB != null && !string.IsNullOrEmpty(sgbMGB.IsRegionHeaderOf))
                    {
                        MoveableRegion movRegVA = UIHelper.FindLogicalChildren<MoveableRegion>(this).FirstOrDefault(m => m.Tag.ToString().Equals(sgbMGB.IsRegionHeaderOf));
                        if (movRegVA != null)
                        {
                            IEnumerable<MusterberichtJaNeinQT> qtVA = UIHelper.FindLogicalChildren<MusterberichtJaNeinQT>(movRegVA);
                            if (qtVA.Any(qt => IsQuestionPrinted(qt)))
                            {
                                printed = true;
                            }
                        }
                    }
                }

                IEnumerable<TextBlock> headerBlocks = UIHelper.FindLogicalChildren<TextBlock>(sgb).Where(tb => tb.Name.ContainsIgnoreCase("tbNumHead"));
                if (!headerBlocks.Any())
                {
                    nonPrintedGroupBoxes.Add(sgb);
                    continue;
                }

                // A group box with several tbNumHead blocks is added once per block, so its number
                // is exported that many times.
                foreach (TextBlock tb in headerBlocks)
                {
                    if (printed)
                    {
                        printedHeaders.Add(tb);
                        printedGroupBoxes.Add(sgb);
                    }
                    else
                    {
                        nonPrintedHeaders.Add(tb);
                        nonPrintedGroupBoxes.Add(sgb);
                    }
                }
            }

            // For example, with two printed headers and one non-printed header, the printed ones
            // get 0 and 1 with the multi-header flag true. The non-printed one gets 2, no print
            // type and the flag false.
            foreach (TextBlock tb in printedHeaders)
            {
                tb.Text = FormatPageRangeHeader(tb.Text, PagePrintType, startWertLevel1, printedHeaders.Count > 1);
                startWertLevel1 += 1;
            }

            foreach (SynGroupBox sgb in printedGroupBoxes)
            {
                sgb.ExportNumber(GarlaLio.Converters.PrintType.FullPrinted);
            }

            foreach (TextBlock tb in nonPrintedHeaders)
            {
                tb.Text = FormatPageRangeHeader(tb.Text, null, startWertLevel1, nonPrintedHeaders.Count > 1);
            }

            foreach (SynGroupBox sgb in nonPrintedGroupBoxes)
            {
                sgb.ExportNumber(GarlaLio.Converters.PrintType.NotPrinted);
            }
        }

        /// <summary>
        /// ausgefüllte Für den plakativen Gebrauch werden an dieser Stelle die Fragen durchnumeriert
        /// (i. d. R. im Kopf der Seite)
        /// </summary>
        public void SetTitleNumber()
        {
            // Clears the cached title export of the parent main page so that it does not keep the
            // old numbering.
            MusterberichtMainPage musterberichtMainPage = ParentPage as MusterberichtMainPage;
            if (musterberichtMainPage != null)
            {
                musterberichtMainPage.TitleHtmExport = null;
            }

            TextBlock qtTitle = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(tb => tb.Name.Equals("qtTitle"));
            if (qtTitle != null)
            {
                // qtTitle is renumbered from its current text, while PrintedTitleNumber is rebuilt
                // from its Tag on every call.
                string test = GetNumbering(qtTitle.Text, PagePrintType);
                qtTitle.Text = test;
                // OPChanged receives the renumbered title text.
                OPChanged(test);
            }

            if (PrintedTitleNumber != null)
            {
                PrintedTitleNumber.Text = GetNumbering(Convert.ToString(PrintedTitleNumber.Tag), PagePrintType);
            }
        }

        /// <summary>
        /// Alle AlignmentControls im Header werden überprüft, ob ihr BelongsToGroupBox eingeblendet wird oder nicht
        /// wird es nicht ausgedruckt, wird i. d. R. die Kopfnr. entfernt bzw. für das ausgefüllte Form die Titelnr. auch verkürzt! 
        /// </summary>
        public virtual bool IsQuestionPrinted(SynGroupBox sgb)
        {
            // Only the first checkbox whose name contains RadioEinAus is consulted.
            SynRadioCheckBox cbNumbered = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sgb).FirstOrDefault(cb => cb.Name.Contains("RadioEinAus"));
            if (cbNumbered != null)
            {
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(cbNumbered))
                {
                    // Its checked state decides the result only in the group Subc_OP or when the
                    // checkbox is named RadioEinAus0, and an unset IsChecked then counts as not
                    // printed. In the designer, or without such a checkbox, the question counts as
                    // printed.
                    if (cbNumbered.GroupName.EqualsOic("Subc_OP") || cbNumbered.Name.EqualsOic("RadioEinAus0"))
                    {
                        return cbNumbered.IsChecked == true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// wird z. B. zum Davorsetzen des Identtexts verwendet, falls eine Kopfnr ausgeblendet wird
        /// </summary>
        public static bool IsNumberedHeader(SynGroupBox sgb) { return sgb != null && UIHelper.FindLogicalChildren<TextBlock>(sgb).Any(tb => tb.Name.ContainsIgnoreCase("tbNumHead")); }

        // Für den normalen Druck muss die Hauptnr. leer sein!
        protected static string GetNumbering(string oldText, int? startWertLevel1)
        {
            // SetTitleNumber passes PagePrintType here, so it lands in the same argument position
            // as in SetHeaderNumbers. The level-one value is null and the multi-header flag is
            // false.
            return FormatPageRangeHeader(oldText, startWertLevel1, null, false);
        }
    }
}
