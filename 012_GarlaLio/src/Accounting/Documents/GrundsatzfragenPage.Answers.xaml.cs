/*
 * Keeps the answer checkboxes on this page in step with the rest of the page. A single change
 * handler does several things in turn: it resets or triggers document generation for a few named
 * boxes, syncs a combo box, a margin editor and four style editors with paired boxes, may
 * recompute which question groups are shown, and always ends by rearranging the page text. The
 * visibility pass walks groups in order and hides everything after the first unanswered one. A
 * mouse handler can block a click with a yes/no prompt. Seventeen predicates report whether a
 * numbered text input holds non-blank text.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaktionslogik für GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        /// <summary>
        /// Handles value changes raised by SynRadioCheckBox controls. The blocks below are
        /// independent checks, not alternatives, so a single change can run several of them in
        /// sequence. The first two blocks react only when the box has just become checked; a null
        /// or false IsChecked skips them.
        /// </summary>
        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            var chkBox = sender as SynRadioCheckBox;

            if (chkBox != null && chkBox.IsChecked == true)
            {
                // Outside the designer, only the box named JaPfändbarkeitVorhanden triggers the
                // reset. In design mode, the two named Nein boxes trigger it instead.
                if ((chkBox.Name == "JaPfändbarkeitVorhanden" && !DesignerProperties.GetIsInDesignMode(this)) || (DesignerProperties.GetIsInDesignMode(this) && (chkBox.Name == "NeinGepflegtenBetriebseinrichtung" || chkBox.Name == "NeinGesondertePrüfung")))
                {
                    // The sending box is reset first, and only then is the page prepared for
                    // document generation again.
                    ResetCheckBox(chkBox);
                    ResetPageForGenerateDocuments();
                }
            }

            if (chkBox != null && chkBox.IsChecked == true)
            {
                if (chkBox.Name == "DMRJahresabschluss")
                {
                    // Checking DMRJahresabschluss runs the document action for that box before
                    // resetting the page for generation.
                    ExecuteDocumentAction(chkBox);
                    ResetPageForGenerateDocuments();
                }
            }

            // CheckBox195 and CheckBox196 act as a pair. When either one changes and CheckBox195
            // is not checked (false or null), the combo box falls back to the shared null value.
            if (chkBox == CheckBox195 || chkBox == CheckBox196)
            {
                if (CheckBox195 != null)
                {
                    if (CheckBox195.IsChecked != true)
                    {
                        ComboBox1.SelectedItem = Holders.NullValue.Value;
                    }
                }
            }

            if (chkBox == CheckBox209 || chkBox == CheckBox210)
            {
                // Same pattern for the margin: unless CheckBox209 is checked, the print margin is
                // restored to the shared default.
                if (CheckBox209 != null && CheckBox209.IsChecked != true)
                {
                    MarginEditor.PrintMargin = Holders.DefaultPrintMargin.PrintMargin;
                }
            }

            // Each style editor is enabled only while the second box of its pair is checked, and a
            // null IsChecked counts as disabled. For example, a change on CheckBox197 sets
            // HeadingStyleEditor from CheckBox198's current state.
            if (chkBox == CheckBox197 || chkBox == CheckBox198)
                HeadingStyleEditor.IsEnabled = CheckBox198.IsChecked == true;

            if (chkBox == CheckBox199 || chkBox == CheckBox200)
                SubheadingStyleEditor.IsEnabled = CheckBox200.IsChecked == true;

            if (chkBox == CheckBox201 || chkBox == CheckBox202)
                ParagraphStyleEditor.IsEnabled = CheckBox202.IsChecked == true;

            if (chkBox == CheckBox203 || chkBox == CheckBox204)
                QuoteStyleEditor.IsEnabled = CheckBox204.IsChecked == true;

            // Only named boxes whose name begins with the pooled prefix start the group visibility
            // pass; changes to other boxes leave group visibility as it was.
            if (!string.IsNullOrEmpty(chkBox.Name) && chkBox.Name.StartsWith(Holders.StringPool.ReadPackedString(503155), StringComparison.Ordinal))
                UpdateGroupBoxVisibility();

            // Runs after every change, whichever box raised it.
            RearrangeGrundsatzfragenTextCom();
        }

        /// <summary>
        /// Whenever IsMicroBilGAnhangMandatory returns a value, whether true or false, a yes/no
        /// question is shown and the press is marked handled, so the control does not receive it. A
        /// null result lets the click through unchanged.
        /// </summary>
        private void MicroBilGAnhang_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var mbgQ = this.PdfCreationHelpData.IsMicroBilGAnhangMandatory();
            if (mbgQ.HasValue)
            {
                var r = SynMessageBox.Show(Holders.StringPool.ReadPackedString(503188), Holders.StringPool.ReadPackedString(173545),
                SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                e.Handled = true;
            }
        }

        private void UpdateGroupBoxVisibility()
        {
            // The whole pass is skipped in the designer, so design-time previews show every group.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Groups whose names start with "Bewertung" are revealed in order: each group
                // takes the visibility computed from the groups before it, so the first one is
                // always shown.
                var sgb = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(x => x.Name.StartsWith("Bewertung"));

                var visibility = Visibility.Visible;
                foreach (var element in sgb)
                {
                    // Once any group turns the state Collapsed, it never reverts, so every later
                    // group is hidden as well.
                    element.Visibility = visibility;
                    // A group that is hidden is cleared each time this runs, so answers do not
                    // remain in groups the user cannot see.
                    if (visibility == Visibility.Collapsed)
                        element.UncheckAll();
                    // Only boxes with an underscore in their name count as answer options. For
                    // example, if a group contains A_1 and A_2 and both are unchecked, every later
                    // group is collapsed and cleared.
                    var rads = UIHelper.FindLogicalChildren<SynRadioCheckBox>(element).Where(x => x.Name != null && x.Name.Contains("_")).ToList();

                    // A group counts as answered when it has no boxes with "_" in the name, or
                    // when one of them is checked; a group not yet answered hides the ones after
                    // it.
                    if (rads.Any() && !rads.Any(x => x.IsChecked == true))
                        visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Answer n is read from TextInput(n + 4), so answer 1 uses TextInput5. A missing control,
        /// empty text or whitespace-only text all count as not answered.
        /// </summary>
        private bool IsAnswer1Selected()
        {
            if (TextInput5 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput5.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer2Selected()
        {
            if (TextInput6 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput6.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer3Selected()
        {
            if (TextInput7 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput7.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer4Selected()
        {
            if (TextInput8 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput8.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer5Selected()
        {
            if (TextInput9 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput9.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer6Selected()
        {
            if (TextInput10 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput10.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer7Selected()
        {
            if (TextInput11 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput11.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer8Selected()
        {
            if (TextInput12 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput12.Text) ? true : false;
            }
            return false;
        }

        /// <summary>
        /// Following the same offset, answer 9 reads TextInput13; only a non-blank value returns
        /// true.
        /// </summary>
        private bool IsAnswer9Selected()
        {
            if (TextInput13 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput13.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer10Selected()
        {
            if (TextInput14 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput14.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer11Selected()
        {
            if (TextInput15 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput15.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer12Selected()
        {
            if (TextInput16 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput16.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer13Selected()
        {
            if (TextInput17 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput17.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer14Selected()
        {
            if (TextInput18 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput18.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer15Selected()
        {
            if (TextInput19 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput19.Text) ? true : false;
            }
            return false;
        }

        private bool IsAnswer16Selected()
        {
            if (TextInput20 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput20.Text) ? true : false;
            }
            return false;
        }

        /// <summary>
        /// Last of the series: answer 17 reads TextInput21, following the same n + 4 mapping and
        /// the same blank-means-false rule.
        /// </summary>
        private bool IsAnswer17Selected()
        {
            if (TextInput21 != null)
            {
                return !string.IsNullOrWhiteSpace(TextInput21.Text) ? true : false;
            }
            return false;
        }
    }
}
