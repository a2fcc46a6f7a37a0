/*
 * Holds a read-only public Id, an internal callback mapping a SynRichTextBox and a string to a
 * string, and an internal InlineUIContainer field.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia
{
    public class SynRichTextBoxInline
    {
        internal InlineUIContainer referencedContainer;
        internal Func<SynRichTextBox, string, string> getValue;

        public SynRichTextBoxInline(string id, Func<SynRichTextBox, string, string> getValue)
        {
            Id = id;
            this.getValue = getValue;
        }
        
        public string Id { get; private set; }
    }
}
