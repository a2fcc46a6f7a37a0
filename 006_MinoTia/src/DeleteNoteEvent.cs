using Microsoft.Practices.Prism.Events;
using System.Windows.Controls;

namespace MinoTia
{
    /// <summary>
    /// Prism event whose payload is itself, naming the page and text box whose note is deleted.
    /// </summary>
    public class DeleteNoteEvent : CompositePresentationEvent<DeleteNoteEvent>
    {
        /// <summary>
        /// Indicate the page the event is raised from
        /// </summary>
        public Page Page { get; set; }

        /// <summary>
        /// Original SynRichTextBox 
        /// </summary>
        public SynRichTextBox SynRichTextBox { get; set; }
    }
}
