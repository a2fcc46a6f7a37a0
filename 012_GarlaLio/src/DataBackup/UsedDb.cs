/*
 * Selects between two databases; an unset UsedDb defaults to BackupDB, value 0.
 */
namespace GarlaLio.DataBackup
{
    enum UsedDb : int
    {
        BackupDB = 0,
        LocalDB = 1
    }
}
