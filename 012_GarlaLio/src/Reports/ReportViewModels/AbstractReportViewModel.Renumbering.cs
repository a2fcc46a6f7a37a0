/*
 * Recomputes page numbers and page tokens for the items in _reportViewInstance, then brings the
 * token and mixed-document flag of the matching WpDocument records in line and writes them to the
 * database. One pass over the items keeps a counter per OrderIndex in checkPages and marks an item
 * as matching when a valid neighbour with the same OrderIndex is found. That pass also collects
 * documents whose token or flag changed. Afterwards, CurrentWpDocuments is compared with the
 * documents the items hold to find records to reset or unflag. All changes go through one database
 * session, which is disposed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using ReportGenerator;
using ReportGenerator.ReportModels;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {

        /// <summary>
        /// Reads and mutates the items of _reportViewInstance and the entries of CurrentWpDocuments
        /// in place, and persists only documents whose state changed or that need resetting.
        /// </summary>
        protected void RenumberReport()
        {
            // OrderIndex of the last item that got a page number; a smaller OrderIndex after it
            // clears the counters above it.
            int maxPage = 0;
            List<int> checkPages = new List<int>();
            List<WpDocument> documentsToSave = new List<WpDocument>();

            // Last item with a non-negative ActualPage; its position decides how far the neighbour
            // searches may reach.
            ReportItem lastPageItem = _reportViewInstance.LastOrDefault(x => x.ActualPage >= 0);

            int unknownPagesCount = 0;
            int unknownPagesStart = 0;

            if (lastPageItem != null)
            {
                // This is a list position, not a page count: an item at index 60 gives 60, so the
                // window ends there; at index 30 the whole list is used.
                int computedTotalPages = this._reportViewInstance.IndexOf(lastPageItem);
                if (computedTotalPages > 50)
                {
                    unknownPagesStart = computedTotalPages;
                }
                else
                {
                    unknownPagesStart = this._reportViewInstance.Count;
                }
            }

            // When no item has ActualPage >= 0, unknownPagesStart stays 0, so at i = 1 it jumps to
            // Count while unknownPagesCount stays 0.
            for (int i = 0; i < this._reportViewInstance.Count; i++)
            {
                // Once i passes the boundary, the backward search floor moves to the old boundary
                // and the forward search may reach the end of the list. For example, with a
                // boundary of 60, unknownPagesCount becomes 60 from i = 61 onward.
                if (i > unknownPagesStart)
                {
                    if (unknownPagesStart < this._reportViewInstance.Count)
                    {
                        if (unknownPagesCount == 0)
                        {
                            unknownPagesCount = unknownPagesStart;
                        }
                        unknownPagesStart = this._reportViewInstance.Count;
                    }
                }


                ReportItem currentPage = this._reportViewInstance[i];

                ReportItem previousItem = null;

                //search for previous item
                for (int j = i - 1; j > unknownPagesCount; j--)
                {
                    ReportItem probableItem = this._reportViewInstance[j];
                    if (probableItem != null)
                    {
                        if (probableItem.OrderIndex == currentPage.OrderIndex)
                        {
                            if (!probableItem.IsUnknownOrder && !probableItem.IsWrongOrder && !probableItem.IsDuplicatedOrder)
                            {
                                previousItem = probableItem;
                                break;
                            }
                        }
                        if (probableItem.OrderIndex < currentPage.OrderIndex)
                        {
                            break;
                        }
                    }
                }

                ReportItem nextItem = null;

                //search for next item
                for (int j = i + 1; j < unknownPagesStart; j++)
                {
                    ReportItem probableItem = this._reportViewInstance[j];
                    if (probableItem != null)
                    {
                        if (probableItem.OrderIndex == currentPage.OrderIndex)
                        {
                            if (!probableItem.IsUnknownOrder && !probableItem.IsWrongOrder && !probableItem.IsDuplicatedOrder)
                            {
                                nextItem = probableItem;
                                break;
                            }
                        }
                        if (probableItem.OrderIndex < currentPage.OrderIndex)
                        {
                            break;
                        }
                    }
                }

                // Items with OrderIndex 0 or less always match, as do all items of a
                // mixed-document instance. Any other item needs a valid same-order neighbour on
                // either side.
                bool isMatching = currentPage.OrderIndex <= 0 || IsMixedDocumentInstance || previousItem != null || nextItem != null;

                // Items with unknown order keep their current IsMatching value, and the property
                // is written only when the value changes.
                if (!currentPage.IsUnknownOrder)
                {
                    if (currentPage.IsMatching != isMatching)
                    {
                        currentPage.IsMatching = isMatching;
                    }
                }

                // Wrong-order and unknown-order items keep this default token and get no new page
                // number.
                string lastToken = ReportItem.PageToken;

                if (!currentPage.IsWrongOrder && !currentPage.IsUnknownOrder)
                {
                    // This grows checkPages until OrderIndex is a valid index, and new slots start
                    // at 0. For example, with Count 2 and OrderIndex 4, three slots are added,
                    // giving a length of 5.
                    if (currentPage.OrderIndex >= checkPages.Count)
                    {
                        int count = checkPages.Count;
                        while (count <= currentPage.OrderIndex)
                        {
                            checkPages.Add(0);
                            count++;
                        }
                    }
                    // OrderIndex 0 starts a new sequence, so every counter except slot 0 is
                    // cleared.
                    if (currentPage.OrderIndex == 0)
                    {
                        int count = 1;
                        while (count < checkPages.Count)
                        {
                            checkPages[count] = 0;
                            count++;
                        }
                    }
                    // Going back to a lower OrderIndex clears deeper counters. For OrderIndex 1,
                    // 2, 2, 1, 2 the counters for slot 2 read 1, 2, and after the return to 1 they
                    // start again at 1.
                    if (currentPage.OrderIndex < maxPage)
                    {
                        for (int count = checkPages.Count - 1; count > currentPage.OrderIndex; count--)
                        {
                            checkPages[count] = 0;
                        }
                    }

                    int elementIdx = currentPage.OrderIndex;
                    // The counter is increased before use. A slot created just above or cleared
                    // to 0 reads 1 here.
                    checkPages[elementIdx] = checkPages[elementIdx] + 1;

                    currentPage.PageNumber = this.GetPageNumber(currentPage.OrderIndex, checkPages[currentPage.OrderIndex], currentPage);
                    lastToken = this.GetPageToken(currentPage.OrderIndex, checkPages, currentPage);
                    // maxPage only follows items that got a page number.
                    maxPage = currentPage.OrderIndex;
                }

                if (currentPage.WpDocId != null)
                {
                    Guid docGuid = currentPage.WpDocId.AsGuid();
                    // The lookup matches by casting each WpDocument to Lid_Document and comparing
                    // it with the page's Guid. A document met on several pages can be added to
                    // documentsToSave more than once.
                    WpDocument currentDocInstance = CurrentWpDocuments.FirstOrDefault(x => (Lid_Document) x == currentPage.WpDocId.AsGuid());

                    if (currentDocInstance != null)
                    {
                        bool addToSave = false;
                        if (!string.IsNullOrEmpty(lastToken))
                        {
                            if (!lastToken.Equals(currentDocInstance.Token))
                            {
                                currentDocInstance.Token = lastToken;
                                addToSave = true;
                            }
                        }

                        // Any document referenced by a report item is flagged as mixed here. The
                        // second loop after this pass clears the flag again when no kept item
                        // holds the document.
                        if (!currentDocInstance.IsMixedDocument)
                        {
                            currentDocInstance.IsMixedDocument = true;
                            addToSave = true;
                        }

                        if (addToSave)
                        {
                            documentsToSave.Add(currentDocInstance);
                        }
                    }
                }
            }

            List<WpDocument> documentsToReset = new List<WpDocument>();

            // Items in the MixedPart state are left out of both lists. The comparer list also
            // drops items whose order is redundant.
            List<WpDocument> resultWpDocuments = this._reportViewInstance.Where(x => x.CurrentDuplicateFileState != FileDuplicationType.MixedPart).Select(x => x.CurrentWpDocument).ToList();
            List<WpDocument> resultWpDocumentsComparer = this._reportViewInstance.Where(x => x.CurrentDuplicateFileState != FileDuplicationType.MixedPart && !x.IsOrderRedundant).Select(x => x.CurrentWpDocument).ToList();

            //Obtain indices of documents
            List<int> resultDocIndices = resultWpDocuments.Select(x => x.IdDocument).Distinct().ToList();
            // IdDocument 0 is removed, so such documents are never seen as present by id.
            resultDocIndices.RemoveAll(x => x == 0);

            List<WpDocument> mixedDocuments = this.CurrentWpDocuments;

            // A document absent by id is reset when no kept item holds it, or when a non-redundant
            // item holds it. It is kept as it is only when it appears through redundant items
            // alone.
            foreach (WpDocument currentMixedDoc in mixedDocuments.Where(x => !resultDocIndices.Contains(x.IdDocument)).ToList())
            {
                bool shouldReset = false;

                WpDocument match = resultWpDocuments.FirstOrDefault(doc => doc == currentMixedDoc);
                if (match != null)
                {
                    match = resultWpDocumentsComparer.FirstOrDefault(doc => doc == currentMixedDoc);
                    if (match != null)
                    {
                        shouldReset = true;
                    }
                }
                else
                {
                    shouldReset = true;
                }

                if (shouldReset)
                {
                    documentsToReset.Add(currentMixedDoc);
                }
            }

            // A document present by id but not held by any kept item, when compared with ==, loses
            // its mixed flag and is saved.
            foreach (WpDocument currentDoc in mixedDocuments.Where(x => resultDocIndices.Contains(x.IdDocument)).ToList())
            {
                WpDocument subResult = resultWpDocuments.FirstOrDefault(doc => doc == currentDoc);
                if (subResult == null)
                {
                    currentDoc.IsMixedDocument = false;
                    documentsToSave.Add(currentDoc);
                }
            }

            if (documentsToSave.Any() || documentsToReset.Any())
            {

                WpSoftDatabase db = this.GetDbSession();
                try
                {
                    // Each reset document is saved first, and its token is set to the default page
                    // token only after that per-document call.
                    if (documentsToReset.Any())
                    {
                        foreach (WpDocument document in documentsToReset)
                        {
                            db.SaveWpDocument(document);
                            document.Token = ReportItem.PageToken;
                        }
                    }

                    if (documentsToSave.Any())
                    {
                        foreach (WpDocument document in documentsToSave)
                        {
                            db.SaveWpDocument(document);
                        }
                    }

                    // Both lists are also passed to the bulk Save, which runs after the reset
                    // tokens were assigned.
                    db.Save<WpDocument>(documentsToReset);
                    db.Save<WpDocument>(documentsToSave);
                }
                finally
                {
                    // The finally block disposes the session even when a save throws, and the null
                    // check covers GetDbSession returning null.
                    db?.Dispose();
                }

            }
        }

    }
}
