/*
 * Both SQL Server and SQL Server Compact access go through one base class. It opens a single
 * connection lazily on first use and keeps at most one open transaction. Every command or data
 * adapter it creates is enlisted in that transaction. Call StartTransaction before CreateCommand
 * or CreateDataAdapter if the work must be transactional, because objects created earlier are not
 * enlisted afterwards. Dispose commits any transaction still open and then closes the connection.
 * Each subclass supplies the provider's connection and adapter types and adds its own way of
 * inserting a whole DataTable.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using log4net;

namespace GarlaLio.Helpers.QueryHelper
{
    public abstract class QueryHelper<AConnection, ATransaction, ACommand, ADataAdapter> : IDisposable
        where AConnection : IDbConnection
        where ATransaction : IDbTransaction
        where ACommand : IDbCommand
        where ADataAdapter : IDbDataAdapter
    {
        /// <summary>
        /// Being static in a generic class, there is one logger field for each closed combination
        /// of type arguments, shared by all its instances.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(QueryHelper<AConnection, ATransaction, ACommand, ADataAdapter>));

        /// <summary>
        /// Holds default while no transaction is open. Commit, Rollback and Dispose reset it to
        /// default, which lets StartTransaction open a new one.
        /// </summary>
        private ATransaction _Transaction;
        protected ATransaction Transaction { get { return _Transaction; } }

        private AConnection _Connection;
        /// <summary>
        /// The first access creates and opens the connection, and later accesses return the same
        /// open instance. Anything that touches this property, such as StartTransaction or
        /// CreateCommand, can therefore trigger the open.
        /// </summary>
        protected AConnection Connection
        {
            get
            {
                if (_Connection == null)
                {
                    _Connection = this.InternalCreateConnection();
                    if (_Connection == null)
                        throw new ApplicationException("InternalCreateConnection did not return an instance of the connection");

                    try
                    {
                    try
                    {
                        // When the database file is in an older SQL Server Compact format, it is
                        // upgraded in place using the same connection string and then opened a
                        // second time. For SqlConnection this exception type does not arise.
                        _Connection.Open();
                    }
                    catch (SqlCeInvalidDatabaseFormatException ex)
                    {
                        if (_logger.IsDebugEnabled == true)
                            _logger.Debug(ex);

                        SqlCeEngine Engine = null;

                        try
                        {
                            Engine = new SqlCeEngine(_Connection.ConnectionString);
                            Engine.Upgrade(_Connection.ConnectionString);
                        }
                        finally
                        {
                            if (Engine != null)
                                Engine.Dispose();
                        }

                        _Connection.Open();
                    }
                    }
                    catch
                    {
                        // If creation, upgrade or either open fails, the half-built connection is
                        // dropped and the field is reset. The next access then starts from scratch
                        // instead of returning a closed connection.
                        _Connection.Dispose();
                        _Connection = default(AConnection);
                        throw;
                    }
                }

                return _Connection;
            }
        }

        protected abstract AConnection InternalCreateConnection();

        protected abstract ADataAdapter InternalCreateDataAdapter(string selectCommandText, AConnection connection);

        /// <summary>
        /// A transaction still open at disposal is committed, not rolled back. If that commit
        /// throws, the error is only logged, and the finally block still closes and clears the
        /// connection.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this._Transaction != null)
                {
                    this._Transaction.Commit();
                    this._Transaction = default(ATransaction);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Dispose for the QueryHelper", ex);
            }
            finally
            {
                if (this._Connection != null)
                {
                    this._Connection.Close();
                    this._Connection.Dispose();
                    this._Connection = default(AConnection);
                }
            }
        }

        public void StartTransaction()
        {
            // Only one transaction per helper is allowed, so nested or parallel transactions on
            // the same helper are rejected.
            if (this._Transaction != null)
                throw new ApplicationException("A transaction is already open");

            // BeginTransaction returns IDbTransaction, which is cast to the provider type. Any
            // provider mismatch would surface here as an InvalidCastException.
            this._Transaction = (ATransaction)Connection.BeginTransaction();
        }

        public void Commit()
        {
            if (this._Transaction != null)
            {
                this._Transaction.Commit();
                this._Transaction = default(ATransaction);
            }
            else
                throw new ApplicationException("There is no open transaction");
        }

        public void Rollback()
        {
            if (this._Transaction != null)
            {
                this._Transaction.Rollback();
                this._Transaction = default(ATransaction);
            }
            else
                throw new ApplicationException("There is no open transaction");
        }

        public ACommand CreateCommand()
        {
	        // Commands are enlisted only in the transaction that is open at creation time. A
	        // command created before StartTransaction keeps a null Transaction.
	        ACommand result = (ACommand)Connection.CreateCommand();

	        if (this._Transaction != null)
		        result.Transaction = this._Transaction;

	        return result;
        }

        public ADataAdapter CreateDataAdapter(string selectCommandText)
        {
	        ADataAdapter result = InternalCreateDataAdapter(selectCommandText, Connection);

	        // Only the adapter commands that exist are enlisted. An adapter built from select text
	        // alone normally has just SelectCommand set, so the other three are skipped until they
	        // are assigned.
	        if (this._Transaction != null)
	        {
		        if (result.InsertCommand != null)
			        result.InsertCommand.Transaction = this._Transaction;
		        if (result.SelectCommand != null)
			        result.SelectCommand.Transaction = this._Transaction;
		        if (result.UpdateCommand != null)
			        result.UpdateCommand.Transaction = this._Transaction;
		        if (result.DeleteCommand != null)
			        result.DeleteCommand.Transaction = this._Transaction;
	        }

	        return result;
        }
    }

    public class SqlQueryHelper : QueryHelper<SqlConnection, SqlTransaction, SqlCommand, SqlDataAdapter>
    {
        private readonly string _connectionString;

        public SqlQueryHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected override SqlConnection InternalCreateConnection()
        {
            return new SqlConnection(_connectionString);
        }

        protected override SqlDataAdapter InternalCreateDataAdapter(string selectCommandText,
	        SqlConnection connection)
        {
            return new SqlDataAdapter(selectCommandText, connection);
        }

        public void Insert(DataTable source)
        {
            // KeepIdentity writes the identity values found in the DataTable instead of letting
            // the server generate new ones. The copy joins the helper's transaction when one is
            // open. The target table is taken from source.TableName, so that name must match an
            // existing table.
            SqlBulkCopy Importer = new SqlBulkCopy(this.Connection, SqlBulkCopyOptions.KeepIdentity, this.Transaction);
            try
            {
                Importer.DestinationTableName = source.TableName;
                Importer.WriteToServer(source);
            }
            finally
            {
                if (Importer != null)
                    ((IDisposable)Importer).Dispose();

                Importer = null;
            }
        }

        /// <summary>
        /// sp_msforeachtable runs the quoted statement once for each user table, substituting the
        /// table name for the question mark. Passing false disables foreign key and check
        /// constraints so that data can be loaded in any order, and passing true enables them
        /// again.
        /// </summary>
        public void SetCheckAllConstrains(bool checkActive)
        {
            SqlCommand Command = this.CreateCommand();
            try
            {
                if (checkActive == true)
                    Command.CommandText = "EXEC sp_msforeachtable \"ALTER TABLE ? CHECK CONSTRAINT ALL\"";
                else
                    Command.CommandText = "EXEC sp_msforeachtable \"ALTER TABLE ? NOCHECK CONSTRAINT ALL\"";

                int Result = Command.ExecuteNonQuery();
            }
            finally
            {
                if (Command != null)
                    Command.Dispose();
            }
        }
    }

    public class SqlCeQueryHelper : QueryHelper<SqlCeConnection, SqlCeTransaction, SqlCeCommand, SqlCeDataAdapter>
    {
        private readonly string _connectionString;

        public SqlCeQueryHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected override SqlCeConnection InternalCreateConnection()
        {
            return new SqlCeConnection(_connectionString);
        }

        protected override SqlCeDataAdapter InternalCreateDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            return new SqlCeDataAdapter(selectCommandText, connection);
        }

        public void Insert(DataTable source)
        {
            SqlCeCommand Command = this.CreateCommand();
            try
            {
                Command.CommandText = source.TableName;
                // TableDirect opens the table named in CommandText directly, with no SQL query.
                // The updatable result set then allows rows to be inserted through records.
                Command.CommandType = CommandType.TableDirect;

                SqlCeResultSet ResultSet = Command.ExecuteResultSet(ResultSetOptions.Updatable);
                try
                {
                    // A single record is reused for every row, and each Insert writes its current
                    // values as a new row.
                    SqlCeUpdatableRecord Record = ResultSet.CreateRecord();

                    foreach (DataRow Row in source.Rows)
                    {
                        for (int Index = 0; Index < Row.ItemArray.Length; Index += 1)
                        {
                            object Value = Row.ItemArray[Index];
                            // Values are matched by position, so the DataTable's column order must
                            // equal the table's column order. For example, a row holding (5, "a",
                            // null) sets ordinals 0, 1 and 2 in that order.
                            Record.SetValue(Index, Value);
                        }

                        ResultSet.Insert(Record);
                    }
                }
                finally
                {
                    if (ResultSet != null)
                        ResultSet.Dispose();
                }
            }
            finally
            {
                if (Command != null)
                    Command.Dispose();
                Command = null;
            }
        }

        public void CreateDatabase()
        {
            // Creates the empty database file named by the connection string. The file has to
            // exist before the Connection property is first used.
            SqlCeEngine Engine = new SqlCeEngine(_connectionString);
            try
            {
                Engine.CreateDatabase();
            }
            finally
            {
                if (Engine != null)
                {
                    Engine.Dispose();
                    Engine = null;
                }
            }
        }
    }
}
