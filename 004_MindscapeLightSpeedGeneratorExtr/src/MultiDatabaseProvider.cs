using System.Collections.Generic;
using System.Data;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Provides a base for database providers supporting multiple databases within the same connection.
    /// </summary>
    /// <typeparam name="TConnection">The type of database connection</typeparam>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
    public abstract class MultiDatabaseProvider<TConnection> : Provider<TConnection>
        where TConnection : IDbConnection
    {
        /// <summary>
        /// Returns a data table of available databases attached at this connection.
        /// </summary>
        /// <param name="connection">A valid db connection</param>
        /// <returns>DataTable</returns>
        protected abstract DataTable GetDatabasesTable(TConnection connection);

        /// <summary>
        /// Provides a name for the database name field.
        /// </summary>
        /// <value>
        /// The name of the database field.
        /// </value>
        protected abstract string DatabaseNameFieldName { get; }

        /// <summary>
        /// Builds a list of attach database names.
        /// </summary>
        /// <value>
        /// A collection of database names.
        /// </value>
        public sealed override ICollection<string> Databases
        {
            get
            {
                DataTable databases;
                // Opens a fresh connection on every read of this property, so each access queries
                // the server again; the using block disposes it even if GetDatabasesTable throws.
                using (TConnection connection = this.OpenConnection())
                {
                    databases = this.GetDatabasesTable(connection);
                    connection.Close();
                }

                List<string> result = new List<string>();
                foreach (DataRow database in databases.Rows)
                {
                    // The cast assumes the name column is never DBNull; a null database name would
                    // throw InvalidCastException here.
                    string databaseName = (string)database[this.DatabaseNameFieldName];
                    result.Add(databaseName);
                }

                // Callers get a read-only wrapper, so the list cannot be changed through the
                // returned collection; an empty table yields an empty collection, not null.
                return result.AsReadOnly();
            }
        }

        /// <summary>
        /// Closes a connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        protected override void CloseConnection(TConnection connection)
        {
            // Only closes the connection; it is not disposed here.
            connection.Close();
        }
    }
}
