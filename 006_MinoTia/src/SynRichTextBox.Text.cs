using System.Windows;
using System.Windows.Documents;

namespace MinoTia
{
    /// <summary>
    /// The text and layout members pages use on a rich text box.
    /// </summary>
    public partial class SynRichTextBox
    {
        public static readonly DependencyProperty MinimumSizeProperty = DependencyProperty.Register(
            "MinimumSize", typeof(double), typeof(SynRichTextBox), new PropertyMetadata(0.0, OnMinimumSizeChanged));

        public static readonly DependencyProperty CanEscapeProperty = DependencyProperty.Register(
            "CanEscape", typeof(bool), typeof(SynRichTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowMandatoryProperty = DependencyProperty.Register(
            "ShowMandatory", typeof(bool), typeof(SynRichTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty EmptyContentComparisonProperty = DependencyProperty.Register(
            "EmptyContentComparison", typeof(string), typeof(SynRichTextBox), new PropertyMetadata(null));

        /// <summary>The least height of the box.</summary>
        public double MinimumSize
        {
            get { return (double)GetValue(MinimumSizeProperty); }
            set { SetValue(MinimumSizeProperty, value); }
        }

        private static void OnMinimumSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SynRichTextBox)d).MinHeight = (double)e.NewValue;
        }

        public bool CanEscape
        {
            get { return (bool)GetValue(CanEscapeProperty); }
            set { SetValue(CanEscapeProperty, value); }
        }

        public bool ShowMandatory
        {
            get { return (bool)GetValue(ShowMandatoryProperty); }
            set { SetValue(ShowMandatoryProperty, value); }
        }

        public string EmptyContentComparison
        {
            get { return (string)GetValue(EmptyContentComparisonProperty); }
            set { SetValue(EmptyContentComparisonProperty, value); }
        }

        /// <summary>Same as HasNoText.</summary>
        public bool IsEmpty()
        {
            return HasNoText;
        }

        public bool HasText
        {
            get { return !HasNoText; }
        }

        public bool HasContent
        {
            get { return !HasNoText; }
        }

        /// <summary>Same as IsDirty; PropertyChanged names it too when IsDirty changes.</summary>
        public bool Modified
        {
            get { return IsDirty; }
        }

        /// <summary>Same as PlainText.</summary>
        public string GetRichText()
        {
            return PlainText;
        }

        /// <summary>Shows the document stored in the bytes, as the binding does.</summary>
        public void LoadFromBytes(byte[] value)
        {
            LoadDocumentAsByte(this, value);
        }

        /// <summary>The document's text without formatting.</summary>
        public string PlainText
        {
            get { return new TextRange(Document.ContentStart, Document.ContentEnd).Text; }
        }

        /// <summary>
        /// The document's text without formatting; setting it replaces the document's text.
        /// </summary>
        public string Text
        {
            get { return PlainText; }
            set { new TextRange(Document.ContentStart, Document.ContentEnd).Text = value ?? string.Empty; }
        }
    }

    public static class FlowDocumentExtensions
    {
        /// <summary>True when the document holds no text but white space.</summary>
        public static bool IsEmpty(this FlowDocument document)
        {
            return document == null || string.IsNullOrWhiteSpace(new TextRange(document.ContentStart, document.ContentEnd).Text);
        }
    }
}
