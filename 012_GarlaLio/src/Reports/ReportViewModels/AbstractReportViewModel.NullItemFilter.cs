/*
 * Removes report entries that carry no amounts from DocumentDictionary. For each top document, its
 * detail list is pruned of details that have a default-document id but a null or zero Value and
 * Memo. A GezeichnetesKapitalKapitalanteile detail is kept if its GetAuspraegung result still
 * yields a non-null GetAuspraegung after the record is reloaded from the database. A top document
 * is then dropped if its list became empty, or if it had no list, has a default-document id, and
 * has zero amounts.
 */
using Newtonsoft.Json;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        protected virtual void FilterNullItems()
        {
            using var DB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);

            // Walks backwards by index so that removing the current key does not shift entries
            // that are still to be visited.
            for (int i = DocumentDictionary.Count - 1; i >= 0; i--)
            {
                var a = DocumentDictionary.ElementAt(i);
                var TopDocument = a.Key;
                var DocumentList = a.Value;

                var Skip = false;

                if (DocumentList != null && DocumentList.Any())
                {
                    // Also walks backwards, so RemoveAt(i2) never skips the following detail.
                    for (int i2 = DocumentList.Count - 1; i2 >= 0; i2--)
                    {
                        var Detail = DocumentList[i2];

                        if (Detail.WpDefaultDocumentId != null)
                        {
                            if (Detail.WpDefaultDocumentId.Equals(WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile))
                            {
                                var d = Detail.GetAuspraegung();
                                if (d != null)
                                {
                                    // Re-reads the amendment by ID through the local database
                                    // context before the second GetAuspraegung check.
                                    d = DB.DolAmendments.Find(d.ID);

                                    d = d.GetAuspraegung();
                                    if (d != null)
                                    {
                                        continue;
                                    }
                                }
                            }

                            // Any non-zero amount keeps the detail. For example, a Value of -0.5
                            // gives Abs 0.5 > 0.
                            if (Detail.Value.HasValue && Math.Abs(Detail.Value.Value) > 0)
                            {
                                continue;
                            }

                            if (Detail.Memo.HasValue && Math.Abs(Detail.Memo.Value) > 0)
                            {
                                continue;
                            }

                            DocumentList!.RemoveAt(i2);
                        }

                    }

                    // Only a list that pruning emptied reaches here. A null or empty list takes
                    // the else branch instead.
                    if (DocumentList!.Count == 0)
                    {
                        Skip = true;
                    }
                }
                else if (TopDocument.WpDefaultDocumentId != null)
                {
                    // Removal is the default here, and it is cancelled if either Value or Memo is
                    // non-zero. A top document with no list and no default-document id keeps Skip
                    // false.
                    Skip = true;

                    if (TopDocument.Value.HasValue && Math.Abs(TopDocument.Value.Value) > 0)
                    {
                        Skip = false;
                    }

                    if (TopDocument.Memo.HasValue && Math.Abs(TopDocument.Memo.Value) > 0)
                    {
                        Skip = false;
                    }
                }

                if (Skip)
                {
                    DocumentDictionary.Remove(TopDocument);
                }
                else
                {
                    DocumentDictionary.Remove(TopDocument);
                    DocumentDictionary.Add(TopDocument, DocumentList);
                }

            }
        }

    }
}
