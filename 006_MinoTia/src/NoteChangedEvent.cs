using Microsoft.Practices.Prism.Events;
using System.Windows.Controls;

namespace MinoTia
{
    /// <summary>
    /// Prism event reporting that a text box's note gained or lost content.
    /// </summary>
    public class NoteChangedEvent : CompositePresentationEvent<NoteChangedEvent>
    {
        /// <summary>
        /// Indicate the page the event is raised from
        /// </summary>
        public Page Page { get; set; }

        /// <summary>
        /// Original SynRichTextBox for modifying its note content
        /// </summary>
        public SynRichTextBox SynRichTextBox { get; set; }

        /// <summary>
        /// Status of Note
        /// </summary>
        public bool Status { get; set; }
    }
}
