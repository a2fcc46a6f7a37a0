/*
 * Turns model changes into DDL text and runs it on a connection owned by the updater. Providers
 * override the SQL format strings, the type and constraint mapping and the connection factory. The
 * public operations fill those strings with escaped names, translated types and constraints, then
 * hand the text to ExecuteSql. BeginTransaction must run first, since it creates the connection
 * and transaction that ExecuteSql, ExecuteScalarSql, Commit and Rollback use. In log-only mode it
 * puts in null connection, transaction and command objects, so statements only reach SqlLog and
 * the version query throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Extraction {
    using Properties;
    internal abstract class DdlUpdater : DatabaseUpdater {
        /// <summary>
        /// Set only by BeginTransaction and null until then, so Connection and both execute methods
        /// need BeginTransaction first.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Either a real transaction from the connection, or NullDbTransaction when
        /// AllowsTransactions is false; Commit and Rollback call it directly.
        /// </summary>
        private IDbTransaction _transaction;

        //properties to be overridden by specific DB implementations
        #region Properties overridden by specific DB implementations
        protected abstract string AddTableSql { get; }
        protected abstract string RenameTableSql { get; }
        protected abstract string RenameColumnSql { get; }
        protected virtual string AddJoinTableSql {
            get {
                // Placeholders: {0} escaped table, {1} column and foreign key text from
                // AddJoinTable, which ends in a comma, {2} plain table name used in the constraint
                // name, {3} comma-separated key columns.
                return "CREATE TABLE {0} ({1} CONSTRAINT PK_{2} PRIMARY KEY ({3}))";
            }
        }
        protected abstract string ColumnSql { get; }
        protected abstract string AddColumnSql { get; }
        protected abstract string AddReferenceColumnSql { get; }
        protected abstract string DeleteColumnSql { get; }
        protected abstract string GetVersionNumberSql { get; }
        protected abstract string InsertVersionNumberSql { get; }
        protected abstract string UpdateVersionNumberSql { get; }
        protected abstract string AlterColumnSql { get; }
        protected abstract string DeleteTableSql { get; }

        /// <summary>
        /// Passed as {4} to AddTableSql; empty by default.
        /// </summary>
        protected virtual string TableCreationModifiers { get { return string.Empty; } }
        /// <summary>
        /// {0} column, {1} escaped target table, {2} target column.
        /// </summary>
        protected virtual string FKSuffixSql { get { return "FOREIGN KEY ({0}) REFERENCES {1}({2})"; } }

        #endregion


        //abstract methods to be overriden
        #region Methods overridden by specific DB implementations
        protected abstract IDbConnection CreateConnection();
        protected abstract string TranslateDataTypeCore(Field field);
        protected abstract string GetConstraintsCore(Field field, bool forAlter);
        #endregion

        #region Implementation of DatabaseUpdater
        public override IDbConnection Connection {
            get {
                return _connection;
            }
        }

        /// <summary>
        /// Builds one CREATE TABLE statement. Each plain field, then each foreign key field, adds a
        /// comma, a line break and its name, type and constraints; each foreign key field then adds
        /// a FOREIGN KEY clause. fkFields is enumerated twice. Example: field Name plus foreign key
        /// CustomerId to Customer.Id yields entries for Name, then CustomerId, then FOREIGN KEY
        /// (CustomerId) REFERENCES Customer(Id), all after the identity column.
        /// </summary>
        public override void AddTable(TableName tableName, Field identityField, IEnumerable<Field> fields, IEnumerable<ForeignKeyField> fkFields) {
            var columnSql = new StringBuilder();
            foreach (Field field in fields) {
                var dataType = TranslateDataType(field);
                var constraints = GetConstraints(field, false);
                var columnName = GetColumnName(field);
                // The comma comes before each entry so the text can follow the identity column in
                // AddTableSql; with no fields and no foreign keys, {3} is empty.
                columnSql.AppendLine(",");
                columnSql.AppendFormat(CultureInfo.InvariantCulture, ColumnSql, columnName, dataType, constraints);
            }

            foreach (var field in fkFields) {
                string dataType = TranslateDataType(field);
                var constraints = GetConstraints(field, false);
                var columnName = GetColumnName(field);
                columnSql.AppendLine(",");
                columnSql.AppendFormat(CultureInfo.InvariantCulture, ColumnSql, columnName, dataType, constraints);
            }

            foreach (var field in fkFields) {
                var columnName = GetColumnName(field);
                columnSql.AppendLine(",");
                columnSql.AppendFormat(CultureInfo.InvariantCulture, FKSuffixSql, columnName, EscapedTableNameText(field.TargetTable), field.TargetColumn);
            }

            var idType = TranslateDataType(identityField);
            // The identity field's Name is used as-is, without GetColumnName or escaping, and gets
            // no constraints from GetConstraints.
            var tableSql = AddTableSql.FormatInvariant(EscapedTableNameText(tableName), identityField.Name, idType, columnSql.ToString(), TableCreationModifiers);
            ExecuteSql(tableSql);
        }

        /// <summary>
        /// Columns first, then foreign key clauses, each followed by a comma, so the text ends with
        /// a comma before CONSTRAINT in AddJoinTableSql. Example: fields A and B give A's column,
        /// B's column and their two FOREIGN KEY clauses, the key list "A,B", and a constraint named
        /// PK_ plus the table name. fields is enumerated three times.
        /// </summary>
        public override void AddJoinTable(TableName tableName, IEnumerable<ForeignKeyField> fields) {
            var columnSql = new StringBuilder();
            foreach (var field in fields) {
                var dataType = TranslateDataType(field);
                var constraints = GetConstraints(field, false);
                var columnName = GetColumnName(field);
                columnSql.AppendFormat(CultureInfo.InvariantCulture, ColumnSql, columnName, dataType, constraints);
                columnSql.AppendLine(",");
            }

            foreach (var field in fields) {
                var columnName = GetColumnName(field);
                columnSql.AppendFormat(CultureInfo.InvariantCulture, FKSuffixSql, columnName, EscapedTableNameText(field.TargetTable), field.TargetColumn);
                columnSql.AppendLine(",");
            }

            var columns = string.Join(",", fields.Select(fkField => GetColumnName(fkField)).ToArray());
            var escapedNameColumns = columnSql.ToString();
            var tableSql = AddJoinTableSql.FormatInvariant(EscapedTableNameText(tableName), escapedNameColumns, tableName.Name, columns);
            ExecuteSql(tableSql);
        }

        public override void RenameTable(TableName oldTable, TableName newTable) {
            var sql = RenameTableSql.FormatInvariant(EscapedTableNameText(oldTable), EscapedTableNameText(newTable));
            ExecuteSql(sql);
        }

        public override void RenameColumn(TableName table, string oldName, string newName) {
            // Providers choose from four placeholders: {0} owner, table and old name dotted and
            // unescaped, {1} new name, {2} escaped table, {3} escaped old name.
            var sql = RenameColumnSql.FormatInvariant(FullyQualifiedField(table, oldName), newName, EscapedTableNameText(table), EscapedObjectName(oldName));
            ExecuteSql(sql);
        }

        /// <summary>
        /// Returns a DatabaseVersion instead of throwing in the expected cases. A NULL or missing
        /// value sets NoValue, and a database exception, taken to mean the version table is absent,
        /// sets NoTable. Any other exception propagates.
        /// </summary>
        public override DatabaseVersion VersionNumber(TableName tableName) {
            var version = new DatabaseVersion();

            try {
                var sql = GetVersionNumberSql.FormatInvariant(EscapedTableNameText(tableName));
                object o = ExecuteScalarSql(sql);

                if (o == DBNull.Value || o == null) {
                    version.Error = VersionError.NoValue;
                }
                else {
                    version.Text = o.ToString();
                }
            }
            catch (Exception e) {
                if (IsDatabaseException(e)) {
                    version.Error = VersionError.NoTable;
                }
                else {
                    throw;
                }
            }

            return version;
        }

        /// <summary>
        /// Decides which failures VersionNumber reports as NoTable; providers whose errors don't
        /// derive from DbException can widen it.
        /// </summary>
        protected virtual bool IsDatabaseException(Exception ex) {
            return ex is System.Data.Common.DbException;
        }

        /// <summary>
        /// Reads the current version first. NoValue means the table has no value yet, so INSERT is
        /// used; every other result, NoTable included, uses UPDATE.
        /// </summary>
        public override void SetVersion(TableName tableName, string version) {
            var databaseVersion = VersionNumber(tableName);

            string sql = UpdateVersionNumberSql;
            if (databaseVersion.Error == VersionError.NoValue) {
                sql = InsertVersionNumberSql;
            }

            var ignored = databaseVersion.Error; //VersionError.None and VersionError.NoValue are equivalent for
            //our purposes here - we just want to change the version number in the database

            var formattedSql = StringUtils.FormatInvariant(sql, EscapedTableNameText(tableName), version);
            ExecuteSql(formattedSql);
        }

        public override void DeleteTable(TableName tableName) {
            var sql = DeleteTableSql.FormatInvariant(EscapedTableNameText(tableName));
            ExecuteSql(sql);
        }

        public override void AddColumn(TableName tableName, Field field) {
            var sqlType = TranslateDataType(field);
            // forAlter is true here, unlike in AddTable, so providers can emit different clauses
            // for ALTER TABLE.
            var constraints = GetConstraints(field, true);
            var columnName = GetColumnName(field);
            var sql = StringUtils.FormatInvariant(AddColumnSql, EscapedTableNameText(tableName), columnName, sqlType, constraints);

            ExecuteSql(sql);
        }

        public override void AddReferenceColumn(TableName tableName, ForeignKeyField referenceField) {
            // When a provider turns CanAddReferenceColumns off, a GenerationException is thrown
            // and no SQL runs.
            if (CanAddReferenceColumns) {
                var sql = CreateAddReferenceColumnSql(tableName, referenceField);
                ExecuteSql(sql);
            }
            else {
                throw new GenerationException("This database provider does not support adding references.");
            }
        }

        /// <summary>
        /// Fills AddReferenceColumnSql: {0} escaped table, {1} column, {2} type, {3} constraints,
        /// {4} escaped target table, {5} target column, {6} and {7} the bare names of the source
        /// and target tables.
        /// </summary>
        protected virtual string CreateAddReferenceColumnSql(TableName tableName, ForeignKeyField referenceField) {
            var sqlType = TranslateDataType(referenceField);
            var constraints = GetConstraints(referenceField, true);
            var columnName = GetColumnName(referenceField);
            var sql = StringUtils.FormatInvariant(AddReferenceColumnSql, 
                EscapedTableNameText(tableName), columnName, sqlType, constraints, EscapedTableNameText(referenceField.TargetTable), referenceField.TargetColumn, EmbeddableTableNameText(tableName), EmbeddableTableNameText(referenceField.TargetTable));
            return sql;
        }

        protected virtual bool CanAddReferenceColumns {
            get {
                return true;
            }
        }

        /// <summary>
        /// Both checks run before any SQL. Deleting must be supported at all, and when
        /// onlyIfForeignKeysCanBeDropped is set, dropping reference columns must be supported too.
        /// The column name goes into {1} unescaped, and {2} carries the unescaped table text.
        /// </summary>
        public override void DeleteColumn(TableName tableName, string columnName, bool onlyIfForeignKeysCanBeDropped) {
            if (!CanDeleteColumns) {
                throw new GenerationException("This database provider does not support deleting columns.");
            }
            if (onlyIfForeignKeysCanBeDropped && !CanDeleteReferenceColumns) {
                throw new GenerationException("This database provider does not support deleting reference columns.");
            }
            var sql = DeleteColumnSql.FormatInvariant(EscapedTableNameText(tableName), columnName, UnescapedTableNameText(tableName));
            ExecuteSql(sql);
        }

        public override void AlterColumn(TableName tableName, Field field) {
            if (CanAlterColumns) {
                string sqlType = TranslateDataType(field);
                // Goes through the GetConstraintsForAlterColumn hook so providers can take the
                // table into account.
                string constraints = GetConstraintsForAlterColumn(tableName, field);
                var columnName = GetColumnName(field);
                var nullability = GetNullabilitySpecifier(field);
                // {0} escaped table, {1} column, {2} type, {3} constraints, {4} nullability, {5}
                // unescaped table; each template uses the ones it needs.
                var sql = AlterColumnSql.FormatInvariant(EscapedTableNameText(tableName), columnName, sqlType, constraints, nullability, UnescapedTableNameText(tableName));
                ExecuteSql(sql);
            }
            else {
                throw new GenerationException("This database provider does not support altering columns.");
            }

        }

        protected virtual bool CanAlterColumns {
            get {
                return true;
            }
        }

        protected virtual bool SupportsOwners {
            get {
                return true;
            }
        }
        /// <summary>
        /// An owner prefix is used only when the provider supports owners and the name has a
        /// non-empty owner.
        /// </summary>
        bool HasAndCanUseOwner(DatabaseObjectName name) {
            return SupportsOwners && !string.IsNullOrEmpty(name.Owner);
        }

        public override void ExecuteNativeCommand(object command) {
            var sql = command as string;
            // Only non-empty strings are accepted; any other object, null or empty text gives
            // ArgumentException.
            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentException("command must be a SQL string", "command");
            }
            ExecuteSql(sql);
        }
        #endregion

        /// <summary>
        /// Plain dotted name with no escaping. Example: owner sales, table Orders and field Id give
        /// sales.Orders.Id, or Orders.Id without an owner.
        /// </summary>
        protected string FullyQualifiedField(TableName tableName, string fieldName) {

            if (HasAndCanUseOwner(tableName)) {
                return "{0}.{1}.{2}".FormatInvariant(tableName.Owner, tableName.Name, fieldName);
            }
            else {
                return "{0}.{1}".FormatInvariant(tableName.Name, fieldName);
            }

        }

        /// <summary>
        /// Escapes owner and name separately so the dot stays outside any quoting; with the default
        /// EscapedObjectName the result equals UnescapedTableNameText.
        /// </summary>
        protected virtual string EscapedTableNameText(TableName tableName) {

            if (HasAndCanUseOwner(tableName)) {
                return EscapedObjectName(tableName.Owner) + "." + EscapedObjectName(tableName.Name);
            }
            else {
                return EscapedObjectName(tableName.Name);
            }
        }

        protected virtual string UnescapedTableNameText(TableName tableName) {

            if (HasAndCanUseOwner(tableName)) {
                return tableName.Owner + "." + tableName.Name;
            }
            else {
                return tableName.Name;
            }
        }
        protected virtual string EscapedObjectName(string baseObjectName) {
            return baseObjectName;
        }
        /// <summary>
        /// Bare table name without owner or escaping, supplied as {6} and {7} of
        /// AddReferenceColumnSql.
        /// </summary>
        protected virtual string EmbeddableTableNameText(TableName tableName) {
            return tableName.Name;
        }

        /// <summary>
        /// Logs the whole text once, then runs each piece from BatchSafe as its own non-query
        /// command with CommandTimeout. A failing piece throws and the remaining pieces are not
        /// run. Earlier pieces stay in the open transaction until Commit or Rollback.
        /// </summary>
        internal void ExecuteSql(string sql) {
            SqlLog.Append(sql);
            foreach (var item in BatchSafe(sql)) {
                using (var command = Connection.CreateCommand()) {
                    if (AllowsTransactions) {
                        command.Transaction = _transaction;
                    }
                    command.CommandText = item;
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = CommandTimeout;

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the scalar of the first piece from BatchSafe only, without setting
        /// CommandTimeout. If BatchSafe yields nothing, an ExtractionException carrying the SQL is
        /// thrown.
        /// </summary>
        protected object ExecuteScalarSql(string sql) {
            SqlLog.Append(sql);
            foreach (var item in BatchSafe(sql)) {
                using (var command = Connection.CreateCommand()) {
                    if (AllowsTransactions) {
                        command.Transaction = _transaction;
                    }
                    command.CommandText = item;
                    command.CommandType = CommandType.Text;

                    return command.ExecuteScalar();
                }
            }
            throw new ExtractionException(string.Format(Resources.ScalarQueryDidNotReturnResult,sql));
        }

        /// <summary>
        /// By default the text stays one piece; providers can split multi-statement SQL here.
        /// </summary>
        protected virtual IEnumerable<String> BatchSafe(string sql) {
            yield return sql;
        }

        public override  void Commit() {
            // Needs BeginTransaction first; when _transaction is NullDbTransaction this does
            // nothing.
            _transaction.Commit();
        }

        public override  void Rollback() {
            _transaction.Rollback();
        }

        /// <summary>
        /// The transaction and connection are released only if BeginTransaction created them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only when disposing: the transaction is disposed and the connection closed. The null
            // checks cover the case where BeginTransaction never ran.
            if(disposing) {
                if (_transaction != null) {
                    _transaction.Dispose();
                }
                if (_connection != null) {
                    _connection.Close();
                }
            }
            base.Dispose(disposing);
        }

        protected override void BeginTransaction() {
            // Log-only runs get a connection whose commands do nothing and return 0, so ExecuteSql
            // still logs every statement.
            if (LogOnly) {
                _connection = NullDbConnection.Instance;
            }
            else {
                _connection = CreateConnection();
            }
            // Set after the connection is chosen; NullDbConnection ignores it.
            _connection.ConnectionString = ConnectionString;
            _connection.Open();
            // With AllowsTransactions false, ExecuteSql attaches no transaction, and Commit and
            // Rollback act on NullDbTransaction and do nothing.
            _transaction = AllowsTransactions ? Connection.BeginTransaction() : NullDbTransaction.Instance;
        }

        protected virtual bool AllowsTransactions {
            get {
                return true;
            }
        }

        /// <summary>
        /// Precedence: an explicit DbDataTypeNameOverride, then a non-empty name from
        /// DataTypeResolver, then the provider mapping. Only the provider mapping gets the identity
        /// suffix. If a provider keeps the base IdentityColumnTypeSuffix, identity fields throw
        /// GenerationException here.
        /// </summary>
        protected string TranslateDataType(Field field) {
            if (!string.IsNullOrEmpty(field.DbDataTypeNameOverride)) {
                return field.DbDataTypeNameOverride;
            }
            if (DataTypeResolver != null) {
                var dataTypeName = DataTypeResolver.GetDatabaseType(field.DataType);
                if (!string.IsNullOrEmpty(dataTypeName)) {
                    return dataTypeName;
                }
            }
            string baseTypeName = TranslateDataTypeCore(field);

            if ((field.FieldOptions & FieldOptions.Identity) == FieldOptions.Identity) {
                baseTypeName = IdentityTypeName(baseTypeName);
            }
            return baseTypeName;
        }
        protected string GetConstraints(Field field, bool forAlter) {
            var constraints = GetConstraintsCore(field, forAlter);
            // Appends to whatever the provider returned, e.g. NOT NULL becomes NOT NULL UNIQUE.
            if(field.HasAttribute<ValidateUniqueAttributeModel>()) {
                constraints += " UNIQUE";
            }
            return constraints;
        }

        protected virtual string IdentityTypeName(string baseDataTypeName) {
            // Base type, a space, then the provider's suffix.
            return baseDataTypeName + " " + IdentityColumnTypeSuffix;
        }

        protected virtual string IdentityColumnTypeSuffix {
            get {
                throw new GenerationException("Can't create identity/autoincrement columns on this database");
            }
        }

        
        protected virtual string GetNullabilitySpecifier(Field field) {
            // The text starts with --, which SQL treats as a comment up to the line break, so
            // substituting it into a template adds no clause.
            return "-- ERROR: Nullability specifier used on a database that does not require it\r\n";
        }
        protected virtual string GetConstraintsForAlterColumn(TableName tableName, Field field)
        {
            return this.GetConstraints(field, true);
        }

        /// <summary>
        /// Used when there is no real transaction: Commit, Rollback and Dispose do nothing,
        /// Connection is null, and one shared instance serves every caller.
        /// </summary>
        private class NullDbTransaction : IDbTransaction {
            internal static readonly IDbTransaction Instance = new NullDbTransaction();
            #region IDbTransaction Members

            public void Commit() { }

            public IDbConnection Connection {
                get { return null; }
            }

            public IsolationLevel IsolationLevel {
                get { return IsolationLevel.Chaos; }
            }

            public void Rollback() { }

            #endregion

            #region IDisposable Members

            public void Dispose() { }

            #endregion
        }

        /// <summary>
        /// Connection for log-only runs: Open and Close do nothing, the connection string is
        /// discarded, and every command it creates is the shared NullDbCommand.
        /// </summary>
        private class NullDbConnection : IDbConnection {
            internal static readonly IDbConnection Instance = new NullDbConnection();
            #region IDbConnection Members

            public IDbTransaction BeginTransaction(IsolationLevel il) {
                return NullDbTransaction.Instance;
            }

            public IDbTransaction BeginTransaction() {
                return NullDbTransaction.Instance;
            }

            public void ChangeDatabase(string databaseName) { }

            public void Close() { }

            public string ConnectionString {
                get { return null; }
                set { }
            }

            public int ConnectionTimeout {
                get { return 0; }
            }

            public IDbCommand CreateCommand() {
                return NullDbCommand.Instance;
            }

            public string Database {
                get { return string.Empty; }
            }

            public void Open() { }

            public ConnectionState State {
                get { return ConnectionState.Broken; }
            }

            #endregion

            #region IDisposable Members

            public void Dispose() {
                throw new NotImplementedException();
            }

            #endregion
        }

        /// <summary>
        /// ExecuteNonQuery returns 0 without doing anything. ExecuteScalar and both ExecuteReader
        /// overloads throw GenerationException, so VersionNumber cannot read a version in log-only
        /// mode.
        /// </summary>
        private class NullDbCommand : IDbCommand {

            internal static readonly IDbCommand Instance = new NullDbCommand();

            #region IDbCommand Members

            public void Cancel() {
            }

            public string CommandText {
                get {
                    return string.Empty;
                }
                set {
                }
            }

            public int CommandTimeout {
                get {
                    return 0;
                }
                set {
                }
            }

            public CommandType CommandType {
                get {
                    return CommandType.Text;
                }
                set {
                }
            }

            public IDbConnection Connection {
                get {
                    return NullDbConnection.Instance;
                }
                set {
                }
            }

            public IDbDataParameter CreateParameter() {
                return null;
            }

            public int ExecuteNonQuery() {
                return 0;
            }

            public IDataReader ExecuteReader(CommandBehavior behavior) {
                throw new GenerationException("Can't get the return values of a query through this updater");
            }

            public IDataReader ExecuteReader() {
                throw new GenerationException("Can't get the return values of a query through this updater");
            }

            public object ExecuteScalar() {
                throw new GenerationException("Can't get the return values of a query through this updater");
            }

            public IDataParameterCollection Parameters {
                get { return null; }
            }

            public void Prepare() {
            }

            public IDbTransaction Transaction {
                get {
                    return NullDbTransaction.Instance;
                }
                set {
                }
            }

            public UpdateRowSource UpdatedRowSource {
                get {
                    return UpdateRowSource.None;
                }
                set {
                }
            }

            #endregion

            #region IDisposable Members

            public void Dispose() {
               
            }

            #endregion
        }
    }
}
