using Holders;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using GarlaLio.DataAccess;
using GarlaLio.Extensions;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        /// <summary>
        /// Both lookups share the command taken from queryBuilder, so each CommandText assignment
        /// replaces the previous query before it runs.
        /// </summary>
        private void SyncTransferRecord(QueryBuilder queryBuilder, DbTransferInfo fromDatabaseInfo)
        {
            // DbServerId and CompanyId are read through .Value, so a null id throws
            // InvalidOperationException before any query runs.
            string SourceTable = string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093));
            string Condition = string.Format(StringPool.ReadPackedString(391124), StringPool.ReadPackedString(391191), fromDatabaseInfo.DbServerId.Value);

            SqlCommand SqlCommand = queryBuilder.Command;

            SqlCommand.CommandText = string.Concat(StringPool.ReadPackedString(391240), SourceTable, StringPool.ReadPackedString(80629), Condition);

            Guid? SageDbServerId = null;
            Guid? SageCompanyId = null;

            using (SqlDataReader ObjectReader = SqlCommand.ExecuteReader())
            {
                // If the query returns several rows, the last row's value wins; with no rows the
                // id stays null and nothing below runs.
                while (ObjectReader.Read())
                    SageDbServerId = ObjectReader.Parse<Guid>(StringPool.ReadPackedString(53407));
            }

            Condition = string.Format(StringPool.ReadPackedString(391124), StringPool.ReadPackedString(391191), fromDatabaseInfo.CompanyId.Value);

            SqlCommand.CommandText = string.Concat(StringPool.ReadPackedString(391271), Condition);

            using (SqlDataReader ObjectReader = SqlCommand.ExecuteReader())
            {
                while (ObjectReader.Read())
                    SageCompanyId = ObjectReader.Parse<Guid>(StringPool.ReadPackedString(53407));
            }

            // Without a server id from the source, no company row is deleted or inserted, so the
            // target is left unchanged.
            if (SageDbServerId.HasValue)
            {
                // An existing company id is reused after its row is deleted, so records that point
                // at that id stay valid; otherwise a new id is generated.
                if (SageCompanyId.HasValue)
                    queryBuilder.Delete(StringPool.ReadPackedString(391336), string.Format(StringPool.ReadPackedString(391357), Condition, SageCompanyId));
                else
                    SageCompanyId = Guid.NewGuid();

                ColumnValues InsertValues = new ColumnValues(new Dictionary<string, IValue>
                {
                    { StringPool.ReadPackedString(53407), new ParameterValue(SageCompanyId) },
                    { StringPool.ReadPackedString(106212), new SqlValue(StringPool.ReadPackedString(106212)) },
                    { StringPool.ReadPackedString(106221), new SqlValue(StringPool.ReadPackedString(106221)) },
                    { StringPool.ReadPackedString(163225), new SqlValue(StringPool.ReadPackedString(163225)) },
                    { StringPool.ReadPackedString(163246), new ParameterValue(fromDatabaseInfo.CompanyId.Value) },
                    { StringPool.ReadPackedString(156643), new SqlValue(StringPool.ReadPackedString(391412)) },
                    { StringPool.ReadPackedString(156662), new SqlValue(StringPool.ReadPackedString(391412)) }
                });
                ColumnValues Filter = new ColumnValues
                {
                    { StringPool.ReadPackedString(53407), new ParameterValue(SageDbServerId.Value) }
                };
                // The first insert copies the server row selected by its id and stores it under
                // SageCompanyId, with the source company id in the second id column.
                queryBuilder.InsertSelect(StringPool.ReadPackedString(391336), InsertValues, string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093)), Filter);

                InsertValues = new ColumnValues(new Dictionary<string, IValue>
                {
                    { StringPool.ReadPackedString(53407), new SqlValue(StringPool.ReadPackedString(208729)) },
                    { StringPool.ReadPackedString(106212), new SqlValue(StringPool.ReadPackedString(106212)) },
                    { StringPool.ReadPackedString(106221), new SqlValue(StringPool.ReadPackedString(106221)) },
                    { StringPool.ReadPackedString(163225), new SqlValue(StringPool.ReadPackedString(163225)) },
                    { StringPool.ReadPackedString(163246), new ParameterValue(SageCompanyId) },
                    { StringPool.ReadPackedString(156643), new SqlValue(StringPool.ReadPackedString(391412)) },
                    { StringPool.ReadPackedString(156662), new SqlValue(StringPool.ReadPackedString(391412)) }
                });
                // This filter matches the server id against the second id column, not the key
                // column used by the first filter.
                Filter = new ColumnValues
                {
                    { StringPool.ReadPackedString(163246), new ParameterValue(SageDbServerId.Value) }
                };
                // The second insert copies the rows linked to the server and points them at
                // SageCompanyId, so it must run after the first insert.
                queryBuilder.InsertSelect(StringPool.ReadPackedString(391336), InsertValues, string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093)), Filter);
            }
        }

        private void InsertTransferLog(QueryBuilder queryBuilder, DbTransferInfo fromDatabaseInfo)
        {
            // Existing log rows for this company are deleted first, so running the transfer again
            // leaves only one entry.
            string DeleteCommand = string.Format(StringPool.ReadPackedString(391431), EmbeddedData.ReadInt32(84840), fromDatabaseInfo.CompanyId.Value);
            queryBuilder.ExecuteNonQuery(DeleteCommand);

            string InsertCommand = string.Concat(
                StringPool.ReadPackedString(391785),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392177),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392238),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392684),
                string.Format(StringPool.ReadPackedString(393102), EmbeddedData.ReadInt32(84880), fromDatabaseInfo.DbServerId.Value, fromDatabaseInfo.CompanyId.Value),
                StringPool.ReadPackedString(393312));
            // The row count is stored but nothing reads it.
            int AffectedRows = queryBuilder.ExecuteNonQuery(InsertCommand);
        }
    }
}
