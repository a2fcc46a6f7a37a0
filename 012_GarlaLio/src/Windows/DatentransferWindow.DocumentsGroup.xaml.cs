/*
 * Builds the selection block for one documents group of the transfer window and reacts to its
 * check boxes. The block is a styled group box holding a check box labelled with a status text,
 * followed by a rich text box with one indented paragraph per given text. Every check or uncheck
 * handled here ends in UpdateStartButton, so the start button follows the current selection.
 */
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

using log4net;

using MinoTia;

namespace GarlaLio.Windows
{
    public partial class DatentransferWindow : Window
    {

        private SynGroupBox BuildDocumentsGroup(MVVM.WpDocumentsTree documentsTree, string statustext
            , string[] checkboxTexts, bool checkedCheckbox)
        {
            var groupBox = new SynGroupBox();
            groupBox.Margin = new Thickness(0, 5, 0, 5);
            var spGroup = new StackPanel();
            spGroup.Margin = new Thickness(3);
            spGroup.Orientation = Orientation.Vertical;

            var cbGroup = new CheckBox();
            cbGroup.Margin = new Thickness(0, 0, 0, 0);
            var tbkStatus = new TextBlock();
            tbkStatus.Margin = new Thickness(5, 0, 0, 0);
            tbkStatus.TextWrapping = TextWrapping.Wrap;
            tbkStatus.Text = statustext;

            // The text block is the check box content so that a long status text wraps instead of
            // widening the box.
            cbGroup.Content = tbkStatus;

            // With preSelectAll set, the group starts unchecked; otherwise its start state copies
            // SkipExisting.
            if (preSelectAll)
                cbGroup.IsChecked = false;
            else
                cbGroup.IsChecked = SkipExisting;

            cbGroup.Checked += cb_CheckedWoDocument;
            cbGroup.Unchecked += cb_CheckedWoDocument;
            spGroup.Children.Add(cbGroup);

            var rtbStates = new RichTextBox();
            rtbStates.Margin = new Thickness(0, 0, 0, 0);
            var fdStates = new FlowDocument();

            //Alle Text zu dieser Checkbox erstellen
            foreach (var text in checkboxTexts)
            {
                var paraText = new Paragraph();
                // The 40-unit left margin indents each text under the check box label; for
                // example, three texts give three paragraphs in the given order.
                paraText.Margin = new Thickness(40, 0, 0, 0);
                paraText.TextIndent = 0;
                var inlinesText = paraText.Inlines;
                var runText = new Run();
                runText.Text = text;
                inlinesText.Add(runText);
                fdStates.Blocks.Add(paraText);
            }
            rtbStates.Document = fdStates;
            spGroup.Children.Add(rtbStates);

            groupBox.Style = ItemStyle;
            groupBox.Content = spGroup;
            return groupBox;
        }

        /// <summary>
        /// A check box of a group without documents, or of a document, changes the selection: the start
        /// button is re-evaluated.
        /// </summary>
        private void cb_CheckedWoDocument(object sender, RoutedEventArgs e)
        {
            UpdateStartButton();
        }

        /// <summary>
        /// Both arguments are ignored, so the start button is updated whatever the new state is.
        /// </summary>
        private void cb_Checked_Unchecked(CheckBox checkBox, bool isChecked)
        {
            UpdateStartButton();
        }

        private void cb_Unchecked(object sender, RoutedEventArgs e)
        {
            // A sender that is not a check box is ignored, and the start button is then not
            // updated.
            var cbx = sender as CheckBox;
            if (cbx != null)
                cb_Checked_Unchecked(cbx, false);
        }

        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            var cbx = sender as CheckBox;
            if (cbx != null)
                cb_Checked_Unchecked(cbx, true);
        }
    }
}
