/*
 * Builds and caches a list of Guids for BilanzPage, taken from report items whose extendable
 * property is tied to the Eigenkapital document. The first item whose DocumentGuid matches only
 * decides whether the filtering runs. Each filtered item is then kept if another report item sits
 * in the row right after it.
 */
using ReportGenerator.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Reports.ReportViewModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
	public partial class BilanzPage
	{
		List<Guid> _SpecialCases;

		public List<Guid> GetSpecialCases (IReportViewModel reportViewModel)
		{
			// Computed once and cached. A null view model returns null without caching, so a later
			// call can still build the list.
			if (_SpecialCases == null &&
				reportViewModel != null)
			{ 
				_SpecialCases = new List<Guid>();

				// Only this item's presence matters; none of its values are read later.
				ReportItem balancesheetItem =
					reportViewModel.GetReportItems().FirstOrDefault(bi 
						=> BalancesheetRow.GetReportItemExtendableProperty(bi)?
						.DocumentGuid.Equals(WpDefaultDocumentGuid.Eigenkapital)
						== true);

				// Without an Eigenkapital item, the cached list stays empty.
				if (balancesheetItem != null)
				{
					IEnumerable<ReportItem> filteredItems =
						reportViewModel.GetReportItems()
						.Where(bi 
							=> BalancesheetRow.GetReportItemExtendableProperty(bi)?
							.Equals(WpDefaultDocumentGuid.Eigenkapital)
							== true);

					foreach (ReportItem item in filteredItems)
					{
						Guid? itemGuid = BalancesheetRow.GetReportItemExtendableProperty(item).DocumentGuid;

						// An item counts only if some report item sits in the next row. For
						// example, an item at Row 7 needs an item at Row 8.
						if (itemGuid != null &&
							_SpecialCases?.Contains(itemGuid.Value) != true &&
							reportViewModel.GetReportItems().Any(bi => bi.Row == item.Row + 1))
						{
							_SpecialCases?.Add(BalancesheetRow.GetReportItemExtendableProperty(item).Guid);
						}
					}
				}
			}
			return _SpecialCases;
		}
	}
}
