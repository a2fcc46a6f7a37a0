/*
 * Shows an extra-notes rich text box only while IsNecessary is true. Each text change re-runs that
 * visibility check, then adds a bold header paragraph once the box holds non-blank text. Both the
 * blanking of whitespace-only text and the header insertion edit the document from inside the
 * TextChanged handler.
 */
using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GarlaLio.Documents.Helpers
{
    public class VorabeinschaetzungZusatzHinweise : SynRichTextBox
    {
        private const string defaultHeader = "Zusatzhinweise WP/vBP:";

        /// <summary>
        /// Defaults to false, so the box starts collapsed until the flag is set.
        /// </summary>
        public static readonly DependencyProperty IsNecessaryProperty =
            DependencyProperty.Register(nameof(IsNecessary), typeof(bool), typeof(VorabeinschaetzungZusatzHinweise),
                new PropertyMetadata(false));

        public VorabeinschaetzungZusatzHinweise()
        {
            this.FontFamily = new System.Windows.Media.FontFamily("Arial");
            this.FontSize = 11;
            // Only the side margins change; top and bottom keep their current values.
            this.Margin = new Thickness(2, Margin.Top, 2, Margin.Bottom);

            this.TextChanged += VorabeinschaetzungZusatzHinweise_TextChanged;
            SetFocus();
        }

        public bool IsNecessary
        {
            get => (bool)GetValue(IsNecessaryProperty);
            set
            {
                // Only this wrapper refreshes visibility at once; bindings and XAML set the value
                // through SetValue, so visibility then follows on the next text change.
                SetValue(IsNecessaryProperty, value);
                SetFocus();
            }
        }

        private void VorabeinschaetzungZusatzHinweise_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetFocus();
            ClearSpecialCharacters();
        }

        private void ClearSpecialCharacters()
        {
            TextRange textRange = new TextRange(this.Document.ContentStart, this.Document.ContentEnd);

            if (!string.IsNullOrEmpty(textRange.Text.Trim()))
            {
                // The whole text is searched, so a header anywhere counts. The paragraph inserted
                // here passes this test when TextChanged fires again, so no second header is
                // added.
                if (!textRange.Text.Contains(defaultHeader))
                {
                    BlockCollection blockCollection = this.Document.Blocks;

                    Block block = blockCollection.FirstOrDefault();

                    Run blockRun = new Run(defaultHeader);
                    blockRun.FontWeight = FontWeights.Bold;
                    Paragraph blockParagraph = new Paragraph(blockRun);
                    blockParagraph.Margin = new Thickness(0, 0, 0, 8);

                    // The header goes after the first block, so with one paragraph of text it ends
                    // up second.
                    blockCollection.InsertAfter(block, blockParagraph);
                }
            }
        }

        private void SetFocus()
        {
            TextRange textRange = new TextRange(this.Document.ContentStart, this.Document.ContentEnd);

            if (string.IsNullOrEmpty(textRange.Text.Trim()))
            {
                textRange.Text = "";
            }

            if (this.IsNecessary)
            {
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Collapsed;
            }
        }
    }
}
