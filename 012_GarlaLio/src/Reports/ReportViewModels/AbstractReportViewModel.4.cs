using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Helpers;
using WpResources.WpSoft.Labels;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
	{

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
    }
}
