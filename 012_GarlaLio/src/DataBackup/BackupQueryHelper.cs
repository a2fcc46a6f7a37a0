/*
 * Runs selects, inserts and updates against one of two databases, chosen per call by a
 * DatabaseType: a SQL Server database through SqlQueryHelper and a SQL Server Compact database
 * through SqlCeQueryHelper, with connection strings from DataBackupManager. Each helper is created
 * on first use and disposed with this object. A transaction exists only on the SQL Server side and
 * only when the constructor is asked for one; callers then end it with LocalDbCommit or
 * LocalDbRollback.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using log4net;
using Microsoft.Practices.Prism;
using GarlaLio.DataBackup.Services;
using GarlaLio.Helpers.QueryHelper;

namespace GarlaLio.DataBackup
{
    internal class BackupQueryHelper : IDisposable
    {
        /// <summary>
        /// Set once in the constructor; it makes LocalDbCommit and LocalDbRollback do nothing when
        /// no transaction was started.
        /// </summary>
        private bool useLocalDbTransaction;
        private SqlQueryHelper _localDb;

        /// <summary>
        /// Created on first access, so an instance used only for the backup side never opens a
        /// connection with the SQL Server connection string.
        /// </summary>
        private SqlQueryHelper LocalDb => _localDb ?? (_localDb = new SqlQueryHelper(DataBackupManager.ConString));

        private SqlCeQueryHelper _backupDb;

        private SqlCeQueryHelper BackupDb => _backupDb ?? (_backupDb = new SqlCeQueryHelper(DataBackupManager.TempConString));

        public BackupQueryHelper(bool useLocalDbTransaction = false)
        {
            this.useLocalDbTransaction = useLocalDbTransaction;
            if (useLocalDbTransaction)
            {
                LocalDb.StartTransaction();
            }
        }

        public void Dispose()
        {
            // Null-conditional calls because either helper may never have been created.
            _localDb?.Dispose();
            _backupDb?.Dispose();
        }

        public void LocalDbRollback()
        {
            if (this.useLocalDbTransaction)
            {
                LocalDb.Rollback();
            }
        }

        public void LocalDbCommit()
        {
            if (this.useLocalDbTransaction)
            {
                LocalDb.Commit();
            }
        }

        /// <summary>
        /// Unlike commit and rollback, this runs whether or not a transaction is in use, and it
        /// creates the local helper if needed.
        /// </summary>
        public void LocalDbSetCheckAll()
        {
            LocalDb.SetCheckAllConstrains(true);
        }

        public void Insert(DataTable source, DatabaseType db)
        {
            // Any DatabaseType other than LocalDB and BackupDB is ignored without error.
            if (db == DatabaseType.LocalDB)
            {
                LocalDb.Insert(source);
            }
            else if (db == DatabaseType.BackupDB)
            {
                BackupDb.Insert(source);
            }
        }

        public DataTable ExecuteGenericSelect(string queryFormat, string tableName, DatabaseType db)
        {
            var result = new DataTable(tableName);
            // queryFormat takes the table name as {0}, and the filled DataTable gets the same
            // name; for example "SELECT * FROM [{0}]" with "Mandant" reads into a table named
            // Mandant.
            var sqlText = string.Format(queryFormat, tableName);
            if (db == DatabaseType.LocalDB)
            {
                using (SqlDataAdapter adapter = LocalDb.CreateDataAdapter(sqlText))
                {
                    adapter.Fill(result);
                }
            }
            else
            {
                using (SqlCeDataAdapter adapter = BackupDb.CreateDataAdapter(sqlText))
                {
                    adapter.Fill(result);
                }
            }
            return result;
        }

        public int ExecuteGenericUpdate(string sql, DatabaseType db)
        {
            // The result is the row count from ExecuteNonQuery; -1 is only the starting value, and
            // both branches overwrite it.
            var result = -1;
            if (db == DatabaseType.LocalDB)
            {
                SqlCommand command = LocalDb.CreateCommand();
                command.CommandText = sql;
                result = command.ExecuteNonQuery();
            }
            else
            {
                SqlCeCommand command = BackupDb.CreateCommand();
                command.CommandText = sql;
                result = command.ExecuteNonQuery();
            }
            return result;
        }
    }
}
