using System;
using System.ComponentModel;
using System.Windows.Documents;

namespace MinoTia
{
    public partial class SynRichTextBoxResetable
    {
        public delegate void TextSavedHandler(object sender, byte[] value);

        private TextSavedHandler textSavedHandlers;

        /// <summary>
        /// Raised with the new bytes each time the document is saved to DocumentAsByte.
        /// </summary>
        public event TextSavedHandler textSaved
        {
            add
            {
                if (textSavedHandlers == null)
                    DependencyPropertyDescriptor.FromProperty(DocumentAsByteProperty, typeof(SynRichTextBox)).AddValueChanged(this, OnDocumentAsByteSaved);
                textSavedHandlers += value;
            }
            remove
            {
                textSavedHandlers -= value;
                if (textSavedHandlers == null)
                    DependencyPropertyDescriptor.FromProperty(DocumentAsByteProperty, typeof(SynRichTextBox)).RemoveValueChanged(this, OnDocumentAsByteSaved);
            }
        }

        private void OnDocumentAsByteSaved(object sender, EventArgs e)
        {
            textSavedHandlers?.Invoke(this, DocumentAsByte);
        }

        /// <summary>Shows the given document.</summary>
        public void SetDocument(FlowDocument document)
        {
            Document = document;
        }

        /// <summary>Lets the document's lines run the width of the box.</summary>
        public void AdjustDocumentWidth()
        {
            if (ActualWidth > 0)
                Document.PageWidth = ActualWidth;
        }

        /// <summary>Same as RefreshVariableValues.</summary>
        public void UpdateRTB()
        {
            RefreshVariableValues();
        }
    }
}
