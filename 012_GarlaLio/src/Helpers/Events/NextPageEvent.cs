/*
 * Prism event that serves as its own payload and carries a document id and the page that raised
 * it.
 */
using System;
using Microsoft.Practices.Prism.Events;
using GarlaLio.Documents;

namespace GarlaLio.Helpers.Events
{
    internal class NextPageEvent : CompositePresentationEvent<NextPageEvent>
    {
        public Guid WDefaultpDocumentId { get; set; }
        public WpBasicPage SourcePage { get; set; }
    }
}
