/*
 * Query and maintenance helpers on the database connection: LINQ queries over Mandants,
 * Formalfelder and Pruefungsteam members, plus a raw SQL delete run inside the connection's own
 * transaction. The queries return deferred sequences, except the Formalfeld lookup, which builds a
 * list at once. The delete commits on success and rolls back on any exception without rethrowing.
 */
using LinqToDB;
using LinqToDB.Data;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using WpDocument = GarlaLio.Models.Entities.WpDocument;

#pragma warning disable IDE1006

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase : DataConnection, IDisposable
    {
        /// <summary>
        /// Deferred query: it runs against the database only when enumerated. A Mandant qualifies
        /// only if its name is null or empty and at least one non-deleted Jahresabschluss has
        /// BackupStatus Temp.
        /// </summary>
        public IEnumerable<Mandant> DeleteableMandants()
        {
            return Mandants.Where(m => string.IsNullOrEmpty(m.MandantName) &&
                                       m.Jahresabschluesse.Any(j => !j.IsDeleted && (BackupStatus) j.BackupStatus ==
                                                                    BackupStatus.Temp));
        }

        public void DeleteMoveableItemsOfJap(Guid japId)
        {
            try
            {

                BeginTransaction();
                // The @0 placeholder is bound by the DataParameter named "0", so japId never
                // enters the SQL text.
                this.Execute("DELETE FROM TbDrittlandHStaatBez WHERE TbDrittlandHStaatBez.TbJahresabschlussId = @0",
                    new DataParameter("0", japId));
                CommitTransaction();
            }
            catch (Exception e)
            {
                Logger.Error("Fehler in DeleteMoveableItemsOfJap(japId = {japId})", e);
                // The exception is swallowed after rollback, so callers cannot tell a failed
                // delete from a successful one.
                RollbackTransaction();
            }
        }


        public int Execute(string sql)
        {
            // Calls the extension through its static class, because an unqualified Execute(sql)
            // would resolve to this instance method and recurse.
            return DataContextExtensions.Execute(this, sql);
        }

        public List<WpFormalfeld> GetFormalfelderOfWpDocument(WpDocument wpDocument)
        {
            // Formalfelder with an empty document id never match, so a document whose Id is
            // Guid.Empty gets an empty list.
            return WpFormalfelders.Where(f => f.WpDocumentId != Guid.Empty && f.WpDocumentId == wpDocument.Id)
                .ToList();
        }



        public IEnumerable<PruefungsTeamMitglied> AllPruefungsTeamMitglieder()
        {
            // Returns every member, archived or not.
            return PruefungsTeamMitglieders;
        }

        public IEnumerable<PruefungsTeamMitglied> PruefungsTeamMitglieder()
        {
            return PruefungsTeamMitglieders.Where(pruefungsTeamMitglied => pruefungsTeamMitglied.IsArchived == false);
        }

        public IEnumerable<PruefungsTeamMitglied> ArchivedPruefungsTeamMitglieder()
        {
            return PruefungsTeamMitglieders.Where(pruefungsTeamMitglied => pruefungsTeamMitglied.IsArchived);
        }
    }
}
