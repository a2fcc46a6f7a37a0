/*
 * Provides sort keys, ordering helpers and yes/no checks over tree items of documents and report
 * entries, which the view model can hand out as delegates. Each OrderBy method builds a deferred
 * LINQ ordering whose key selector is created from Instance on first use and stored in a field, so
 * later calls pass the same delegate on. Numeric selectors read a nullable number from each item
 * and fall back to a double from Holders.EmbeddedData when it is missing. The document checks
 * resolve the document behind a tree item and either ask a Holders helper about it or return a
 * stored Int32 compared with zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using GalaSoft.MvvmLight.CommandWpf;
using log4net;
using Microsoft.Win32;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Resolves a report tree node to a nullable int, taken from Holders.DocumentPosition
            /// for the node's document. The node has to yield an item, and the item a document, for
            /// a value to be returned.
            /// </summary>
            internal int? GetDocumentIdForReportNode(Node<ReportItem> node)
            {
                ReportItem item = Holders.Holder36.GetItem(node);
                int? result = default;
                // A node without an item returns the reset result, so callers must handle a
                // missing value.
                if (item == null)
                {
                    Holders.NullableIntResetter.Reset(ref result);
                    return result;
                }
                WpDocument document = Holders.StaticHolder1315.GetDocument(item);
                // An item without a document gives the same reset result as a node without an
                // item, so callers cannot tell these two cases apart.
                if (document is null)
                {
                    Holders.NullableIntResetter.Reset(ref result);
                    return result;
                }
                return Holders.DocumentPosition.GetPosition(document);
            }

            /// <summary>
            /// Each SetAssignmentOption method writes a bool to the item through SelfHolder138; the
            /// bool is true when the Int32 stored at that method's offset is nonzero. The four
            /// methods differ only in that offset.
            /// </summary>
            internal void SetAssignmentOption1(WpDocAssignmentTreeItem item)
            {
                Holders.SelfHolder138.SetValue(item, Holders.EmbeddedData.ReadInt32(129400) != 0);
            }

            internal void SetAssignmentOption2(WpDocAssignmentTreeItem item)
            {
                Holders.SelfHolder138.SetValue(item, Holders.EmbeddedData.ReadInt32(129404) != 0);
            }

            internal void SetAssignmentOption3(WpDocAssignmentTreeItem item)
            {
                Holders.SelfHolder138.SetValue(item, Holders.EmbeddedData.ReadInt32(129408) != 0);
            }

            internal void SetAssignmentOption4(WpDocAssignmentTreeItem item)
            {
                Holders.SelfHolder138.SetValue(item, Holders.EmbeddedData.ReadInt32(129416) != 0);
            }

            /// <summary>
            /// True when the document's default id equals WpDefaultDocumentGuid.SonderpostenBilanz.
            /// </summary>
            internal bool IsSonderpostenBilanzDocument(WpDocTreeItem item)
            {
                Guid? documentGuid = Holders.DocumentDefaultId.GetDefaultDocumentId(Holders.SchedulerHolder.GetDocument(item));
                Guid sonderpostenBilanz = WpDefaultDocumentGuid.SonderpostenBilanz;
                // A document with no default id does not fail the check; the answer comes from a
                // stored flag.
                if (!Holders.NullableHasValue.HasValue(ref documentGuid))
                {
                    return Holders.EmbeddedData.ReadInt32(129420) != 0;
                }
                return Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), sonderpostenBilanz);
            }

            /// <summary>
            /// Compares the document's flag, as 1 or 0, with a stored Int32. If the stored value is
            /// 1, flagged documents pass; if it is 0, unflagged ones do; any other value lets no
            /// document pass.
            /// </summary>
            internal bool IsFlaggedDocument(WpDocTreeItem document)
            {
                if (!object.Equals(Holders.SchedulerHolder.GetDocument(document), Holders.NullEntity.Entity))
                {
                    return (Holders.Singleton12.GetFlag(Holders.SchedulerHolder.GetDocument(document)) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129424);
                }
                // Reached when the tree item's document equals Holders.NullEntity.Entity.
                return Holders.EmbeddedData.ReadInt32(129428) != 0;
            }

            internal bool IsEditingEnabled()
            {
                return Holders.EmbeddedData.ReadInt32(129432) != 0;
            }

            /// <summary>
            /// Ascending order by the amount from GetAmount; OrderBy keeps the input order of items
            /// whose keys are equal, and nothing runs until the result is enumerated.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByAmount(IEnumerable<IWpTreeItem> items)
            {
                // The selector is bound to Instance, not to this object, and is created only when
                // the field is still null.
                return items.OrderBy(AmountAscendingKey ?? (AmountAscendingKey = Instance.GetAmount));
            }

            /// <summary>
            /// Sort key for OrderByAmount.
            /// </summary>
            internal double GetAmount(IWpTreeItem item)
            {
                double? amount = Holders.InstanceHolder06813.GetNumber(item);
                // Items without a number all share one stored fallback, so they sort together, at
                // the position that value takes among the real amounts.
                if (!Holders.NullableHasValue.HasValue(ref amount))
                {
                    return Holders.EmbeddedData.ReadDouble(129436);
                }
                // The number is read a second time, and its value, passed through
                // SentinelSix.Convert, becomes the key.
                amount = Holders.InstanceHolder06813.GetNumber(item);
                return Holders.SentinelSix.Convert(Holders.NullableFallback.GetValueOrDefault(ref amount));
            }

            /// <summary>
            /// Descending order by amount; the key comes from GetAmountForDescendingSort, whose
            /// fallback for items without a number is read from its own offset.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByAmountDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(AmountDescendingKey ?? (AmountDescendingKey = Instance.GetAmountForDescendingSort));
            }

            internal double GetAmountForDescendingSort(IWpTreeItem item)
            {
                double? amount = Holders.InstanceHolder06813.GetNumber(item);
                if (!Holders.NullableHasValue.HasValue(ref amount))
                {
                    return Holders.EmbeddedData.ReadDouble(129444);
                }
                amount = Holders.InstanceHolder06813.GetNumber(item);
                return Holders.SentinelSix.Convert(Holders.NullableFallback.GetValueOrDefault(ref amount));
            }

            /// <summary>
            /// For a real document the answer comes from SingletonHolder173.GetState; otherwise
            /// from a stored flag.
            /// </summary>
            internal bool IsAssignableDocument(WpDocTreeItem document)
            {
                if (!object.Equals(Holders.SchedulerHolder.GetDocument(document), Holders.NullEntity.Entity))
                {
                    return Holders.SingletonHolder173.GetState(Holders.SchedulerHolder.GetDocument(document));
                }
                return Holders.EmbeddedData.ReadInt32(129452) != 0;
            }

            /// <summary>
            /// Ascending order by the index SingletonHolder1132 reports for each item.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByPosition(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderBy(CachedTreeItemRank ?? (CachedTreeItemRank = Instance.GetPosition));
            }

            internal int GetPosition(IWpTreeItem item)
            {
                return Holders.SingletonHolder1132.GetIndex(item);
            }

            /// <summary>
            /// Descending variant of OrderByPosition, with its own cached selector field.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByPositionDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(CachedTreeItemRankB ?? (CachedTreeItemRankB = Instance.GetPositionForDescendingSort));
            }

            internal int GetPositionForDescendingSort(IWpTreeItem item)
            {
                return Holders.SingletonHolder1132.GetIndex(item);
            }

            /// <summary>
            /// Ascending order by the text InstanceHolder10511 returns for each item, compared with
            /// the default string comparer.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByName(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderBy(CachedTreeItemNameA ?? (CachedTreeItemNameA = Instance.GetName));
            }

            internal string GetName(IWpTreeItem item)
            {
                return Holders.InstanceHolder10511.GetText(item);
            }

            internal IOrderedEnumerable<IWpTreeItem> OrderByNameDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(CachedTreeItemNameB ?? (CachedTreeItemNameB = Instance.GetNameForDescendingSort));
            }

            internal string GetNameForDescendingSort(IWpTreeItem item)
            {
                return Holders.InstanceHolder10511.GetText(item);
            }

            /// <summary>
            /// Follows the same path as IsAssignableDocument; only the stored fallback for items
            /// whose document is NullEntity is read from another offset.
            /// </summary>
            internal bool IsDocumentAssignable(WpDocTreeItem document)
            {
                if (!object.Equals(Holders.SchedulerHolder.GetDocument(document), Holders.NullEntity.Entity))
                {
                    return Holders.SingletonHolder173.GetState(Holders.SchedulerHolder.GetDocument(document));
                }
                return Holders.EmbeddedData.ReadInt32(129456) != 0;
            }

            /// <summary>
            /// Returns the level Holders.Ferrel gives the item; none of the orderings here use it.
            /// </summary>
            internal int GetTreeLevel(IWpTreeItem item)
            {
                return Holders.Ferrel.GetLevel(item);
            }

            /// <summary>
            /// Follows the same path as IsAssignableDocument, with its own stored fallback when
            /// there is no document.
            /// </summary>
            internal bool IsDocumentEditable(WpDocTreeItem document)
            {
                if (!object.Equals(Holders.SchedulerHolder.GetDocument(document), Holders.NullEntity.Entity))
                {
                    return Holders.SingletonHolder173.GetState(Holders.SchedulerHolder.GetDocument(document));
                }
                return Holders.EmbeddedData.ReadInt32(129460) != 0;
            }

            /// <summary>
            /// Ascending order by GetValue, which reads the same number as GetAmount but has its
            /// own fallback offset.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByValue(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderBy(CachedTreeItemWeightC ?? (CachedTreeItemWeightC = Instance.GetValue));
            }

            /// <summary>
            /// Missing numbers become a stored double; present ones pass through
            /// SentinelSix.Convert.
            /// </summary>
            internal double GetValue(IWpTreeItem item)
            {
                double? value = Holders.InstanceHolder06813.GetNumber(item);
                if (!Holders.NullableHasValue.HasValue(ref value))
                {
                    return Holders.EmbeddedData.ReadDouble(129464);
                }
                value = Holders.InstanceHolder06813.GetNumber(item);
                return Holders.SentinelSix.Convert(Holders.NullableFallback.GetValueOrDefault(ref value));
            }

            /// <summary>
            /// Descending variant of OrderByValue; its key falls back to a double from yet another
            /// offset.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByValueDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(CachedTreeItemWeightD ?? (CachedTreeItemWeightD = Instance.GetValueForDescendingSort));
            }

            internal double GetValueForDescendingSort(IWpTreeItem item)
            {
                double? value = Holders.InstanceHolder06813.GetNumber(item);
                if (!Holders.NullableHasValue.HasValue(ref value))
                {
                    return Holders.EmbeddedData.ReadDouble(129472);
                }
                value = Holders.InstanceHolder06813.GetNumber(item);
                return Holders.SentinelSix.Convert(Holders.NullableFallback.GetValueOrDefault(ref value));
            }

            /// <summary>
            /// Returns whether the Int32 stored at this offset is nonzero.
            /// </summary>
            internal bool IsCodeFilterMatch(string text)
            {
                return Holders.EmbeddedData.ReadInt32(129480) != 0;
            }

            /// <summary>
            /// Despite its name, this orders by the same SingletonHolder1132 index as
            /// OrderByPosition, not by GetTreeLevel.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByLevel(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderBy(CachedTreeItemRankD ?? (CachedTreeItemRankD = Instance.GetLevel));
            }

            internal int GetLevel(IWpTreeItem item)
            {
                return Holders.SingletonHolder1132.GetIndex(item);
            }

            /// <summary>
            /// Descending counterpart of OrderByLevel, also keyed on the SingletonHolder1132 index.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByLevelDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(CachedTreeItemRankE ?? (CachedTreeItemRankE = Instance.GetLevelForDescendingSort));
            }

            internal int GetLevelForDescendingSort(IWpTreeItem item)
            {
                return Holders.SingletonHolder1132.GetIndex(item);
            }

            /// <summary>
            /// Same shape as IsCodeFilterMatch, reading the stored Int32 at its own offset.
            /// </summary>
            internal bool IsPositionFilterMatch(string text)
            {
                return Holders.EmbeddedData.ReadInt32(129484) != 0;
            }

            /// <summary>
            /// Orders by the same InstanceHolder10511 text as OrderByName, through a separately
            /// cached selector.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByInlineName(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderBy(CachedTreeItemNameC ?? (CachedTreeItemNameC = Instance.GetInlineName));
            }

            internal string GetInlineName(IWpTreeItem item)
            {
                return Holders.InstanceHolder10511.GetText(item);
            }

            /// <summary>
            /// Descending counterpart of OrderByInlineName.
            /// </summary>
            internal IOrderedEnumerable<IWpTreeItem> OrderByInlineNameDescending(IEnumerable<IWpTreeItem> items)
            {
                return items.OrderByDescending(CachedTreeItemNameD ?? (CachedTreeItemNameD = Instance.GetInlineNameForDescendingSort));
            }

            internal string GetInlineNameForDescendingSort(IWpTreeItem item)
            {
                return Holders.InstanceHolder10511.GetText(item);
            }

            /// <summary>
            /// Result is the stored Int32 at this offset compared with zero.
            /// </summary>
            internal bool IsTextFilterMatch(string text)
            {
                return Holders.EmbeddedData.ReadInt32(129488) != 0;
            }

            /// <summary>
            /// Unlike the other document checks, this one does not compare with NullEntity first;
            /// it asks Singleton12 for the document's flag straight away.
            /// </summary>
            internal bool HasDocumentFlag(WpDocTreeItem item)
            {
                // Only when that first flag is set does the answer come from InstanceHolder017.
                if (Holders.Singleton12.GetFlag(Holders.SchedulerHolder.GetDocument(item)))
                {
                    return Holders.InstanceHolder017.GetFlag(Holders.SchedulerHolder.GetDocument(item));
                }
                // Documents without the Singleton12 flag get the stored flag instead.
                return Holders.EmbeddedData.ReadInt32(129492) != 0;
            }
        }
    }
}
