// Stand-in for VistaDB.NET20 (VistaDB 3/4 ADO.NET provider, namespace VistaDB.Provider): the members the suite calls; the VistaDB engine is not here, so opening a connection fails.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VistaDB.Provider
{
    public sealed class VistaDBConnection : DbConnection
    {
        internal static Exception NotHere()
        {
            return new NotSupportedException("The VistaDB engine is not part of this build.");
        }

        public VistaDBConnection()
        {
        }

        public VistaDBConnection(string connectionString)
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
        public new VistaDBCommand CreateCommand() { return new VistaDBCommand { Connection = this }; }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }

    public sealed class VistaDBCommand : DbCommand
    {
        private readonly VistaDBParameterCollection _parameters = new VistaDBParameterCollection();

        /// <summary>
        /// Values added here are only held in a dictionary and never reach a query.
        /// </summary>
        public new VistaDBParameterCollection Parameters { get { return _parameters; } }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Read through a DbCommand reference, Parameters throws here; the real VistaDBCommand
        /// returns its parameter collection.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection { get { throw VistaDBConnection.NotHere(); } }
        public override void Cancel() { }
        public override void Prepare() { throw VistaDBConnection.NotHere(); }
        protected override DbParameter CreateDbParameter() { throw VistaDBConnection.NotHere(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw VistaDBConnection.NotHere(); }
        public override int ExecuteNonQuery() { throw VistaDBConnection.NotHere(); }
        public override object ExecuteScalar() { throw VistaDBConnection.NotHere(); }
    }

    /// <summary>
    /// Holds the named values given to a command.
    /// </summary>
    public sealed class VistaDBParameterCollection
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void AddWithValue(string parameterName, object value)
        {
            _values.Add(parameterName, value);
        }
    }
}
