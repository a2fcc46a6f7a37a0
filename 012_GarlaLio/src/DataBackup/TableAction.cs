/*
 * Selects the rows of one table through a chain of dependent queries and can give the selected
 * rows new GUIDs. ExecuteSelect builds a WHERE clause from the primary-key subqueries of the
 * TableAction instances in InActions and from WhereCondition, then reads the rows through
 * GlobalQueryHelper. It stores its own primary-key subquery for the actions that depend on it, so
 * referenced tables must be selected first. When new GUIDs are requested, old-to-new key pairs are
 * collected in GlobalChangedIds, which several actions can share, so keys minted for one table
 * also rewrite matching foreign keys in tables selected later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace GarlaLio.DataBackup
{
    internal class TableAction
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Rows of these tables are returned unchanged, even when new GUIDs are requested.
        /// </summary>
        private static readonly string[] immutableTablesIds = { "WpDefaultDocuments", "WpDefaultFolders", "DBVersion", "Mandant" };

        /// <summary>
        /// Maps each original key to its replacement. It must be set before ExecuteSelect is called
        /// with createNewGuid, or the replace methods throw ArgumentNullException.
        /// </summary>
        public Dictionary<Guid, Guid> GlobalChangedIds;
        public BackupQueryHelper GlobalQueryHelper;
        public List<TableAction> Actions;
        public string TableName;
        public string WhereCondition;

        private string SelectQuery;
        private string SelectPKQuery;
        /// <summary>
        /// Maps a column name to a referenced action; each entry becomes "[column] IN (that
        /// action's SelectPKQuery)".
        /// </summary>
        public Dictionary<string, TableAction> InActions;

        private void ReplacePKs(DataRow row)
        {
            if (GlobalChangedIds == null)
            {
                throw new ArgumentNullException("GlobalChangedIds cannot be null");
            }

            // AttachmentsData keys are only looked up in the existing map and never added, so
            // their mapping has to come from a table processed earlier.
            if (TableName == "AttachmentsData")
            {
                ReplaceAttachmentsDataPrimaryKeys(row);
            }
            else
            {
                ReplacePrimaryKeys(row);
            }
        }

        private void ReplaceAttachmentsDataPrimaryKeys(DataRow row)
        {
            var rowId = (Guid)row.ItemArray[0];

            if (GlobalChangedIds.ContainsKey(rowId))
            {
                row.ItemArray[0] = GlobalChangedIds[rowId];
            }
        }

        private void ReplacePrimaryKeys(DataRow row)
        {
            var newid = Guid.NewGuid();
            var rowId = (Guid)row.ItemArray[0];

            if (GlobalChangedIds.ContainsKey(rowId))
            {
                // A key already in the shared map is treated as invalid data instead of being
                // mapped a second time.
                throw new InvalidDataException("Data is invalid or a GUID appeared twice in the DB !!!???");
            }
            else
            {
                GlobalChangedIds[rowId] = newid;
                row.ItemArray[0] = newid;
            }
        }

        /// <summary>
        /// Rewrites every Guid column whose original value has a mapping, including the key in
        /// column 0; DBNull values fail the "is Guid" test and stay as they are.
        /// </summary>
        private void ReplaceFKs(DataRow row)
        {
            if (GlobalChangedIds != null)
            {
                for (int idx = 0; idx < row.Table.Columns.Count; idx++)
                {
                    if (row.Table.Columns[idx].DataType == typeof(Guid) && row[idx] is Guid)
                    {
                        if (GlobalChangedIds.ContainsKey((Guid)row[idx]))
                        {
                            var newId = GlobalChangedIds[(Guid)row[idx]];
                            row[idx] = newId;
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentNullException("GlobalChangedIds cannot be null");
            }
        }

        public DataTable ExecuteSelect(DatabaseType db, bool createNewGuid)
        {
            var hasIds = InActions != null && InActions.Count > 0;
            string condition = "";
            if (hasIds)
            {
                // For example, InActions {"MandantId": a} gives "WHERE [MandantId] IN (a's
                // SelectPKQuery)", and WhereCondition "X=1" is appended with AND; with neither,
                // the query has no WHERE.
                var c = string.Join(" AND ", InActions.Select(ia => string.Format("[{0}] IN ({1})", ia.Key, ia.Value.SelectPKQuery)).ToArray());
                condition = " WHERE " + c;
            }

            if (!string.IsNullOrEmpty(WhereCondition))
            {
                if (string.IsNullOrEmpty(condition))
                {
                    condition = " WHERE " + WhereCondition;
                }
                else
                {
                    condition += " AND " + WhereCondition;
                }
            }

            SelectQuery = string.Format("SELECT * FROM [{0}] {1}", TableName, condition);
            if (Logger.IsInfoEnabled) Logger.Info("TableAction: " + TableName + " Query: " + SelectQuery);
            var result = GlobalQueryHelper.ExecuteGenericSelect(SelectQuery, TableName, db);

            // The first result column is taken as the primary key. With the same condition, this
            // subquery yields exactly the keys of the rows just read, for the IN clauses of
            // dependent actions.
            SelectPKQuery = string.Format("SELECT [{0}] FROM [{1}] {2}", result.Columns[0].ColumnName, TableName, condition);
            if (Logger.IsInfoEnabled) Logger.Info("TableAction: " + TableName + " SubQuery: " + SelectPKQuery);

            if (createNewGuid && !immutableTablesIds.Contains(TableName)) //only do it for the "normal" tables. the others dont have any guids at all
            {
                // All keys are mapped before any foreign key is rewritten, so a row that refers to
                // another row of the same table finds the new id wherever that row sits in the
                // result.
                var rows = result.Rows.Cast<DataRow>();
                //__________________________________________________________________________________________________
                // First: Replace all PKs
                foreach (var row in rows)
                {
                    ReplacePKs(row);
                }
                // __________________________________________________________________________________________________
                // Second: Replace all FKs
                foreach (var row in rows)
                {
                    ReplaceFKs(row);
                }
            }

            return result;
        }
    }
}
