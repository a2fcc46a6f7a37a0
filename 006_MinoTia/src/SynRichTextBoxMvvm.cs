/*
 * Exposes the document of a SynRichTextBox to data binding as a List<byte>, along with a flag
 * telling whether the document holds any non-whitespace text. When the base class raises
 * DocumentValueChanged, the bytes are copied into the bound list and the flag is recomputed. When
 * a bound list changes, it is turned into an array and written to DocumentAsByte. Plain text edits
 * only recompute the flag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia
{
    public class SynRichTextBoxMvvm : SynRichTextBox
    {
        public SynRichTextBoxMvvm()
        {
            DocumentValueChanged += SynRichTextBoxMvvm_DocumentValueChanged;
            TextChanged += SynRichTextBoxMvvm_OnTextChanged;
        }

        /// <summary>
        /// Binds two-way by default, so a view model receives the list the control writes. A null
        /// list from the binding sets DocumentAsByte to null.
        /// </summary>
        public static readonly DependencyProperty DocumentAsByteListProperty = DependencyProperty.Register("DocumentAsByteList", typeof(List<byte>), typeof(SynRichTextBoxMvvm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundDocumentAsByteListChanged));
        public static readonly DependencyProperty IsTextEnteredProperty = DependencyProperty.Register("IsTextEntered", typeof(bool), typeof(SynRichTextBoxMvvm));

        private void SynRichTextBoxMvvm_DocumentValueChanged(object sender, byte[] newValue)
        {
            var synRichTextBoxMvvm = sender as SynRichTextBoxMvvm;
            if (synRichTextBoxMvvm != null)
            {
                // A new list never equals the old one by reference, so setting it always runs
                // OnBoundDocumentAsByteListChanged, which passes an equal array back to
                // DocumentAsByte.
                synRichTextBoxMvvm.DocumentAsByteList = new List<byte>(newValue);
                // Empty or whitespace-only content counts as no text entered. For example, a
                // document holding only spaces and line breaks sets the flag to false.
                IsTextEntered = string.IsNullOrWhiteSpace(new TextRange(synRichTextBoxMvvm.Document.ContentStart, synRichTextBoxMvvm.Document.ContentEnd).Text) == false;
            }
        }

        private void SynRichTextBoxMvvm_OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            var synRichTextBoxMvvm = textChangedEventArgs.Source as SynRichTextBoxMvvm;

            if (synRichTextBoxMvvm == null) return;
            IsTextEntered = string.IsNullOrWhiteSpace(new TextRange(synRichTextBoxMvvm.Document.ContentStart, synRichTextBoxMvvm.Document.ContentEnd).Text) == false;
        }

        public List<byte> DocumentAsByteList
        {
            get { return (List<byte>)GetValue(DocumentAsByteListProperty); }
            set { SetValue(DocumentAsByteListProperty, value); }
        }

        public bool IsTextEntered
        {
            get { return (bool)GetValue(IsTextEnteredProperty); }
            set { SetValue(IsTextEnteredProperty, value); }
        }

        private static void OnBoundDocumentAsByteListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so d is the control whose property changed. Any
            // SynRichTextBox is accepted here, not only this subclass.
            var richTextBox = d as SynRichTextBox;
            if (richTextBox == null) return;

            var documentAsByte = e.NewValue as List<byte>;
            
            byte[] newBytes = null;
            if (documentAsByte != null)
            {
                newBytes = documentAsByte.ToArray();
            }

            richTextBox.DocumentAsByte = newBytes;
        }
    }
}
