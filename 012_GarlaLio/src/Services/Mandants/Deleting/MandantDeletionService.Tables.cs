using System;
using System.Data.SqlClient;
using System.Linq;
using LinqToDB;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Mandants.Deleting;

public partial class MandantDeletionService
{
    /// <summary>
    /// Deletes the rows of one client table that belong to the client, inside the deletion's
    /// transaction.
    /// </summary>
    private void DeleteMandantenDaten(SqlTransaction transaction, string table, Guid mandantId)
    {
        using (var command = new SqlCommand($"delete from dbo.[{table}] where MandantId = @mandantId", transaction.Connection, transaction))
        {
            command.Parameters.AddWithValue("@mandantId", mandantId);
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Deletes one closing with the rows that hang on it, in the order their keys allow (the statement the
    /// check-out uses on its target), inside the deletion's transaction.
    /// </summary>
    private void DeleteJahresabschluss(SqlTransaction transaction, Guid jahresabschlussId)
    {
        using (var command = new SqlCommand(GarlaLio.DataTransfer.CheckInOut.DeleteJahresabschlussSql, transaction.Connection, transaction))
        {
            command.Parameters.AddWithValue("@JahresabschlussId", jahresabschlussId);
            command.ExecuteNonQuery();
        }
    }

    private static class LockHelper
    {
        /// <summary>
        /// Locks the client's year-ends the way a check-out does (IsLocked, LockDate, LockedBy)
        /// and keeps them in mandant.Jahresabschluesse for the deletion.
        /// </summary>
        internal static void LockMandant(WpSoftDatabase db, Mandant mandant)
        {
            mandant.Jahresabschluesse = db.Jahresabschlusses.Where(j => j.MandantId == mandant.Id).ToList();
            foreach (var jahresabschluss in mandant.Jahresabschluesse)
            {
                jahresabschluss.IsLocked = true;
                jahresabschluss.LockDate = DateTime.Now;
                jahresabschluss.LockedBy = Environment.UserName;
                db.Update(jahresabschluss);
            }
        }
    }
}
