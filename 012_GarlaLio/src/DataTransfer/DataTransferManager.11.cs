using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
namespace GarlaLio.DataTransfer
{
	public partial class DataTransferManager : DataTransferBase
	{
		private static void TransferRecords(DbTransferInfo transferInfo, QueryBuilder querySelect,
			Guid? targetSchemeId, Guid? sourceTradingPartnerId)
		{
			// Without a scheme id there is nothing to select, so nothing is copied.
			if (!targetSchemeId.HasValue)
				return;

			string[] columnNames = new string[4]
			{
				"SchemeItemGroupId",
				"SchemeItemId",
				"ActionId",
				EO.TransferOutcomeId
			};
			var columnValues = ColumnValues.Create(columnNames);
			var values = querySelect.Select(transferInfo.SourceDatabase + ".dbo.SchemeItem", columnValues,
				string.Format("SchemeId = '{0}'", targetSchemeId.Value));

			var parentIds = new StringBuilder();

			// Only rows whose outcome is not NotTransferred add parent ids to the lookup, but the
			// insert loop below still copies every row returned.
			var builder = values.Where(x => !x[EO.TransferOutcomeId].Equals(DataTransferOutcome.NotTransferred.ToString())).ToList();
			builder.ForEach(value =>
			{
				parentIds.AppendFormat("'{0}',", Convert.ToString(value["SchemeItemGroupId"]).Replace("'", "''"));
			});

			// Drops the trailing comma, so "'a','b'," becomes "'a','b'".
			if (parentIds.Length > 0)
				parentIds.Remove(parentIds.Length - 1, 1);

			// With no parent group ids, the loop below is skipped, so no rows are inserted at all,
			// including rows whose outcome is NotTransferred.
			if (parentIds.Length > 0)
			{
				var sourceParents = querySelect.Select(transferInfo.SourceDatabase + ".dbo.SchemeItemGroup",
					ColumnValues.Create(new string[2] { "Id", "Name" }),
					string.Format("Id in ({0})", parentIds));

				var parentNames = new StringBuilder();
				sourceParents.ForEach(parent =>
				{
					parentNames.AppendFormat("'{0}',", Convert.ToString(parent["Name"]).Replace("'", "''"));
				});

				if (parentNames.Length > 0)
					parentNames.Remove(parentNames.Length - 1, 1);

				var targetParents = querySelect.Select("dbo.SchemeItemGroup",
					ColumnValues.Create(new string[2] { "Id", "Name" }),
					string.Format("Name in ({0}) and SchemeId = '{1}'", parentNames, transferInfo.Target.Id));

				// A parent is matched to the target by group name within the target scheme. If no
				// group of that name exists there, the row keeps its source group id.
				foreach (var row in values)
				{
					var insertValues = ColumnValues.Create();
					insertValues.Set("Id", Convert.ToString(Guid.NewGuid()));
					insertValues.Set("TradingPartnerId", Convert.ToString(sourceTradingPartnerId));
					insertValues.Set("SchemeItemId", Convert.ToString(row["SchemeItemId"]));
					insertValues.Set("ActionId", Convert.ToString(row["ActionId"]));
					insertValues.Set(EO.TransferOutcomeId, Convert.ToString(row[EO.TransferOutcomeId]));

					Dictionary<string, object> sourceParent = null;
					Dictionary<string, object> targetParent = null;
					// A group id that is not held as a string becomes null here, so that row keeps
					// its source group id.
					var parentId = row["SchemeItemGroupId"] as string;
					if (!string.IsNullOrEmpty(parentId))
						sourceParent = sourceParents.FirstOrDefault(parent => string.Equals(Convert.ToString(parent["Id"]), parentId, StringComparison.OrdinalIgnoreCase));

					if (sourceParent != null)
						targetParent = targetParents.FirstOrDefault(parent => Equals(parent["Name"], sourceParent["Name"]));

					if (targetParent != null)
						insertValues.Set("SchemeItemGroupId", Convert.ToString(targetParent["Id"]));
					else
						insertValues.Set("SchemeItemGroupId", Convert.ToString(row["SchemeItemGroupId"]));

					querySelect.Insert("dbo.SchemeItem", insertValues);
				}
			}
		}

	}
}
