/*
 * Loads one table's rows through a BackupDataAccess and can replace their Guid ids as it goes.
 * LoadData builds a filter from the KeyQuery of each related table in ParentActions, plus
 * WhereCondition, then loads the table and stores its own KeyQuery for later tables to embed. When
 * remapping is requested and the table is not in SkippedTables, each row first gets its id mapped
 * in IdMap, and then its Guid columns are rewritten through IdMap. IdMap must be set before
 * remapping, and related tables must be loaded before this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Holders
{
    internal class BackupTableAction
    {
        private static readonly log4net.ILog logger;
        /// <summary>
        /// Table names whose rows LoadData leaves unmapped even when remapIds is true; filled once
        /// by the static constructor.
        /// </summary>
        private static readonly string[] SkippedTables;
        /// <summary>
        /// Maps old row ids to replacement ids. AssignNewId adds entries, and RemapExistingId and
        /// RemapReferences read them. MapRowId and RemapReferences throw InvalidOperationException
        /// while it is null.
        /// </summary>
        public Dictionary<Guid, Guid> IdMap;
        public BackupDataAccess loader;
        public List<BackupTableAction> Children;
        public string TableName;
        public string WhereCondition;
        /// <summary>
        /// The SELECT text last built by LoadData; in the shown code it is only passed to the
        /// loader and logged.
        /// </summary>
        private string CommandText;
        /// <summary>
        /// Null until LoadData has run. After that it holds a query built from a column name of the
        /// loaded table, the table name and the same filter. SelectFilter reads it on behalf of
        /// tables that list this one.
        /// </summary>
        private string KeyQuery;
        public Dictionary<string, BackupTableAction> ParentActions;
        static BackupTableAction()
        {
            BackupTableAction.logger = TypeLogger.GetLogger(DeclaringTypeReader.GetDeclaringType(Slot114.GetCurrentMethod()));
            string[] tables = StringArrayFactory.NewStringArray(EmbeddedData.ReadInt32(87084));
            tables[EmbeddedData.ReadInt32(87088)] = StringPool.ReadPackedString(135532);
            tables[EmbeddedData.ReadInt32(87092)] = StringPool.ReadPackedString(130416);
            tables[EmbeddedData.ReadInt32(87096)] = StringPool.ReadPackedString(419231);
            tables[EmbeddedData.ReadInt32(87100)] = StringPool.ReadPackedString(384557);
            BackupTableAction.SkippedTables = tables;
        }

        /// <summary>
        /// Picks how a row's id is handled. For one specific table name the existing id is only
        /// translated through IdMap; every other table's rows get a fresh Guid.
        /// </summary>
        private void MapRowId(DataRow RowIndex)
        {
            if (this.IdMap == null)
            {
                throw InvalidOperationFactory.Create(StringPool.ReadPackedString(418884));
            }
            if (object.Equals(this.TableName, StringPool.ReadPackedString(78387)))
            {
                this.RemapExistingId(RowIndex);
                return;
            }
            this.AssignNewId(RowIndex);
        }

        /// <summary>
        /// Reads the Guid from one column and, if IdMap knows it, writes the mapped id into a
        /// column of the row. An unknown id leaves the row unchanged without error; the unboxing
        /// cast throws if the cell holds DBNull.
        /// </summary>
        private void RemapExistingId(DataRow RowIndex)
        {
            Guid oldId = (Guid)DataRowItems.GetItemArray(RowIndex)[EmbeddedData.ReadInt32(87048)];
            if (DictionaryContainsKey.ContainsKey(this.IdMap, oldId))
            {
                RowIndex[EmbeddedData.ReadInt32(87052)] = DictionaryLookup.GetValue(this.IdMap, oldId);
            }
        }

        /// <summary>
        /// Example: old id A not yet in IdMap, so A→N is added and N is written into the row. A
        /// later row that also carries A throws, so each old id is replaced only once per map.
        /// </summary>
        private void AssignNewId(DataRow RowIndex)
        {
            Guid newId = System.Guid.NewGuid();
            Guid oldId = (Guid)DataRowItems.GetItemArray(RowIndex)[EmbeddedData.ReadInt32(87056)];
            if (DictionaryContainsKey.ContainsKey(this.IdMap, oldId))
            {
                throw ArgumentExceptionFactory.Create(StringPool.ReadPackedString(418947));
            }
            DictionaryAdd.Add(this.IdMap, oldId, newId);
            RowIndex[EmbeddedData.ReadInt32(87060)] = newId;
        }

        /// <summary>
        /// Scans every column of the row's table but only rewrites Guid-typed ones. With IdMap
        /// {A→B}, a cell holding A becomes B, while a cell holding C or DBNull is left as it is.
        /// </summary>
        private void RemapReferences(DataRow RowIndex)
        {
            if (this.IdMap != null)
            {
                int column = EmbeddedData.ReadInt32(87064);
                while (column < DataColumnCount.GetCount(DataTableColumns.GetColumns(DataRowTable.GetTable(RowIndex))))
                {
                    if (TypeEquality.AreEqual(DataColumnType.GetDataType(DataColumnAt.Get(DataTableColumns.GetColumns(DataRowTable.GetTable(RowIndex)), column)), Type.GetTypeFromHandle(GuidHandle.GetGuidHandle())))
                    {
                        // The AsGuid check skips DBNull cells before the unboxing casts that
                        // follow.
                        if (NullableGuidCast.AsGuid(DataRowValue.GetValue(RowIndex, column)) != null && DictionaryContainsKey.ContainsKey(this.IdMap, (Guid)DataRowValue.GetValue(RowIndex, column)))
                        {
                            Guid newId = DictionaryLookup.GetValue(this.IdMap, (Guid)DataRowValue.GetValue(RowIndex, column));
                            DataRowValueSetter.SetValue(RowIndex, column, newId);
                        }
                    }
                    column += EmbeddedData.ReadInt32(87068);
                }
                return;
            }
            throw InvalidOperationFactory.Create(StringPool.ReadPackedString(418884));
        }

        public DataTable LoadData(GarlaLio.DataBackup.DatabaseType databaseType, bool remapIds)
        {
            // A null or empty ParentActions adds no key constraint; only a non-empty one contributes a
            // clause to the filter.
            bool hasPages = (byte)((this.ParentActions == null) ? EmbeddedData.ReadInt32(87076) : ((DictionaryCount.GetCount(this.ParentActions) > EmbeddedData.ReadInt32(87072)) ? 1 : 0)) != 0;
            string filter = "";
            if (hasPages)
            {
                string separator = StringPool.ReadPackedString(208715);
                var pages = this.ParentActions;
                Func<KeyValuePair<string, BackupTableAction>, string> selector;
                // The delegate is created on first use and cached in a static field, so later
                // calls reuse it.
                if ((selector = BackupTableAction.KeySelectors.FilterSelector) == null)
                {
                    selector = (BackupTableAction.KeySelectors.FilterSelector = new Func<KeyValuePair<string, BackupTableAction>, string>(BackupTableAction.KeySelectors.Instance.SelectFilter));
                }
                string joined = StringJoin.Join(separator, pages.Select(selector).ToArray());
                filter = TwoStringConcat.Concat(StringPool.ReadPackedString(80629), joined);
            }
            // WhereCondition is added after the parent clauses. If there are no parent clauses it becomes the
            // whole filter with the same prefix; otherwise it is joined onto them with the same
            // separator.
            if (!string.IsNullOrEmpty(this.WhereCondition))
            {
                if (string.IsNullOrEmpty(filter))
                {
                    filter = TwoStringConcat.Concat(StringPool.ReadPackedString(80629), this.WhereCondition);
                }
                else
                {
                    filter = ThreeValueConcat.Concat(filter, StringPool.ReadPackedString(208715), this.WhereCondition);
                }
            }
            this.CommandText = TwoValueFormat.Format(StringPool.ReadPackedString(419062), this.TableName, filter);
            if (LogInfoLevel.IsInfoEnabled(BackupTableAction.logger))
            {
                LogInfoWriter.Info(BackupTableAction.logger, FourStringConcat.Concat(StringPool.ReadPackedString(419109), this.TableName, StringPool.ReadPackedString(419136), this.CommandText));
            }
            DataTable table = this.loader.LoadTable(this.CommandText, this.TableName, databaseType);
            // KeyQuery is computed after the load and depends on the table name and the filter
            // used. Related tables read it through SelectFilter, so this table must be loaded
            // before any table that lists it in ParentActions.
            this.KeyQuery = ThreeValueFormat.Format(StringPool.ReadPackedString(419153), DataColumnName.GetColumnName(DataColumnAt.Get(DataTableColumns.GetColumns(table), EmbeddedData.ReadInt32(87080))), this.TableName, filter);
            if (LogInfoLevel.IsInfoEnabled(BackupTableAction.logger))
            {
                LogInfoWriter.Info(BackupTableAction.logger, FourStringConcat.Concat(StringPool.ReadPackedString(419109), this.TableName, StringPool.ReadPackedString(419208), this.CommandText));
            }
            // These are two full passes rather than one: every row gets its new id before any
            // references are rewritten. A row that points at a later row of the same table can
            // therefore still find that row's mapping.
            if (remapIds && !BackupTableAction.SkippedTables.Contains(this.TableName))
            {
                // This is a lazy cast over the Rows collection, so each foreach below enumerates
                // the whole table again.
                IEnumerable<DataRow> rows = ((IEnumerable)DataTableRows.GetRows(table)).Cast<DataRow>();
                foreach (DataRow row in rows)
                {
                    this.MapRowId(row);
                }
                foreach (DataRow row in rows)
                {
                    this.RemapReferences(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Holds a shared instance and a cached delegate that LoadData uses to turn each
        /// ParentActions entry into a filter clause.
        /// </summary>
        [Serializable]
        internal sealed class KeySelectors
        {
            public static readonly BackupTableAction.KeySelectors Instance =
                Slot011.Invoke();
            public static Func<KeyValuePair<string, BackupTableAction>, string>
                FilterSelector;

            /// <summary>
            /// Builds one filter clause for a related table from its key and that table's KeyQuery.
            /// That table must already have run LoadData, or KeyQuery is still null.
            /// </summary>
            internal string SelectFilter(
                KeyValuePair<string, BackupTableAction> page)
            {
                return
                    TwoValueFormat.Format(
                        StringPool.ReadPackedString(544563),
                        PairKey.GetKey(
                            ref page),
                        PairValue.GetValue(
                            ref page).KeyQuery);
            }
        }
    }
}
