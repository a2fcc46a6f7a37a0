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
            using var DB = new WpSoftDatabase();

            // Walks from the last entry down because each kept entry is removed and re-added,
            // which puts it at the end; going backwards means every key is visited exactly once.
            for (int i = DocumentDictionary.Count - 1; i >= 0; i--)
            {
                var a = DocumentDictionary.ElementAt(i);
                var TopDocument = a.Key;
                var DocumentList = a.Value;

                var Skip = false;

                if (DocumentList != null && DocumentList.Any())
                {
                    // Backward loop so RemoveAt does not shift the indices still to be visited.
                    for (int i2 = DocumentList.Count - 1; i2 >= 0; i2--)
                    {
                        var Detail = DocumentList[i2];

                        // Details without a default-document reference are never removed, whatever
                        // their values.
                        if (Detail.DefaultDocumentGuidFID != null)
                        {
                            // A subscribed-capital detail is kept when its characteristic,
                            // reloaded from the database, still has a characteristic of its own,
                            // even if it carries no value or memo.
                            if (Detail.DefaultDocumentGuidFID.Equals(WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile))
                            {
                                var d = Detail.GetAuspraegung();
                                if (d != null)
                                {
                                    d = DB.DolAmendments.Find(d.ID);

                                    d = d.GetAuspraegung();
                                    if (d != null)
                                    {
                                        continue;
                                    }
                                }
                            }

                            // A detail stays if either Value or Memo is non-zero; null and zero
                            // are both treated as empty.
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

                    // A list emptied by the filtering drops its top entry as well.
                    if (DocumentList!.Count == 0)
                    {
                        Skip = true;
                    }
                }
                else if (TopDocument.DefaultDocumentGuidFID != null)
                {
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
                    // Remove-then-add moves the kept entry to the end; after the full backward
                    // pass the original order is restored with only the dropped entries missing.
                    DocumentDictionary.Remove(TopDocument);
                    DocumentDictionary.Add(TopDocument, DocumentList);
                }

            }
        }

        /// <summary>
        /// Folds the sub-items of each level-1 heading into that heading and collects their
        /// positions for removal afterwards.
        /// </summary>
        protected void FilterMicroBilGSchema()
        {
            if (IsMicroBilGSchema)

            {
                List<int> FreeIndices = new List<int>();

                for (int x = 0; x < this.ReportTree.Count(); x++)
                {
                    var PreviousItem = x == 0 ? null : (ReportItem?)this.ReportTree.get(x - 1);

                    var CurrentItem = (ReportItem?)this.ReportTree.get(x);

                    var NextItem = x == this.ReportTree.Count() - 1 ? null : (ReportItem?)this.ReportTree.get(x + 1);

                    // The first and last items are never folded, because a previous and a next
                    // item are both required.
                    if (CurrentItem != null && PreviousItem != null && NextItem != null &&
                        CurrentItem.ParagraphLevel == 1)
                    {
                        if (NextItem.ParagraphLevel > CurrentItem.ParagraphLevel)
                        {
                            var HeadingReplacementItem = NextItem;

                            var FreeIndicesBuffer = new List<int>();

                            // Consumes every following item deeper than the heading; x ends on the
                            // last of them.
                            while (HeadingReplacementItem != null && HeadingReplacementItem.ParagraphLevel > CurrentItem.ParagraphLevel)
                            {
                                x++;
                                FreeIndicesBuffer.Add(x);

                                HeadingReplacementItem = this.ReportTree.get(x + 1);
                            }

                            if (FreeIndicesBuffer.Any())
                            {
                                // Folding only happens when at least one item follows the consumed
                                // run.
                                if (x < this.ReportTree.Count() - 1)
                                {
                                    FreeIndices.AddRange(FreeIndicesBuffer);

                                    var HeadingReplacementItem2 = this.ReportTree.get(x+1);

                                    if (HeadingReplacementItem2 != null)
                                    {
                                        // When the item after the run is a level-1 table, the
                                        // heading takes over that table and the table item is
                                        // removed too.
                                        if (CurrentItem.ParagraphLevel == HeadingReplacementItem2.ParagraphLevel)
                                        {
                                            if (HeadingReplacementItem2.IsTableEntity)
                                            {
                                                CurrentItem.SetTable(HeadingReplacementItem2.GetTable());
                                                CurrentItem.SetTableCells(HeadingReplacementItem2.GetTableCells());
                                                CurrentItem.SetTableStyle(HeadingReplacementItem2.GetTableStyle());
                                                x++;
                                                FreeIndices.Add(x);

                                                continue;
                                            }
                                        }
                                    }

                                    // Otherwise the heading takes the table of its first sub-item.
                                    if (HeadingReplacementItem2 == null || !HeadingReplacementItem2.IsTableEntity)
                                    {
                                        CurrentItem.SetTable(NextItem.GetTable());
                                        CurrentItem.SetTableCells(NextItem.GetTableCells());
                                        CurrentItem.SetTableStyle(NextItem.GetTableStyle());
                                    }
                                }
                            }
                        }

                    }

                }

                // Removes from the highest collected index down, so earlier removals do not shift
                // later ones; the indices are collected in ascending order.
                for (int x = FreeIndices.Count; x-- > 0;)
                {
                    ReportTree.RemoveAt(FreeIndices[x]);
                }
            }
        }

        /// <summary>
        /// With no parent, a fresh root node holding an empty item is created and added to the tree
        /// first.
        /// </summary>
        private void BuildReportTree(Node<ReportItem>? Parent, List<ReportItem>? items)
        {
            if (items is not null)
            {
                if (Parent is null)
                {
                    Parent = new Node<ReportItem>(new ReportItem());
                    this.ReportTree.Add(Parent);

                }

                // Each item is built with its whole subtree before it is attached to its parent.
                foreach (var item in items)
                {
                    // Child nodes
                    var Child = new Node<ReportItem>(item, Parent);
                    var ChildItems = this.GetChildItems(item);
                    this.BuildReportTree(Child, ChildItems);

                    // Add item to tree
                    Parent.Add(Child);
                }
            }
        }

        /// <summary>
        /// With a null source, the level-1 items are the roots.
        /// </summary>
        protected virtual List<ReportItem> GetChildItems(ReportItem sourceItem)
        {
            List<ReportItem> result = null;
            if (sourceItem != null)
            {
                var SourceIndex = this.ReportTree.IndexOf(sourceItem);
                var TargetIndex = -1;

                if (SourceIndex >= 0)
                {
                    // The range ends at the next item at or above the source's level; with none
                    // found it runs to the last item.
                    TargetIndex = this.ReportTree.FindIndex(SourceIndex + 1, item => item.ParagraphLevel <= sourceItem.ParagraphLevel);

                    if (TargetIndex < 0)
                    {
                        TargetIndex = this.ReportTree.Count() - 1;
                    }
                }

                if (SourceIndex >= 0 && TargetIndex > SourceIndex)
                {
                    // Take covers TargetIndex - SourceIndex items, which includes the item at
                    // TargetIndex. For example, source 2 and target 5 covers indices 3 to 5.
                    result = this.ReportTree.Skip(SourceIndex + 1).Take(TargetIndex - SourceIndex).Where(item => item.ParagraphLevel == sourceItem.ParagraphLevel + 1).ToList();

                    // Where there are no direct children one level down, items at or above that
                    // level in the range are taken instead.
                    if (!result.Any())
                    {
                        result = this.ReportTree.Skip(SourceIndex + 1).Take(TargetIndex - SourceIndex).Where(item => item.ParagraphLevel <= sourceItem.ParagraphLevel + 1).ToList();
                    }
                }
            }
            else
            {
                result = this.ReportTree.Where(item => item.ParagraphLevel == 1).ToList();
            }
            return result;
        }
    }
}
