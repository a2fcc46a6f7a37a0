using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        // The archive-on-server and being-created states and the end date of the backup that
        // Windows/RemoveJahresabschlussWindow reads; no column holds them and nothing sets them, so
        // they keep their defaults.
        [NotColumn] public bool IsArchivedOnSynServer { get; set; }
        [NotColumn] public bool IsCreating { get; set; }
        [NotColumn] public DateTime? DatumBackupBeendet { get; set; }
    }
}
