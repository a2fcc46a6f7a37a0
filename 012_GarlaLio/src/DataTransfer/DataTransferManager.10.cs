using System;
using System.Linq;
using log4net;
using GarlaLio.DataAccess;
using GarlaLio.Helpers.Query;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

namespace GarlaLio.DataTransfer
{
  public partial class DataTransferManager : DataTransferBase
  {
    public void TransferAnlagenspiegel(DbTransferInfo transfer)
    {
      if (!CheckIfCompatibleProduct(transfer, WpSoftDbType.Zahlenmodul)) return;
      var builder = OwnStatic.DbHelper.CreateQueryBuilder(OwnStatic.Settings.GetConnectionInfo(WpSoftDbType.Wirtschaftsplan));
      try
      {
        StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.StartedTranferFixAssetStatement, TransferStatus.Progressing));

        // Both lookups use the same document Guid and the destination year. They differ only in
        // the table.
        var flistWirtschaftsplan = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.GUID), Tablenames.FIXASSET_STATEMENT, new ColumnValues(Columns.DOCUMENT_GUID, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, Columns.DOCUMENT_YEAR, transfer.Destination.Year));
        var flistAnlagenspiegel = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.GUID), Tablenames.ASSETS_SCHEDULE, new ColumnValues(Columns.DOCUMENT_GUID, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, Columns.DOCUMENT_YEAR, transfer.Destination.Year));

        if (flistWirtschaftsplan.Count == 0 || flistAnlagenspiegel.Count == 0)
        {
          if (flistWirtschaftsplan.Count == 0)
            log.WarnFormat(Translations.NoRecordsWiPlan, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel);
          if (flistAnlagenspiegel.Count == 0)
            log.WarnFormat(Translations.NoRecordsAssetSchedule, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel);

          StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Error));
          return;
        }

        // Only the first row of each result is used, even when more rows match.
        var flistGuidWirtschaftsplan = BytesToGuid.GetValue(flistWirtschaftsplan.First()[Columns.GUID]);
        var flistGuidAnlagenspiegel = BytesToGuid.GetValue(flistAnlagenspiegel.First()[Columns.GUID]);

        // Returns without sending a finished status, unlike the empty-result branch above.
        if (!flistGuidWirtschaftsplan.HasValue || !flistGuidAnlagenspiegel.HasValue) return;

        var flistPlan = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.PURCHASE_VALUE_GUID), Tablenames.FIXASSET_STATEMENT_LINES, new ColumnValues(Columns.FIXASSET_STATEMENT_GUIDS, flistGuidWirtschaftsplan));
        var flistPreviousIst = builder.SelectData(Columns.GUID, Tablenames.FIXASSET_STATEMENT_LINES, new ColumnValues(Columns.FIXASSET_STATEMENT_GUIDS, flistGuidAnlagenspiegel));

        if (flistPlan.Count == 0)
        {
          StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Error));
          return;
        }

        // A null purchase-value Guid ends the transfer without a status update.
        var flistPlanGuid = BytesToGuid.GetValue(flistPlan.First()[Columns.PURCHASE_VALUE_GUID]);
        if (!flistPlanGuid.HasValue) return;

        Guid? flistPreviousGuid = null;
        // A missing or empty result leaves the id null, so UpsertRecordId creates a new line.
        if (flistPreviousIst != null)
        {
          if (flistPreviousIst.Count > 0)
            flistPreviousGuid = BytesToGuid.GetValue(flistPreviousIst.First()[Columns.GUID]);
        }
        // After this call the id has a value whenever the source statement id is set, which was
        // checked above.
        flistPreviousGuid = UpsertRecordId(builder, flistPreviousGuid, flistGuidAnlagenspiegel);

        ColumnValues flistColumnValuesForGuidPlanIst = new ColumnValues();
        // The primary key and the statement Guid are both set to the plan Guid. The row is matched
        // by the purchase-value column holding that same Guid.
        flistColumnValuesForGuidPlanIst.Add(Columns.PRIMARY_KEY, OwnStatic.DbHelper.CreateGuid(flistPlanGuid));
        flistColumnValuesForGuidPlanIst.Add(Columns.FIXASSET_STATEMENT_GUIDS,
          OwnStatic.DbHelper.CreateGuid(flistPlanGuid));
        flistColumnValuesForGuidPlanIst.Add(Columns.PREVIOUS_YEAR_VALUE_GUID,
          OwnStatic.DbHelper.CreateGuid(flistPreviousGuid));
        builder.UpdateData(Tablenames.SP_CONTAINER, Columns.PRIMARY_KEY, flistColumnValuesForGuidPlanIst, OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.PURCHASE_VALUE_GUID), OwnStatic.DbHelper.CreateGuid(flistPlanGuid));

        // Runs after the container row has been updated, so the line records are moved under the
        // previous-year id that was just stored.
        TransferRecords(transfer, builder, flistPlanGuid, flistPreviousGuid);

        UpdateLinkedRecords(transfer, builder, flistPreviousGuid);

        // Reports the finish with the same status as the error paths.
        StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Error));
      }
      finally
      {
        // Disposes the builder on every exit, including the early returns.
        builder?.Dispose();
      }
    }

    private void UpdateLinkedRecords(DbTransferInfo transfer, QueryBuilder builder, Guid? recordId)
    {
      if (transfer.WpDbTypeEnum.HasFlag(WpSoftDbType.Zahlenmodul))
      {
        // Runs once per level 1, 2 and 3, in that order, each with the same record id. The id is
        // formatted into the SQL text, not passed as a parameter. If the id is null, it is
        // formatted as an empty string.
        string sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 1);
        builder.ExecuteNonQuery(sql);
        sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 2);
        builder.ExecuteNonQuery(sql);
        sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 3);
        builder.ExecuteNonQuery(sql);
      }
    }

    /// <summary>
    /// Returns the id of the previous-year line for the source statement. An existing id is kept. A
    /// new line is inserted only when no id is given. If sourceId is null, recordId comes back
    /// unchanged.
    /// </summary>
    private static Guid? UpsertRecordId(QueryBuilder builder, Guid? recordId, Guid? sourceId)
    {
      if (!sourceId.HasValue) return recordId;

      if (recordId.HasValue)
      {
        ColumnValues data = new ColumnValues();
        data.Add(Columns.PREVIOUS_YEAR_VALUE_GUID, OwnStatic.DbHelper.CreateGuid(recordId.Value));
        builder.UpdateData(Tablenames.SP_CONTAINER, data);
      }
      else
      {
        // A new line gets a fresh Guid at level 1, linked to the source statement.
        recordId = Guid.NewGuid();
        ColumnValues data = new ColumnValues();
        data.Add(Columns.GUID, OwnStatic.DbHelper.CreateGuid(recordId));
        data.Add(Columns.DESCRIPTION, DefaultValues.PREVIOUS_YEAR_DESCRIPTION);
        data.Add(Columns.FIXASSET_STATEMENT_GUIDS, OwnStatic.DbHelper.CreateGuid(sourceId.Value));
        data.Add(Columns.APPROPRIATIONMASTER_LEVEL, 1);
        builder.InsertData(Tablenames.FIXASSET_STATEMENT_LINES, data);
      }

      return recordId;
    }
  }
}
