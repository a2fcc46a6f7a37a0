using GarlaLio.DataAccess;
using Models.ViewModels;
using ReportGenerator.ReportModels.SearchModels;
using Utilities.Essentials.Extension;
using Models.Entities;
using Models.ViewModels.WpDocuments;
using Interface.Constants;
using DataAccess.Repository.DbAttributes;
using System.Text;
using Constants = GarlaLio.Interface.Constants;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using Microsoft.Win32;
using DocumentFormat.OpenXml;
using GarlaLio.DataAccess.DataModels.Utils;
using V = DocumentFormat.OpenXml.Vml;
using GarlaLio.Helpers;
using WpResources.WpSoft.Labels;
using Holders;
using Newtonsoft.Json;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using LinqToDB;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    // Kept out of the build: nothing calls these members; they need a report-item model and helpers that exist
    // nowhere (ReportItem(vm, doc, level, sumLevel), ReportItem.CreateReportItem/ParagraphLevel/SetTable*/Goal/Result/
    // MeasureName/EKNachVorVorjahr, Report.ReportHierarchy/ReportCollection, AddReportItemAsChild, RemoveNode, Node<>/SimpleTree<>,
    // WpDocument.Value/Memo/Stufe/PositionNumber/Wp_Guid/DocumentGuid/TotalImpuestos, WpSoftDatabase.DolAmendments,
    // WpDocumentMeasureManager, WpDocumentStatusesEnum, CalculatedValue.IsNew/CurrentValue, Jahresabschluss.JahresabschlussHgbSchema).
    public partial class AbstractReportViewModel
    {
		public SimpleTree<ReportItem> ReportTree = new SimpleTree<ReportItem>();

		private void AddDocumentItem(int level, int sumLevel, WpDocument singleDocument)
		{
			if (singleDocument != null)
			{
				// Both levels are shifted one deeper, so the document sits below the level the
				// caller passes in.
				ReportItem item = new ReportItem(this, singleDocument, level + 1, sumLevel + 1);
				AddReportItemAsChild(item);
			}
			return;
		}

		protected void AddVirtualPosition(string virtualPosition, int level, int sumLevel)
		{
			// Goes straight into the report hierarchy and not through AddReportItemAsChild, and
			// both year amounts are cleared so the heading shows no figures.
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			if (item != null)
			{
				item.VjBestand = null;
				item.GjBestand = null;
				Report.ReportHierarchy.AddChild(item);
			}
			return;
		}

		/// <summary>
		/// Index 0 holds the current year and index 1 the prior year; the array needs at least two
		/// elements.
		/// </summary>
		protected void AddVirtualSum(string virtualPosition, int level, int sumLevel, double?[] currentSum)
		{
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			item.GjBestand = currentSum[0];
			item.VjBestand = currentSum[1];
			AddReportItemAsChild(item);
		}

		protected void AddVirtualSum(string virtualPosition, int level, int sumLevel, double[] currentSum)
		{
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			item.GjBestand = currentSum[0];
			item.VjBestand = currentSum[1];
			AddReportItemAsChild(item);
		}

		protected void AddRegularSum(ReportItem reportItem, int level, int sumLevel)
		{
			// A sum row is added only when at least one of the two aggregates has a value;
			// otherwise nothing is added.
			bool v = reportItem.aggregierungFürNegativeAktivUndPassivPositionen.HasValue || reportItem.aggregierungFürNegativePassivPositionen.HasValue;
			if (v)
			{
				ReportItem item = new ReportItem(this, "", level, sumLevel);
				// The negative-liability aggregate goes into the prior-year column and the
				// combined aggregate into the current-year column.
				item.VjBestand = reportItem.aggregierungFürNegativePassivPositionen;
				item.GjBestand = reportItem.aggregierungFürNegativeAktivUndPassivPositionen;
				AddReportItemAsChild(item);
			}
			return;
		}

		protected void FilterEmptyNodes()
		{
			var _list = this.DocumentDictionary.Where(kvp => kvp.Key.Mapping.Equals("Vermerk"))
				.ToList();
			foreach (var kvp in _list)
			{
				// Throws if a "Vermerk" document has no WpDefaultDocumentId.
				RemoveNode(kvp.Key.WpDefaultDocumentId.Value);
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
    

        /// <summary>
        /// Lays out one level of the report tree: it orders the rows, pairs rows with a following
        /// total row, then spreads two rounded value columns over the rows and recurses into
        /// children with each row's own results as their totals.
        /// </summary>
        private void LayoutNodeRange(IList<Node<ReportItem>> nodes, double? firstTotal, double? secondTotal, int depth)
        {
            if (nodes == null) return;

            depth += EmbeddedData.ReadInt32(22504);

            // Sum of the first column over the rows that have a value, used with firstTotal to
            // find how much rounding remainder this level must absorb.
            double firstSum = nodes
                .Where(node => DelegateCache.Instance.NodeHasValue(node))
                .Sum(node => DelegateCache.Instance.NodeAmount(node));
            double firstRest = EmbeddedData.ReadDouble(22508);
            // The remainder is sum minus total only when a total is given, as at the top level or
            // when the parent produced a value; otherwise the preset starting remainder stays.
            if (NullableHasValue.HasValue(ref firstTotal))
            {
                firstRest = firstSum - NullableFallback.GetValueOrDefault(ref firstTotal);
            }

            // The second column repeats the same remainder set-up, using the amount check and the
            // average value per row.
            double secondSum = nodes
                .Where(node => DelegateCache.Instance.NodeHasAmount(node))
                .Sum(node => DelegateCache.Instance.ComputeAverageValue(node));
            double secondRest = EmbeddedData.ReadDouble(22516);
            if (NullableHasValue.HasValue(ref secondTotal))
            {
                secondRest = secondSum - NullableFallback.GetValueOrDefault(ref secondTotal);
            }

            double? value;
            List<Node<ReportItem>> ordered = StaticHolder039.Call();

            // First pass: builds the ordered list of rows from the input list.
            for (int index = EmbeddedData.ReadInt32(22532); index < CollectionCounter.GetCount(nodes); index += EmbeddedData.ReadInt32(22564))
            {
                var rowValues = new RowValues();
                Node<ReportItem> node = IndexedItemReader.GetItem(nodes, index);
                Node<ReportItem> mergedNode = null;
                // The row's threshold decides where it is inserted in the ordered list through
                // IsAboveThreshold.
                rowValues.Threshold = SingletonHolder0446.Invoke(Holder36.Invoke(node));

                if (index < CollectionCounter.GetCount(nodes) - EmbeddedData.ReadInt32(22536))
                {
                    Node<ReportItem> next = IndexedItemReader.GetItem(nodes, index + EmbeddedData.ReadInt32(22540));
                    var nodeKey = Holder36.Invoke(node);
                    var nextKey = Holder36.Invoke(next);
                    // A row is paired with the next row only when that row is a total, sits in the
                    // same grid and passes the extra check on its key.
                    if (nodeKey != null && nextKey != null
                        && ItemIsTotalCheck.Invoke(nextKey)
                        && GridRegistry.Invoke(nextKey) == GridRegistry.Invoke(nodeKey)
                        && string.IsNullOrEmpty(InstanceHolder07413.Invoke(nextKey)))
                    {
                        value = SingletonHolder0446.Invoke(nodeKey);
                        // Pairing also needs the first column empty on this row but present on the
                        // total, and the same for the second column; a row that already carries
                        // its own values stays unpaired.
                        if (!NullableHasValue.HasValue(ref value))
                        {
                            value = SingletonHolder0446.Invoke(nextKey);
                            if (NullableHasValue.HasValue(ref value))
                            {
                                value = StaticHolder12.Invoke(nodeKey);
                                if (!NullableHasValue.HasValue(ref value))
                                {
                                    value = StaticHolder12.Invoke(nextKey);
                                    if (NullableHasValue.HasValue(ref value))
                                    {
                                        mergedNode = next;
                                        // The total row is consumed here, so the loop step must
                                        // not visit it again as a row of its own.
                                        index += EmbeddedData.ReadInt32(22544);
                                        // A row without a threshold takes the threshold of its
                                        // total so the pair sorts as one.
                                        if (!NullableHasValue.HasValue(ref rowValues.Threshold))
                                        {
                                            rowValues.Threshold = SingletonHolder0446.Invoke(nextKey);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Finds the insertion point from the rows already ordered; the row goes in after
                // the found position, or at the end when that position is near the end of the
                // list.
                int found = ListIndexFinder.FindIndex(ordered, new Predicate<Node<ReportItem>>(rowValues.IsAboveThreshold));
                int insertAt = found + EmbeddedData.ReadInt32(22548);
                if (found < CollectionCounter.GetCount(ordered) - EmbeddedData.ReadInt32(22552))
                {
                    ListInserter.Insert(ordered, insertAt, node);
                }
                else
                {
                    ListAdder.Add(ordered, node);
                }

                // The paired total is inserted right after its row so that the pair stays adjacent
                // in the ordered list.
                if (mergedNode != null)
                {
                    int previous = insertAt;
                    insertAt = previous + EmbeddedData.ReadInt32(22556);
                    if (previous < CollectionCounter.GetCount(ordered) - EmbeddedData.ReadInt32(22560))
                    {
                        ListInserter.Insert(ordered, insertAt, mergedNode);
                    }
                    else
                    {
                        ListAdder.Add(ordered, mergedNode);
                    }
                }
            }

            // Second pass: walks the ordered list and writes the rounded values.
            double? firstValue = null;
            double? secondValue = null;
            int position = EmbeddedData.ReadInt32(22568);
            while (position < CollectionCounter.GetCount(ordered))
            {
                // Both values are cleared for each row so that a row without data never inherits
                // the previous row's result.
                DoubleNullableResetHelper.Clear(ref firstValue);
                DoubleNullableResetHelper.Clear(ref secondValue);

                Node<ReportItem> current = ListItemReader.GetItem(ordered, position);
                // When a row is paired with its total, the values are written to the total row and
                // the row itself is skipped.
                Node<ReportItem> target = current;

                if (position < CollectionCounter.GetCount(nodes) - EmbeddedData.ReadInt32(22572))
                {
                    Node<ReportItem> following = ListItemReader.GetItem(ordered, position + EmbeddedData.ReadInt32(22576));
                    var currentKey = Holder36.Invoke(current);
                    var followingKey = Holder36.Invoke(following);
                    if (currentKey != null && followingKey != null
                        && ItemIsTotalCheck.Invoke(followingKey)
                        && GridRegistry.Invoke(followingKey) == GridRegistry.Invoke(currentKey)
                        && string.IsNullOrEmpty(InstanceHolder07413.Invoke(followingKey)))
                    {
                        value = SingletonHolder0446.Invoke(currentKey);
                        if (!NullableHasValue.HasValue(ref value))
                        {
                            value = SingletonHolder0446.Invoke(followingKey);
                            if (NullableHasValue.HasValue(ref value))
                            {
                                value = StaticHolder12.Invoke(currentKey);
                                if (!NullableHasValue.HasValue(ref value))
                                {
                                    value = StaticHolder12.Invoke(followingKey);
                                    if (NullableHasValue.HasValue(ref value))
                                    {
                                        target = following;
                                        position += EmbeddedData.ReadInt32(22580);
                                    }
                                }
                            }
                        }
                    }
                }

                if (target != null)
                {
                    var targetKey = Holder36.Invoke(target);
                    // Rows for which either of these two checks holds receive no values and are
                    // not descended into.
                    if (targetKey != null && !InstanceHolder164.Invoke(targetKey) && !InstanceHolder0738.Invoke(targetKey))
                    {
                        value = SingletonHolder0446.Invoke(targetKey);
                        if (NullableHasValue.HasValue(ref value))
                        {
                            if (!Eyelet.Invoke(targetKey))
                            {
                                value = SingletonHolder0446.Invoke(targetKey);
                                // When the row's value exceeds the remaining remainder by more
                                // than the limit, this row absorbs the whole remainder: its
                                // rounded share minus the remainder, after which the remainder is
                                // reset. For example, a share rounding to 10 with a remainder of
                                // 0.3 gives 9.7.
                                if (SentinelSix.Call(NullableFallback.GetValueOrDefault(ref value)) - SentinelSix.Call(firstRest) > EmbeddedData.ReadDouble(22584))
                                {
                                    value = SingletonHolder0446.Invoke(targetKey);
                                    EdgeList.Call(ref firstValue, MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22592), EmbeddedData.ReadInt32(22600), (MidpointRounding)EmbeddedData.ReadInt32(22604)) - firstRest);
                                    firstRest = EmbeddedData.ReadDouble(22608);
                                }
                                else
                                {
                                    // Otherwise the row gets the preset value and the remainder
                                    // shrinks by the row's rounded share, so the remainder passes
                                    // on to a later, larger row.
                                    EdgeList.Call(ref firstValue, EmbeddedData.ReadDouble(22616));
                                    value = SingletonHolder0446.Invoke(targetKey);
                                    firstRest -= MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22624), EmbeddedData.ReadInt32(22632), (MidpointRounding)EmbeddedData.ReadInt32(22636));
                                }
                            }
                            else
                            {
                                // Rows for which this check holds take the plain rounded share and
                                // leave the remainder unchanged.
                                value = SingletonHolder0446.Invoke(targetKey);
                                EdgeList.Call(ref firstValue, MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22640), EmbeddedData.ReadInt32(22648), (MidpointRounding)EmbeddedData.ReadInt32(22652)));
                            }
                        }

                        // The second column follows the same three cases with its own remainder.
                        value = StaticHolder12.Invoke(targetKey);
                        if (NullableHasValue.HasValue(ref value))
                        {
                            if (!Eyelet.Invoke(targetKey))
                            {
                                value = StaticHolder12.Invoke(targetKey);
                                if (SentinelSix.Call(NullableFallback.GetValueOrDefault(ref value)) - SentinelSix.Call(secondRest) > EmbeddedData.ReadDouble(22656))
                                {
                                    value = StaticHolder12.Invoke(targetKey);
                                    EdgeList.Call(ref secondValue, MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22664), EmbeddedData.ReadInt32(22672), (MidpointRounding)EmbeddedData.ReadInt32(22676)) - secondRest);
                                    secondRest = EmbeddedData.ReadDouble(22680);
                                }
                                else
                                {
                                    EdgeList.Call(ref secondValue, EmbeddedData.ReadDouble(22688));
                                    value = StaticHolder12.Invoke(targetKey);
                                    secondRest -= MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22696), EmbeddedData.ReadInt32(22704), (MidpointRounding)EmbeddedData.ReadInt32(22708));
                                }
                            }
                            else
                            {
                                value = StaticHolder12.Invoke(targetKey);
                                EdgeList.Call(ref secondValue, MidpointRounder.Round(NullableFallback.GetValueOrDefault(ref value) / EmbeddedData.ReadDouble(22712), EmbeddedData.ReadInt32(22720), (MidpointRounding)EmbeddedData.ReadInt32(22724)));
                            }
                        }

                        // A column is written to the row only when a value came out, and each
                        // write also sets the flag that goes with it.
                        if (NullableHasValue.HasValue(ref firstValue))
                        {
                            InstanceHolder12910.Invoke(targetKey, firstValue);
                            StaticHolder0713.Invoke(targetKey, EmbeddedData.ReadInt32(22728) != 0);
                        }

                        if (NullableHasValue.HasValue(ref secondValue))
                        {
                            SingletonSlot41.Invoke(targetKey, secondValue);
                            InstanceHolder0206.Invoke(targetKey, EmbeddedData.ReadInt32(22732) != 0);
                        }

                        // Children are laid out with this row's computed values as their totals,
                        // so each level's rounding matches its parent; null values leave the
                        // children's preset remainders in place.
                        if (ChildrenHolder.Invoke(current) != null)
                        {
                            LayoutNodeRange(ChildrenHolder.Invoke(current), firstValue, secondValue, depth);
                        }
                    }
                }

                // Moves past the current row; a paired total was already skipped above.
                position += EmbeddedData.ReadInt32(22736);
            }
        }

        /// <summary>
        ///     Loads out the tree.
        /// </summary>
        public void LoadTree()
        {
            // Loads the items for the current report item and builds the tree from the root.
            List<ReportItem> items = SharedHolder1282.Invoke(this, ReportItemHolder.CurrentReportItem);
            BuildReportTree(null, items);
        }
    

		/// <summary>
		/// Re-adds visible documents missing from ReportTree, grouped under their parent and
		/// wrapped in any ancestor groups that are also absent, then merges them via
		/// IntegrateNodes.
		/// </summary>
		public void ReintegrateInvisibleItems()
		{
			var reportItems = this.GetReportItems();
			var itemIdsInReportTree = reportItems.Where(x => x.WpDocumentId != null).Select(x => x.WpDocumentId!.Value).Distinct();
			// Visible != false keeps documents whose Visible is null. A null AllCurrentWpDocuments
			// ends the method with nothing added.
			var currentDocs = AllCurrentWpDocuments?.Where(p => p.Visible != false && !itemIdsInReportTree.Contains(p.Id)).OrderBy(p => p.ParentId);
			if (currentDocs == null)
				return;

			var dict = new Dictionary<Guid, List<WpDocument>>();

			foreach (var wpDocument in currentDocs)
			{
				List<WpDocument>? list;

				// Documents without a parent share the Guid.Empty bucket; that bucket is only kept
				// when some document has Guid.Empty as its Id.
				if (dict.TryGetValue(wpDocument.ParentId ?? Guid.Empty, out list))
				{
					list.Add(wpDocument);
				}
				else
				{
					list = new();

					list.Add(wpDocument);
				}

				// The sibling list is re-sorted by SortIndex after every insert so children are
				// added in display order.
				dict[wpDocument.ParentId ?? Guid.Empty] = list.OrderBy(t => t.SortIndex).ToList();
			}

			var dictTree = new Dictionary<Guid, Node<ReportItem>>();

			foreach (var dicItem in dict)
			{
				var parentId = dicItem.Key;
				var parent = AllCurrentWpDocuments?.FirstOrDefault(t => t.Id == parentId);
				if (parent == null)
					continue;

				var node = new Node<ReportItem>(GetReportItemFromParent(parent, StringResources.ItemDisplayMode_ShowInvisible, StringResources.ItemDisplayMode_ShowAll));

				List<WpDocument> collectionToAdd = dicItem.Value;
				foreach (var wpDocument in collectionToAdd)
				{
					var itemToAdd = new Node<ReportItem>(GetReportItemFromParent(wpDocument, StringResources.ItemDisplayMode_ShowInvisible, StringResources.ItemDisplayMode_ShowAll), node);
					node.AddChild(itemToAdd);
				}

				Guid? ancestorId = parentId;
				var ancestors = new Queue<WpDocument>();
				// Climbs the parent chain until an ancestor already in the tree is found; absent
				// ancestors are queued nearest first.
				while (ancestorId.HasValue)
				{
					parent = AllCurrentWpDocuments.FirstOrDefault(t => t.Id == ancestorId);
					var existingItem = GetReportItems().FirstOrDefault(t => t.WpDocumentId == ancestorId);
					if (existingItem == null)
					{
						ancestorId = parent?.ParentId;
						if (parent != null)
							ancestors.Enqueue(parent);
					}
					else
					{
						// The node is later keyed by the nearest ancestor already in the tree, so
						// IntegrateNodes can attach it there.
						parentId = ancestorId.GetValueOrDefault();
						if (ancestors.Any())
							ancestors.Enqueue(parent);
						ancestorId = null;
					}
				}

				if (ancestors.Any())
				{
					var ancestorArray = ancestors.ToArray();
					Node<ReportItem> previous = null;
					for (var i = 0; i < ancestorArray.Length; i++)
					{
						// Index 0 is the direct parent, already represented by node; each later
						// ancestor wraps the previous node.
						if (i == 0)
						{
							previous = node;
						}
						else
						{
							// Display mode values drop by one per level, e.g. the grandparent (i =
							// 1) gets ShowInvisible - 1.
							var ancestorNode = new Node<ReportItem>(GetReportItemFromParent(ancestorArray[i], StringResources.ItemDisplayMode_ShowInvisible - i, StringResources.ItemDisplayMode_ShowAll - i));
							ancestorNode.AddChild(previous);
							node = ancestorNode;
							previous = ancestorNode;
						}
					}
				}

				dictTree.Add(parentId, node);
			}

			IntegrateNodes(ReportTree.Root, dictTree);
		}

        protected void CorrectTeurValues()
		{
			if (IsThreeColumns)
			{
				foreach (ReportItem ri in GetReportItems())
				{
					if (ri.TeurNeighbour1 != null)
					{
						// Three-column layouts spread each neighbour value evenly, e.g. 10 becomes
						// 3.33.
						ri.TeurNeighbour1 = (ri.TeurNeighbour1 / 3).Round(2);
						ri.IsFirstInTripleGroup = ri.TeurNeighbour1 != null;
					}
					if (ri.TeurNeighbour2 != null)
					{
						ri.TeurNeighbour2 = (ri.TeurNeighbour2 / 3).Round(2);
						ri.IsFirstInTripleGroup = ri.TeurNeighbour2 != null;
					}
				}
			}
			else
			{
				PrepareTeurNeighbours();
				var lastRi = GetReportItems().LastOrDefault(x => x.ReportItemType != ReportItemType.DownGroup);
				var teurN1L = 0.0;
				var teurN2L = 0.0;
				if (lastRi is { TeurNeighbour1: not null })
				{
					// The last non-DownGroup item's values are halved for two columns, e.g. 5.005
					// becomes 2.5 or 2.51 depending on its binary value.
					teurN1L = Math.Round(lastRi.TeurNeighbour1.Value / 2, 2, MidpointRounding.AwayFromZero);
				}
				if (lastRi is { TeurNeighbour2: not null })
				{
					teurN2L = Math.Round(lastRi.TeurNeighbour2.Value / 2, 2, MidpointRounding.AwayFromZero);
				}

				var listOfGroups = new List<List<Node<ReportItem>>>();
				
				List<Node<ReportItem>> currentValues = default;

				for (int i = 0; i < ReportTree.Root.Children.Count; i++)
				{
					var currentValue = ReportTree.Root.Children[i];
					// A same-neighbour-type item that is not a group head starts a new group; a
					// group head or the last child closes the current one.
					if (i == 0 || (currentValue.GetData() != null && currentValue.GetData().IsSameNeighbourType && !currentValue.GetData().IsTreeGroupHead))
					{
						currentValues = new List<Node<ReportItem>>();
					}
					currentValues.Add(currentValue);

					if (i == ReportTree.Root.Children.Count - 1 || currentValue.GetData().IsTreeGroupHead)
					{
						listOfGroups.Add(currentValues);
					}
				}

				foreach (var lOG in listOfGroups)
				{
					LayoutNodeRange(lOG, teurN1L, teurN2L, 0);
				}
			}

		}
    

        protected void FillWithZeros()
        {
            if (ReportItems != null)
            {
                foreach (ReportItem item in ReportItems)
                {
                    // Only items that have at least one equity figure get zeros; items with both
                    // figures null stay null.
                    if (item.EKNachVorVorjahr != null || item.EKVorjahrVorVorjahr != null)
                    {
                        if (item.EKNachVorVorjahr == null)
                        {
                            item.EKNachVorVorjahr = 0;
                        }

                        if (item.EKVorjahrVorVorjahr == null)
                        {
                            item.EKVorjahrVorVorjahr = 0;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Collects the documents for a report section, each kept once in position order. If the
        /// filter matches nothing in DocumentDictionary, it falls back to
        /// UnfilteredDocumentDictionary and takes the deepest level under each parent instead.
        /// </summary>
        protected List<WpDocument> GetAllCorrespondingPositions(Func<KeyValuePair<WpDocument, List<WpDocument>>, bool> documentFilter)
        {
            var finalList = new List<WpDocument>();
            var filteredDocumentList = DocumentDictionary
                .Where(documentFilter)
                .Select(d => d.Key)
                .OrderBy(d => d.PositionNumber)
                .ToList();

            if (filteredDocumentList.Any())
            {
                foreach (var document in filteredDocumentList)
                {
                    var currentDocument = document;

                    var list = DocumentDictionary
                        .Where(d => d.Key.Stufe == currentDocument.Stufe
                                    && d.Key.DocumentLevels == currentDocument.DocumentLevels
                                    && d.Key.DocumentSubLevels == currentDocument.DocumentSubLevels)
                        .Select(d => d.Key)
                        .OrderBy(d => d.PositionNumber)
                        .ToList();

                    list.Add(currentDocument);

                    foreach (var item in list)
                    {
                        // Contains keeps each document once even though groups overlap and the
                        // current document is added again; documents without a name are skipped.
                        if (!finalList.Contains(item) && !string.IsNullOrEmpty(item.Name))
                        {
                            finalList.Add(item);
                        }
                    }
                }
            }
            else
            {
                // The filter is evaluated against the unfiltered dictionary, but the results below
                // are still taken from DocumentDictionary.
                var unfilteredList = UnfilteredDocumentDictionary
                    .Where(documentFilter)
                    .OrderBy(d => d.Key.PositionNumber)
                    .ToList();

                var numList = unfilteredList
                    .Select(d => d.Key.NumberPara)
                    .Distinct();

                foreach (var parentId in numList)
                {

                    // Each parentId comes from unfilteredList, so this group is never empty and
                    // Max does not throw.
                    var maxPosition = unfilteredList
                        .Where(d => d.Key.NumberPara == parentId)
                        .Max(d => d.Key.Stufe);

                    var maxDocList = DocumentDictionary
                        .Where(d => d.Key.NumberPara == parentId && d.Key.Stufe == maxPosition)
                        .Select(d => d.Key)
                        .OrderBy(d => d.PositionNumber)
                        .ToList();

                    maxDocList.ForEach(NotifyDocumentChanged);

                    // Unlike the first branch, this path adds documents without the name check or
                    // duplicate check.
                    finalList.AddRange(maxDocList);
                }
            }

            return finalList;
        }
    

        protected void UpdateCalculatedItem(WpSoftDatabase db, int valueType, double? currentValue, double? _previousValue)
        {
            var calculatedItem = db.CalculatedValues.FirstOrDefault(x => x.JahresabschlussId == Jahresabschluss.Id && x.ValueType == valueType);

            if (calculatedItem == null)
            {
                // With both values null and no stored row there is nothing to keep, so no row is
                // created.
                if (!currentValue.HasValue && !_previousValue.HasValue)
                {
                    return;
                }

                // IsNew marks a row that is not yet in the database, so Save can tell it apart
                // from an existing one.
                calculatedItem = new CalculatedValue
                {
                    ValueType = valueType,
                    JahresabschlussId = Jahresabschluss.Id,
                    IsNew = true
                };
            }

            // A null current value removes the stored row even when a previous value was given, so
            // a previous value alone is never kept.
            if (currentValue == null)
            {
                db.Delete(calculatedItem);
                return;
            }
            calculatedItem.CurrentValue = currentValue.Value;
            calculatedItem.PreviousValue = _previousValue;
            db.Save(calculatedItem);
        }

        protected string GetFullNumbering(int level, List<int> _fullNumbering, ReportItem item)
        {
            var fullNumbering = new StringBuilder();
            for (var i = 0; i < _fullNumbering.Count; i += 1)
            {
                var n = GetNumberingAdditionByLevel(i, _fullNumbering[i], item);
                if (string.IsNullOrEmpty(n))
                {
                    continue;
                }
                // Entries made only of a separator, or empty, add nothing to the joined number.
                if (!n.Equals(")") &&
                    !n.Equals(".") &&
                    !n.Equals(":"))
                {
                    fullNumbering.Append(n);
                }
            }
            return fullNumbering.ToString();
        }
    

        /// <summary>
        /// Adds one row per document and recurses into its children, ordered by ID, one level
        /// deeper. A null document adds nothing.
        /// </summary>
        protected void AddIndividualReportItem(WpSoftDatabase db, WpDocument parentDocument, Int32 level, Int32 sumLevel, Boolean invertValues)
        {
            Double? amount1 = null, amount2 = null;
            if (parentDocument != null)
            {
                IEnumerable<WpDocumentValue> docValues = documentValues.Where(dv => dv.DocumentID == parentDocument.ID);
                if (parentDocument.HasValues)
                {
                    // Rows for documents with values take sumLevel + 1, one deeper than the
                    // grouping rows built below.
                    ReportItem reportItem = ReportItem.CreateReportItem(this, parentDocument, level, sumLevel + 1);
                    // Inversion applies to the row's own amounts and withholding only; amounts
                    // filled from linked rows or documents are added unchanged.
                    amount1 = invertValues ? reportItem.Amount1 * -1.0 : reportItem.Amount1;
                    amount2 = invertValues ? reportItem.Amount2 * -1.0 : reportItem.Amount2;
                    if (parentDocument.HasWithholding)
                    {
                        // A missing first amount falls back to the document's own withholding, and
                        // a null withholding becomes zero here, so the first amount is always set
                        // on this path.
                        if (!amount1.HasValue)
                            amount1 = invertValues ? (double)(parentDocument.Withholding.GetValueOrDefault() * Decimal.MinusOne) : (double)parentDocument.Withholding.GetValueOrDefault();
                        if (!amount2.HasValue)
                        {
                            WpDocument percepcionDGRDocument = parentDocument.PercepcionDGRDocument;
                            if (percepcionDGRDocument != null && percepcionDGRDocument.HasWithholding)
                                amount2 = invertValues ? Convert.ToDouble(percepcionDGRDocument.Withholding * -1) : (double)percepcionDGRDocument.Withholding.GetValueOrDefault();
                        }
                    }
                    else
                    {
                        foreach (WpDocumentValue documentValue in docValues.Where(dv => dv.ValueID.HasValue))
                        {
                            // A linked document that already has a report row supplies its amounts
                            // and the loop moves on; only an unreported link is read from the raw
                            // document.
                            ReportItem reportItem2 = Report.ReportItems.FirstOrDefault(ri => ri.DocumentID == documentValue.ValueID);
                            if (reportItem2 != null && (reportItem2.Amount1.HasValue || reportItem2.Amount2.HasValue))
                            {
                                // Each amount is taken from the first source that has one; once
                                // set, later linked values do not add to it despite the summing
                                // form.
                                if (!amount1.HasValue && reportItem2.Amount1.HasValue)
                                    amount1 = amount1.GetValueOrDefault() + reportItem2.Amount1.GetValueOrDefault();
                                if (!amount2.HasValue && reportItem2.Amount2.HasValue)
                                    amount2 = amount2.GetValueOrDefault() + reportItem2.Amount2.GetValueOrDefault();
                                continue;
                            }
                            WpDocument wpDocument = CurrentWpDocuments.FirstOrDefault(d => d.ID == documentValue.ValueID);
                            if (wpDocument != null)
                            {
                                WpDocument pd = wpDocument.PercepcionDGRDocument;
                                if (pd == null && wpDocument.HasValues)
                                {
                                    // With no linked perception document, the second amount is
                                    // looked up one level deeper, from the perception documents of
                                    // the values' own linked documents.
                                    foreach (WpDocumentValue nestedValue in documentValues.Where(dv => dv.DocumentID == wpDocument.ID))
                                    {
                                        WpDocument nestedDocument = CurrentWpDocuments.FirstOrDefault(d => d.ID == nestedValue.ValueID);
                                        if (nestedDocument != null)
                                        {
                                            WpDocument nestedPd = nestedDocument.PercepcionDGRDocument;
                                            if (nestedPd != null && !amount2.HasValue && nestedPd.Amount.HasValue)
                                                amount2 = amount2.GetValueOrDefault() + nestedPd.Amount.GetValueOrDefault();
                                        }
                                    }
                                }
                                if (!amount1.HasValue && wpDocument.Amount.HasValue)
                                    amount1 = amount1.GetValueOrDefault() + wpDocument.Amount.GetValueOrDefault();
                                if (!amount2.HasValue && pd != null && pd.Amount.HasValue)
                                    amount2 = amount2.GetValueOrDefault() + pd.Amount.GetValueOrDefault();
                            }
                        }
                    }
                    reportItem.Amount1 = amount1;
                    reportItem.Amount2 = amount2;
                    // A document with values is a leaf: its children are never visited.
                    Report.ReportItems.Add(reportItem);
                    return;
                }
                List<WpDocument> list = CurrentWpDocuments.Where(cd => cd.ParentID == parentDocument.ID).OrderBy(cd => cd.ID).ToList();
                // Only a document with tax or included-value totals, a child with values, or a
                // code matching both markers while a group row exists gets a row; anything else is
                // dropped along with its whole subtree.
                if (!parentDocument.TotalImpuestos.HasValue && !parentDocument.TotalValoresIncluidos.HasValue && !list.Any(cd => cd.HasValues)
                    && (String.IsNullOrEmpty(parentDocument.Code)
                        || !parentDocument.Code.ToUpper().Contains(StringPool.ReadPackedString(96902))
                        || !parentDocument.Code.ToUpper().Contains(StringPool.ReadPackedString(96931))
                        || !Report.ReportItems.Any(ri => ri.IsGroup)))
                    return;
                ReportItem reportItem3 = ReportItem.CreateReportItem(this, parentDocument, level, sumLevel);
                if (list.Any())
                {
                    // A parent with children shows no amounts of its own; its figures come from
                    // the children.
                    reportItem3.Amount1 = null;
                    reportItem3.Amount2 = null;
                }
                else if (invertValues)
                {
                    if (reportItem3.Amount1.HasValue)
                        reportItem3.Amount1 = reportItem3.Amount1.GetValueOrDefault() * -1.0;
                    if (reportItem3.Amount2.HasValue)
                        reportItem3.Amount2 = reportItem3.Amount2.GetValueOrDefault() * -1.0;
                }
                Report.ReportItems.Add(reportItem3);
                foreach (WpDocument doc in list)
                    this.AddIndividualReportItem(db, doc, level + 1, sumLevel + 1, invertValues);
                // Only groups with two or more children get a summary row. It is built from the
                // parent row before the parent's amounts are cleared again.
                if (list.Count > 1)
                {
                    this.AddSumReportItem(reportItem3, reportItem3.Level, reportItem3.SumLevel);
                    reportItem3.Amount1 = null;
                    reportItem3.Amount2 = null;
                }
            }
        }
    

        /// <summary>
        /// Each flag is true only when its setting is greater than zero.
        /// </summary>
        protected ReportItem GetSumItem(string documentName, int level, int sumLevel)
        {
            ///create a sum item
            var sumItem = new ReportItem();
            sumItem.Level = level;
            sumItem.SumLevel = sumLevel;
            sumItem.DocumentName = documentName;
            sumItem.MaxDetailByGroup = MaxDetailByGroup > 0;
            sumItem.MaxTotalByChapter = MaxTotalByChapter > 0;
            return sumItem;
        }

        protected virtual ReportItem GetSumItem(WpDocument wpDocument, int level, int sumLevel)
        {
            ///create a sum item
            ReportItem sumItem = GetSumItem(wpDocument, level, sumLevel);
            if (sumItem != null)
            {
                sumItem.MaxTotalByChapter = MaxTotalByChapter > 0;
                if (!SumDocuments.Contains(wpDocument))
                            SumDocuments.Add(wpDocument);
            }
            return sumItem;
        }

        protected void RemoveEntry(Guid guid2Remove)
        {
            ///create actual list from dictionary
            var documentsKeysToRemove = DocumentDictionary.Where(j => j.Key.DocumentGuid == guid2Remove).ToList();

            foreach (var entry in documentsKeysToRemove)
            {
                var success = DocumentDictionary.Remove(entry.Key);
            }
        }
    

        protected void RemoveNeedlessSums()
        {
            // Snapshot of only the rows whose group sums "when necessary". Removals below go to
            // Report.ReportCollection, so indexes in this list stay stable.
            var collection = Report.ReportCollection.Where(i => i.BelongsToReportGroup is ReportGroup { SumOption: SumOption.WhenNecessary }).ToList();
            // Walks backwards so each sum row is compared with the two rows that precede it in the
            // snapshot.
            for (var index = collection.Count - EmbeddedData.ReadInt32(23780); index >= EmbeddedData.ReadInt32(23828); index -= EmbeddedData.ReadInt32(23824))
            {
                var  currentItem           = collection[index];
                // Null rows are skipped rather than treated as sum rows.
                if (currentItem is null)
                {
                    continue;
                }


                if (currentItem.IsSumItem && index > EmbeddedData.ReadInt32(23784))
                {
                    var prevItem  = collection[index - EmbeddedData.ReadInt32(23788)];
                    var prevItem1 = collection[index - EmbeddedData.ReadInt32(23792)];
                    // Position in the full collection, which can differ from the snapshot index.
                    // Removal must use this offset.
                    var offset    = Report.ReportCollection.IndexOf(currentItem);

                    // Both preceding rows must exist, or the sum cannot be judged needless.
                    if ((prevItem != null) && (prevItem1 != null))
                    {
                        if (currentItem.Level > EmbeddedData.ReadInt32(23796) && !prevItem1.IsSumItem && !prevItem.IsSumItem && prevItem1.Level < prevItem.Level && prevItem.IsCalculated)
                        {
                            // The preceding calculated row takes over the sum's child items before
                            // the sum row is removed, so its contents are kept.
                            prevItem.Items = currentItem.Items;
                            if (offset > EmbeddedData.ReadInt32(23800))
                            {
                                Report.ReportCollection.RemoveAt(offset);
                            }
                        }

                        // Two adjacent sum rows whose value and amount match within a tolerance,
                        // where the deeper one has no text. The deeper row is raised to the
                        // current level and inherits the items, and the duplicate is removed.
                        if (prevItem.Level > currentItem.Level && prevItem.IsSumItem && currentItem.IsSumItem && prevItem.Text.IsNullOrEmpty() &&
                            currentItem.Value.HasValue && prevItem.Value.HasValue && Math.Abs(currentItem.Value.Value - prevItem.Value.Value) < EmbeddedData.ReadDouble(23804) &&
                            currentItem.Amount.HasValue && prevItem.Amount.HasValue && Math.Abs(currentItem.Amount.Value - prevItem.Amount.Value) < EmbeddedData.ReadDouble(23812))
                        {
                            prevItem.Level = currentItem.Level;
                            prevItem.Items = currentItem.Items;
                            if (offset > EmbeddedData.ReadInt32(23820))
                            {
                                Report.ReportCollection.RemoveAt(offset);
                            }
                        }
                    }
                }
            }
        }

        protected string GetFormatedCurrency(double value) => UsePointAsSeparator ? string.Format("{0:#,##0.00}", value, CurrentSupportedCurrencies.FormatProvider) : string.Format("{0:#,##0.00}", value, CurrentSupportedCurrencies.FormatProvider);

        /// <summary>
        /// The selection is tracked by Guid, not by object reference.
        /// </summary>
        private void NotifyDocumentChanged(WpDocument element) => SelectedDocumentGuid = element.Wp_Guid;

        private void FindDocumentIndex(WpDocument element)
        {
            var index = CurrentWpDocuments.FindIndex(document => document.Wp_Guid == element.Wp_Guid);
        }

        /// <summary>
        /// A null parent Guid makes the comparison null, and "== true" turns that into false.
        /// </summary>
        private bool IsRootDocument(WpDocument element) => element.Wp_Parent_Guid?.Equals(RootGuid) == true;
    

		/// <summary>
		/// Only under the "Microbilg" schema is numbering of single positions optional; every other
		/// schema always numbers them.
		/// </summary>
		private bool NumberSinglePositions
		{
			get
			{
				if (Jahresabschluss.JahresabschlussHgbSchema == "Microbilg")
				{
					bool? numberSinglePositions = Jahresabschluss.BilanzInNurMussEinzelansatz;
					// An unset flag counts as false, so single positions stay unnumbered.
					return numberSinglePositions ?? false;
				}
				return true;
			}
		}
    

        protected double[] GetReportSum()
        {
            return GetReportSum(Items.ToList());
        }

        protected double[] GetReportSum(List<ReportItem> _items2Sum)
        {
            var itemsToAdd = _items2Sum;

            double goal = 0;
            double result = 0;

            if (itemsToAdd != null)
            {
                foreach (var reportItem in itemsToAdd)
                {
                    // Items with no document or an inactive status count only when their measure
                    // name is known and the measure takes part in the report sum. Items with an
                    // active document always count.
                    if (reportItem.DocumentItem == null || reportItem.DocumentItem.Status < (int)WpDocumentStatusesEnum.Active)
                    {
                        if (!WpDocumentMeasureManager.IsMeasureName(reportItem.MeasureName))
                        {
                            continue;
                        }

                        if (!WpDocumentMeasureManager.IsReportSumActive(reportItem.MeasureName))
                        {
                            continue;
                        }
                    }

                    if (reportItem.Goal != null)
                    {
                        goal += (double) reportItem.Goal;
                    }

                    if (reportItem.Result != null)
                    {
                        result += (double) reportItem.Result;
                    }
                }
            }

            // Only the first two slots are set, goal then result. The third slot stays 0.
            var resultArray = new double[3];
            resultArray[0] = goal;
            resultArray[1] = result;
            return resultArray;
        }

        /// <summary>
        /// Sums a run of Items starting at the item whose looked-up document equals _startDoc by
        /// reference. Both sums stay null when _startDoc is null, no item matches, or the run
        /// length is below one.
        /// </summary>
        protected double?[] GetReportSum(WpDocument _startDoc, int? _length)
        {
            double? goalSum = null;
            double? resultSum = null;
           
            if (_startDoc != null)
            {
                try
                {
                    var funToSelectStartItem = new Predicate<ReportItem>(s => GetReportItem(s.DocumentId) == _startDoc);

                    var startIdx = Items.FindIndex(funToSelectStartItem);

                    // A null length means the rest of the list, so with 10 items and a start at
                    // index 4 the run covers 6 items. If no item matches, startIdx is -1 and the
                    // length is computed but never used.
                    if (_length == null) _length = Items.Count - startIdx;

                    if (startIdx >= 0)
                    {
                        if (_length != null)
                        {
                            if (((int) _length) >= 1)
                            {
                                // GetRange throws when startIdx plus length runs past Count. That
                                // ArgumentException is not an ArgumentNullException, so the catch
                                // below does not swallow it.
                                var itemsToAdd = Items.GetRange(startIdx, (int) _length);

                                var values = (GetReportSum(itemsToAdd));

                                goalSum = values[0];
                                resultSum = values[1];
                            }
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                }
            }

            var resultArray = new double?[3];

            resultArray[0] = goalSum;
            resultArray[1] = resultSum;
            return resultArray;
        }

        protected double?[] GetReportSum(WpDocument _startDoc)
        {
            return GetReportSum(_startDoc, null);
        }
    }
}
