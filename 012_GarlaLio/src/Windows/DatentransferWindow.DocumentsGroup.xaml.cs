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
            , string[] issueCheckboxTexts, bool checkedCheckbox)
        {
            var issueBox = new SynGroupBox();
            issueBox.Margin = new Thickness(0, 5, 0, 5);
            var spIssues = new StackPanel();
            spIssues.Margin = new Thickness(3);
            spIssues.Orientation = Orientation.Vertical;

            var cbIssue = new CheckBox();
            cbIssue.Margin = new Thickness(0, 0, 0, 0);
            var tbkIssue = new TextBlock();
            tbkIssue.Margin = new Thickness(5, 0, 0, 0);
            tbkIssue.TextWrapping = TextWrapping.Wrap;
            tbkIssue.Text = statustext;

            cbIssue.Content = tbkIssue;

            // Set the starting state before the handlers are attached, so building the box never
            // fires the selection handling. With preSelectAll the box starts unchecked; otherwise
            // it follows SkipExisting.
            if (preSelectAll)
                cbIssue.IsChecked = false;
            else
                cbIssue.IsChecked = SkipExisting;

            // Both events go to one handler, so that handler has to read IsChecked itself to tell
            // check from uncheck.
            cbIssue.Checked += cb_CheckedWoDocument;
            cbIssue.Unchecked += cb_CheckedWoDocument;
            spIssues.Children.Add(cbIssue);

            var rtbStates = new RichTextBox();
            rtbStates.Margin = new Thickness(0, 0, 0, 0);
            var fdStates = new FlowDocument();

            //Alle Text zu dieser Checkbox erstellen
            foreach (var text in issueCheckboxTexts)
            {
                var paraIssueText = new Paragraph();
                paraIssueText.Margin = new Thickness(40, 0, 0, 0);
                paraIssueText.TextIndent = 0;
                var inlinesIssueText = paraIssueText.Inlines;
                var runIssueText = new Run();
                runIssueText.Text = text;
                inlinesIssueText.Add(runIssueText);
                fdStates.Blocks.Add(paraIssueText);
            }
            rtbStates.Document = fdStates;
            spIssues.Children.Add(rtbStates);

            // Every group shares the same ItemStyle instance.
            issueBox.Style = ItemStyle;
            issueBox.Content = spIssues;
            return issueBox;
        }

        /// <summary>
        /// A check box of a group without documents, or of a document, changes the selection: the start
        /// button is re-evaluated.
        /// </summary>
        private void cb_CheckedWoDocument(object sender, RoutedEventArgs e)
        {
            UpdateStartButton();
        }

        private void cb_Checked_Unchecked(CheckBox checkBox, bool isChecked)
        {
            UpdateStartButton();
        }

        /// <summary>
        /// Senders that are not a CheckBox are ignored.
        /// </summary>
        private void cb_Unchecked(object sender, RoutedEventArgs e)
        {
            var cbx = sender as CheckBox;
            if (cbx != null)
                cb_Checked_Unchecked(cbx, false);
        }

        /// <summary>
        /// Same as cb_Unchecked, but passes true.
        /// </summary>
        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            var cbx = sender as CheckBox;
            if (cbx != null)
                cb_Checked_Unchecked(cbx, true);
        }
    }
}
