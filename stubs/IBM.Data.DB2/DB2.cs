// Stand-in for IBM.Data.DB2 (IBM DB2 .NET data provider): the members the suite calls; the DB2 client is not here, so opening a connection fails.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public sealed class DB2Connection : DbConnection
    {
        internal static Exception NotHere()
        {
            return new NotSupportedException("The IBM DB2 client is not part of this build.");
        }

        public DB2Connection()
        {
        }

        public DB2Connection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database { get { throw NotHere(); } }
        public override string DataSource { get { throw NotHere(); } }
        public override string ServerVersion { get { throw NotHere(); } }
        /// <summary>
        /// Always Closed here, since Open never succeeds; the real provider reports Open after a
        /// successful Open.
        /// </summary>
        public override ConnectionState State { get { return ConnectionState.Closed; } }
        public override void Open() { throw NotHere(); }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { throw NotHere(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw NotHere(); }
        public new DB2Command CreateCommand() { return new DB2Command { Connection = this }; }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }

    public sealed class DB2Command : DbCommand
    {
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Throws here, so even adding a parameter fails before execution; the real command returns
        /// its parameter collection.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection { get { throw DB2Connection.NotHere(); } }
        public override void Cancel() { }
        public override void Prepare() { throw DB2Connection.NotHere(); }
        protected override DbParameter CreateDbParameter() { throw DB2Connection.NotHere(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw DB2Connection.NotHere(); }
        public override int ExecuteNonQuery() { throw DB2Connection.NotHere(); }
        public override object ExecuteScalar() { throw DB2Connection.NotHere(); }
    }

    public sealed class DB2DataAdapter : DbDataAdapter
    {
        public DB2DataAdapter(DB2Command selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }

    /// <summary>
    /// One error the server reported: its SQLSTATE and native code.
    /// </summary>
    public sealed class DB2Error
    {
        public DB2Error(string sqlState, int nativeError)
        {
            SQLState = sqlState;
            NativeError = nativeError;
        }

        public string SQLState { get; private set; }
        public int NativeError { get; private set; }
    }

    public sealed class DB2ErrorCollection
    {
        private readonly List<DB2Error> _errors;

        public DB2ErrorCollection(IEnumerable<DB2Error> errors)
        {
            _errors = new List<DB2Error>(errors);
        }

        public int Count { get { return _errors.Count; } }

        public DB2Error this[int index] { get { return _errors[index]; } }
    }

    [Serializable]
    public sealed class DB2Exception : DbException
    {
        public DB2Exception(string message, params DB2Error[] errors)
            : base(message)
        {
            Errors = new DB2ErrorCollection(errors);
        }

        public DB2ErrorCollection Errors { get; private set; }
    }
}
