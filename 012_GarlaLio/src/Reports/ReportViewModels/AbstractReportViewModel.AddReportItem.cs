/*
 * Adds a report item to the report. When the item has a document, it also removes the
 * DocumentDictionary group that contains that document. It then appends one item for each
 * DavonVermerke entry whose Betreff contains the document's BezugBnr, sorted by Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        /// <summary>
        /// Null items are ignored, and the item itself always goes into Report.ReportItems before
        /// its related items.
        /// </summary>
        protected void AddReportItem(ReportItem item)
        {
            if (item == null) return;
            Report.ReportItems.Add(item);

            // Find the document group that holds the item's document and add its related items
            if (item.WpDocument != null)
            {
                // If no group contains the document, FirstOrDefault yields a default pair, so Key
                // is the default and the null check skips removal.
                var subscriberDocument = DocumentDictionary.FirstOrDefault(kvp => kvp.Value.Contains(item.WpDocument)).Key;
                if (subscriberDocument != null)
                {
                    DocumentDictionary.Remove(subscriberDocument);
                }

                var items = new List<ReportItem>();
                // This is a substring match, so a Betreff of "ref 12345" also matches a BezugBnr
                // of "123".
                var davonVermerkeForDocument = DavonVermerke.Where(v => v.Betreff.Contains(item.WpDocument.BezugBnr));
                foreach (var relatedDocument in davonVermerkeForDocument)
                {
                    // Entries for which CreateReportItemFromDocument returns null are dropped.
                    var compareDocumentItem = CreateReportItemFromDocument(relatedDocument, item.WpDocument);
                    if (compareDocumentItem != null)
                    {
                        items.Add(compareDocumentItem);
                    }
                }

                if (items.Any())
                {
                    // OrderBy is stable, so items with equal Index keep their DavonVermerke order.
                    items = items.OrderBy(i => i.Index).ToList();

                    foreach (var itemToAdd in items)
                    {
                        Report.ReportItems.Add(itemToAdd);
                    }
                }
            }
        }
    }
}
