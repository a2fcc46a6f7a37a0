// Members of WiedergabeBestaetigungsvermerkPage that nothing calls (no page, main page or XAML),
// moved verbatim; kept out of the build by the *.Uncalled.cs glob. They need
// MusterberichtViewModel.ReplaceVariableFunction, which exists nowhere.
using System.Windows.Controls;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class WiedergabeBestaetigungsvermerkPage
    {
        public string ReplaceVariableFunction (RichTextBox rtb, string variable)
        {
            // The settings manager is assigned only when missing, so one the view model already
            // has is kept.
            if (_viewModel.SettingsManager == null)
            {
                _viewModel.SettingsManager = WpSettingsManager.Manager;
            }
            return _viewModel.ReplaceVariableFunction (rtb, variable);
        }

        /// <summary>
        /// Entfernt die Platzhalter-Markierung am Anfang des ersten und am Ende des letzten Absatzes.
        /// </summary>
        /// <param name="sRTB"></param>
        private void RemovePlaceholderMarkers (SynRichTextBoxResetable sRTB)
        {
            // Only a leading Paragraph and a Run at its edges are examined. A document that starts
            // with another block type, or a paragraph that starts with a non-Run inline, is left
            // as it is.
            var firstParagraph = sRTB.Document.Blocks.FirstBlock as Paragraph;
            if (firstParagraph != null)
            {
                var firstRun = firstParagraph.Inlines.FirstInline as Run;
                if (firstRun != null)
                {
                    if (!string.IsNullOrEmpty (firstRun.Text))
                    {
                        // The test uses the trimmed text so leading blanks do not hide the marker.
                        // The Replace then removes every occurrence of the prefix in that run, not
                        // only the first.
                        if (firstRun.Text.Trim ().StartsWith (RegExPaceHolder.ReplacePrefix))
                        {
                            firstRun.Text = firstRun.Text.Replace (RegExPaceHolder.ReplacePrefix, "");
                        }
                    }
                }

                // The last paragraph is only checked when the first block is a Paragraph, because
                // this lookup sits inside that branch.
                var lastParagraph = sRTB.Document.Blocks.LastBlock as Paragraph;
                if (lastParagraph != null)
                {
                    var lastRun = lastParagraph.Inlines.LastInline as Run;
                    if (lastRun != null)
                    {
                        if (!string.IsNullOrEmpty (lastRun.Text))
                        {
                            // As with the prefix, every occurrence of the postfix in the last run
                            // is removed once the trimmed text ends with it.
                            if (lastRun.Text.Trim ().EndsWith (RegExPaceHolder.ReplacePostfix))
                            {
                                lastRun.Text = lastRun.Text.Replace (RegExPaceHolder.ReplacePostfix, "");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blendet die Bereiche aus, die im Bestätigungsvermerk nicht dargestellt werden, und entfernt die Platzhalter-Markierungen.
        /// </summary>
        public void UpdateIfBestaetigungsvermerk ()
        {
            // Header, hint and title-editing areas belong only to the editing view, so they are
            // collapsed before the opinion is reproduced.
            hintGroupBox.Visibility = Visibility.Collapsed;
            headerGrid.Visibility = Visibility.Collapsed;
            editHeaderGroupBox.Visibility = Visibility.Collapsed;
            // Only the first and last run of these three boxes are checked, so markers inside the
            // text stay untouched.
            RemovePlaceholderMarkers (detailsRichText);
            RemovePlaceholderMarkers (conclusionRichText);
            RemovePlaceholderMarkers (supplementRichText);
            // The signature and date boxes are refreshed here so their current content is what
            // gets shown.
            signatureRichText.UpdateRTB();
            dateRichText.UpdateRTB();
        }

    }
}
