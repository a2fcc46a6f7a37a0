/*
 * Specialises the generic DDL updater for DB2. It supplies the SQL format strings, maps model data
 * types and nullability to DB2 column types and clauses, and creates DB2 connections. Column
 * deletions and alterations go through a wrapper that counts successful operations on this
 * instance. When a DB2 error arrives after three of them, or matches the reorg-pending codes, the
 * wrapper rethrows it as a GenerationException with advice to run REORG TABLE and work in batches.
 * Requesting the SQL for a table deletion or rename throws NotImplementedException.
 */
#region Using Directives

using System;
using System.Data;
using IBM.Data.DB2;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

#endregion

namespace Mindscape.LightSpeed.Generator.Extraction {
    internal class DB2Updater : DdlUpdater {

        /// <summary>
        /// Threshold compared against _reorgRecommendedOperationCount. Once three deletes or alters
        /// have succeeded, any later DB2 failure from them gets the reorg guidance.
        /// </summary>
        private const int MaxOperationsBeforeReorg = 3;
        private const int ReorgRequiredNativeError = -20054;
        private const string ReorgRequiredSqlState = "55019";

        /// <summary>
        /// Counts successful deletes and alters across all tables for the life of this instance.
        /// Nothing in this class resets it, and failed attempts are not counted.
        /// </summary>
        private int _reorgRecommendedOperationCount;

        #region SQL definitions

        protected override string AddTableSql {
            get {
                // Placeholders: {0} escaped table, {1} identity column name, {2} its type, {3} the
                // remaining column and foreign key text. AddTable starts each entry in that text
                // with a comma, so it can follow PRIMARY KEY directly. The {4} creation modifiers
                // are not used here.
                return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})";
            }
        }

        protected override string ColumnSql {
            get {
                return "{0} {1} {2}";
            }
        }

        protected override string DeleteTableSql {
            get {
                throw new NotImplementedException("Table deletion is not implemented for this database provider");
            }
        }

        protected override string RenameColumnSql {
            get {
                throw new NotImplementedException("Renaming is not implemented for this database provider");
            }
        }

        protected override string GetVersionNumberSql {
            get {
                return @"SELECT version FROM {0}";
            }
        }

        protected override string RenameTableSql {
            get {
                throw new NotImplementedException("Renaming is not implemented for this database provider");
            }
        }

        protected override string UpdateVersionNumberSql {
            get {
                return @"UPDATE {0} SET version = {1}";
            }
        }

        protected override string InsertVersionNumberSql {
            get {
                return @"INSERT INTO {0} VALUES ({1})";
            }
        }

        protected override string AddColumnSql {
            get {
                return @"ALTER TABLE {0} ADD COLUMN {1} {2} {3}";
            }
        }

        protected override string AddReferenceColumnSql {
            get {
                // {1} appears twice so the new column and its foreign key go into one ALTER TABLE
                // statement. {4} and {5} are the target table and column.
                return "ALTER TABLE {0} ADD COLUMN {1} {2} {3} ADD FOREIGN KEY({1}) REFERENCES {4}({5})";
            }
        }

        protected override string DeleteColumnSql {
            get {
                return "ALTER TABLE {0} DROP COLUMN {1}";
            }
        }

        protected override string AlterColumnSql {
            get {
                // Two statements: first the nullability clause {4} (e.g. SET NOT NULL), then the
                // type {2}. The {3} constraints are not used. BatchSafe is not overridden here, so
                // both statements are sent as one command text.
                return @"ALTER TABLE {0} ALTER COLUMN {1} {4}; ALTER TABLE {0} ALTER COLUMN {1} SET DATA TYPE {2}";
            }
        }

        #endregion

        private static bool MayBeReorgRequiredError(DB2Exception ex)
        {
            // Looks only at the first error in the collection, and both the SQL state and the
            // native code must equal the constants.
            return ex.Errors.Count > 0 && ex.Errors[0].SQLState == ReorgRequiredSqlState && ex.Errors[0].NativeError == ReorgRequiredNativeError;
        }
        /// <summary>
        /// Nested parameterless delegate; inside this class it is what Action means, so the lambdas
        /// in DeleteColumn and AlterColumn convert to it.
        /// </summary>
        delegate void Action();

        /// <summary>
        /// Runs the action and counts it only if it returns normally. A DB2Exception is wrapped in
        /// a GenerationException carrying the reorg advice when three or more operations have
        /// already succeeded or the error matches the reorg codes. Otherwise it is rethrown with
        /// its stack intact, and exceptions of other types pass through untouched. Example: three
        /// alters succeed and the fourth hits any DB2 error, so 3 &gt;= 3 produces the wrapped
        /// message.
        /// </summary>
        private void PerformReorgRecommendedOperation(Action action) {
            try
            {
                action();
                _reorgRecommendedOperationCount++;
            }
            catch (DB2Exception ex)
            {
                if (_reorgRecommendedOperationCount >= MaxOperationsBeforeReorg || MayBeReorgRequiredError(ex))
                {
                    // this might give a false positive, because even though we saw the "reorg recommended" error on the Attempted operation,
                    // we might still have completed a sufficient number of alters/deletes since the last reorg. We do assume the client will read the message
                    // though and try fixing the problem, rather than assuming the error message is definitely accurate.
                    string message = ex.Message + Environment.NewLine + "This error may have been caused by trying to do too many operations that require a REORG TABLE at once, or while a REORG TABLE is pending.\r\nRun REORG TABLE, then try performing the update in batches, performing no more than 3 column deletions or changes per table each time, and with a REORG TABLE between each batch.";
                    throw new GenerationException(message, ex);
                }
                // if it wasn't due to reorg pending, there's no point rewriting the exception, even if we know reorg may have been recommended
                throw;
            }
        }
        public override void DeleteColumn(TableName tableName, string columnName, bool onlyIfForeignKeysCanBeDropped) {
            // The capability checks in the base method throw GenerationException, not
            // DB2Exception, so they pass through the wrapper unchanged.
            PerformReorgRecommendedOperation(() => PerformDeleteColumn(tableName,columnName,onlyIfForeignKeysCanBeDropped));
        }

        private void PerformDeleteColumn(TableName tableName, string columnName, bool onlyIfForeignKeysCanBeDropped) {
            base.DeleteColumn(tableName, columnName, onlyIfForeignKeysCanBeDropped);
        }

        public override void AlterColumn(TableName tableName, Field field) {
            PerformReorgRecommendedOperation(() => PerformAlterColumn(tableName, field));
        }

        private void PerformAlterColumn(TableName tableName, Field field) {
            base.AlterColumn(tableName, field);
        }

        #region DdlUpdater implementation

        protected override IDbConnection CreateConnection() {
            // Returned unopened and without a connection string; BeginTransaction sets
            // ConnectionString and opens it.
            return new DB2Connection();
        }

        protected override string TranslateDataTypeCore(Field field) {
            switch (field.DataType.DataType) {
                case StandardModelDataType.Blob:
                    return "BLOB";
                case StandardModelDataType.Boolean:
                    // Booleans are stored as a one-digit number with no fraction.
                    return "DECIMAL(1,0)";
                case StandardModelDataType.Char:
                    return "CHAR";
                case StandardModelDataType.DateTime:
                    return "TIMESTAMP";
                case StandardModelDataType.Decimal:
                    // Every decimal field gets the same precision 24 and scale 18, whatever the
                    // field.
                    return "DECIMAL({0}, {1})".FormatInvariant(24, 18);
                case StandardModelDataType.Double:
                    return "DOUBLE";
                case StandardModelDataType.Guid:
                    return "CHAR(36)";
                case StandardModelDataType.Int16:
                    return "SMALLINT";
                case StandardModelDataType.Int32:
                    return "INTEGER";
                case StandardModelDataType.Int64:
                    return "BIGINT";
                case StandardModelDataType.Single:
                    // Single shares DOUBLE with Double, so both floating-point sizes map to the
                    // same column type.
                    return "DOUBLE";
                case StandardModelDataType.String:
                    // A result of -1 selects CLOB. Any other value becomes the VARCHAR length,
                    // e.g. 200 gives VARCHAR(200).
                    int length = GetMaximumLength(field);
                    if (length != -1) {
                        return "VARCHAR({0})".FormatInvariant(length);
                    }
                    else {
                        return "CLOB";
                    }
                case StandardModelDataType.TimeSpan:
                    return "BIGINT";
                default:
                    string message = "Can't translate data type '{0}' into DB2 data type".FormatCurrentCulture(field.DataType);
                    throw new GenerationException(message);
            }
        }

        protected override string GetConstraintsCore(Field field, bool forAlter) {
            // forAlter is not consulted, so CREATE TABLE and ALTER TABLE ADD COLUMN get the same
            // clause. Required strings default to an empty string and types in the default branch
            // default to 0, so adding such a column gives existing rows a value. Guid, DateTime
            // and Blob get NOT NULL with no default.
            switch (field.DataType.DataType) {
                case StandardModelDataType.Guid:
                case StandardModelDataType.DateTime:
                case StandardModelDataType.Blob:
                    if (!field.AllowNulls) {
                        return "NOT NULL";
                    }
                    else {
                        return "WITH DEFAULT NULL";
                    }

                case StandardModelDataType.String:
                    if (!field.AllowNulls) {
                        return "NOT NULL WITH DEFAULT ''";
                    }
                    else {
                        return "WITH DEFAULT NULL";
                    }

                default:
                    if (!field.AllowNulls) {
                        return "NOT NULL WITH DEFAULT 0";
                    }
                    else {
                        return "WITH DEFAULT NULL";
                    }
            }
        }

        protected override string GetNullabilitySpecifier(Field field) {
            // Fills placeholder {4} of AlterColumnSql: nullable fields become DROP NOT NULL and
            // required ones SET NOT NULL.
            return field.AllowNulls ? "DROP NOT NULL" : "SET NOT NULL";
        }
        #endregion
    }
}
