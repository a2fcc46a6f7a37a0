using Microsoft.Practices.Prism.Events;
using System.Windows.Controls;

namespace MinoTia
{
    /// <summary>
    /// Prism event whose payload is itself, naming the page and the text box whose note is to be
    /// edited.
    /// </summary>
    public class EditNoteEvent : CompositePresentationEvent<EditNoteEvent>
    {
        /// <summary>
        /// Indicate the page the event is raised from
        /// </summary>
        public Page Page { get; set; }

        /// <summary>
        /// Original SynRichTextBox for modifying its note content
        /// </summary>
        public SynRichTextBox SynRichTextBox { get; set; }
    }
}
