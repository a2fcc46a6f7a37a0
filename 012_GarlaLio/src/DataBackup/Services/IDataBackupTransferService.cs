using System;

namespace GarlaLio.DataBackup.Services
{
    /// <summary>
    /// Copies the backup tables of a client between the SQL Server database and the compact
    /// backup database; the source names the direction.
    /// </summary>
    public interface IDataBackupTransferService
    {
        void Transfer(Guid? transferMandantId, Guid? transferJapId, DatabaseType from);
    }
}
