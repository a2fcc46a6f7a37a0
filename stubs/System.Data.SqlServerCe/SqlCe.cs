// Stand-in for System.Data.SqlServerCe (SQL Server Compact 3.5/4.0 ADO.NET provider): the members the suite calls; the Compact engine is not here, so opening a connection fails.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        internal static Exception NotHere()
        {
            return new NotSupportedException("The SQL Server Compact engine is not part of this build.");
        }

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database { get { throw NotHere(); } }
        public override string DataSource { get { throw NotHere(); } }
        public override string ServerVersion { get { throw NotHere(); } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }
        public override void Open() { throw NotHere(); }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { throw NotHere(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw NotHere(); }
        protected override DbCommand CreateDbCommand() { return new SqlCeCommand { Connection = this }; }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();

        /// <summary>
        /// Values added here are only held in a dictionary and never reach a query.
        /// </summary>
        public new SqlCeParameterCollection Parameters { get { return _parameters; } }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Read through a DbCommand reference, Parameters throws here; the real SqlCeCommand
        /// returns its parameter collection.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection { get { throw SqlCeConnection.NotHere(); } }
        public override void Cancel() { }
        public override void Prepare() { throw SqlCeConnection.NotHere(); }
        protected override DbParameter CreateDbParameter() { throw SqlCeConnection.NotHere(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw SqlCeConnection.NotHere(); }
        public override int ExecuteNonQuery() { throw SqlCeConnection.NotHere(); }
        public override object ExecuteScalar() { throw SqlCeConnection.NotHere(); }
    }

    /// <summary>
    /// Holds the named values given to a command.
    /// </summary>
    public sealed class SqlCeParameterCollection
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Add(string parameterName, object value)
        {
            _values.Add(parameterName, value);
        }
    }

    [Serializable]
    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message)
            : base(message)
        {
        }
    }
}
