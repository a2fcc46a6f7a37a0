/*
 * Runs backup reads and writes against either a SQL Server connection or a SQL Server Compact
 * file, chosen per call by DatabaseType. Each helper is created lazily on first use from the
 * connection settings in DataBackupManager. In compact mode the SQL Server connection is opened in
 * the constructor, and BeginTransaction only acts in that mode. Dispose releases only the helpers
 * that were actually created.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GarlaLio.DataBackup;
using GarlaLio.DataBackup.Services;
using GarlaLio.Helpers.QueryHelper;

namespace Holders;

internal class BackupDataAccess : IDisposable
{
    /// <summary>
    /// Set once; controls the eager SQL Server connection and whether BeginTransaction does
    /// anything.
    /// </summary>
    private readonly bool compact;
    private SqlQueryHelper _sqlHelper;
    private SqlCeQueryHelper _sqlCeHelper;

    public BackupDataAccess(bool compact = false)
    {
        this.compact = compact;
        if (compact)
            SqlHelper.OpenConnection();
    }
    private SqlQueryHelper SqlHelper => _sqlHelper ??= new SqlQueryHelper(DataBackupManager.ServerName);
    private SqlCeQueryHelper CeHelper => _sqlCeHelper ??= new SqlCeQueryHelper(DataBackupManager.BackupDbConnection);

    public void Dispose()
    {
        _sqlHelper?.Dispose();
        _sqlCeHelper?.Dispose();
    }

    public void BeginTransaction()
    {
        if (!compact) return;

        SqlHelper.BeginTransaction();
    }
    public void SetConstraints()
    {
        SqlHelper.SetConstraints(true);
    }

    public void InsertTable(DataTable table, DatabaseType controllTyp)
    {
        // Only Sql and SqlCe are handled here; any other value does nothing, while LoadTable and
        // RunScalarQuery send every non-Sql value to the Compact helper.
        if (controllTyp == DatabaseType.Sql)
        {
            SqlHelper.InsertTable(table);
        }
        else if (controllTyp == DatabaseType.SqlCe)
        {
            CeHelper.InsertTable(table);
        }
    }

    public DataTable LoadTable(string query, string tableName, DatabaseType controllTyp)
    {
        var table = new DataTable(tableName);
        // The query's {0} placeholder receives the table name, e.g. "SELECT * FROM {0}" with "Jap"
        // becomes "SELECT * FROM Jap".
        var sql = string.Format(query, tableName);
        if (controllTyp == DatabaseType.Sql)
        {
            using var adapter = SqlHelper.GetDataAdapter(sql);
            adapter.Fill(table);
        }
        else
        {
            using var adapter = CeHelper.GetDataAdapter(sql);
            adapter.Fill(table);
        }
        
        return table;
    }

    public int RunScalarQuery(string query, DatabaseType controllTyp)
    {
        var counier = 0;
        if (controllTyp == DatabaseType.Sql)
        {
            var cmdDb = SqlHelper.GetCommand();
            cmdDb.CommandText = query;
            // A null scalar converts to 0; a DBNull result makes Convert.ToInt32 throw.
            counier = Convert.ToInt32(cmdDb.ExecuteScalar());
        }
        else
        {
            var cmdDb = CeHelper.GetCommand();
            cmdDb.CommandText = query;
            counier = Convert.ToInt32(cmdDb.ExecuteScalar());
        }
        return counier;
    }
}
