using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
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

        /// <summary>Same as LoadOriginalText, the box's "Reset Text".</summary>
        public void Reset()
        {
            LoadOriginalText();
        }

        /// <summary>Same as RefreshVariableValues.</summary>
        public void UpdateVariablenSettings()
        {
            RefreshVariableValues();
        }

        /// <summary>The variables offered for insertion (SetVariablesToBeInserted).</summary>
        public Dictionary<string, string> VariablesToInsert
        {
            get { return Ext.VariablesToBeInserted; }
            set { SetVariablesToBeInserted(value); }
        }

        /// <summary>Same as SetVariablesToBeInserted.</summary>
        public void InitVariablenInDropDownList(Dictionary<string, string> variableDisplayValues)
        {
            SetVariablesToBeInserted(variableDisplayValues);
        }

        /// <summary>Same as SetVariablesToBeInserted.</summary>
        public void SetSelectionMenuItemRange(Dictionary<string, string> variableDisplayValues)
        {
            SetVariablesToBeInserted(variableDisplayValues);
        }

        /// <summary>The text a variable is replaced with (SetVariableReplace).</summary>
        public Func<RichTextBox, string, string> convert
        {
            get { return Ext.GetVariableText; }
            set { SetVariableReplace(value); }
        }

        /// <summary>Same as convert.</summary>
        public Func<RichTextBox, string, string> SelectionMenuItemFunc
        {
            get { return Ext.GetVariableText; }
            set { SetVariableReplace(value); }
        }

        private string resetRtfText;

        /// <summary>
        /// The RTF text "Reset Text" restores, passed through ResetRtfConverter before it is loaded.
        /// </summary>
        public string ResetRtfText
        {
            get { return resetRtfText; }
            set
            {
                resetRtfText = value;
                SetOriginalText(rtb =>
                {
                    var rtf = ResetRtfConverter != null ? ResetRtfConverter(rtb, resetRtfText) : resetRtfText;
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
                        new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd).Load(stream, DataFormats.Rtf);
                    UpdateDocumentAsByte(rtb);
                });
            }
        }

        /// <summary>Adapts the reset RTF text to the box before it is loaded.</summary>
        public Func<RichTextBox, string, string> ResetRtfConverter { get; set; }

        /// <summary>Same as SetVariableReplace.</summary>
        public void FillVariablenList(Func<RichTextBox, string, string> replaceFunction)
        {
            SetVariableReplace(replaceFunction);
        }
    }
}
