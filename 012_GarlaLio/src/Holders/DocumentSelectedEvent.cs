/*
 * A Prism event that carries a document id and the page the selection came from.
 */
using System;
using Microsoft.Practices.Prism.Events;
using GarlaLio.Documents;

namespace Holders {
    internal class DocumentSelectedEvent : CompositePresentationEvent<DocumentSelectedEvent> {
        public Guid WDefaultpDocumentId { get; set; }
        public WpBasicPage SourcePage { get; set; }

        public DocumentSelectedEvent() {

        }
    }
}
