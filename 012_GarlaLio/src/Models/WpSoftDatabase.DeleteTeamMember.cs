/*
 * Removes an audit team member, and optionally the rows that refer to it, as one database
 * transaction. Time management entries and current-year form fields tied to the member are deleted
 * first, then the member row itself. Any exception is logged and rolls back every deletion, but it
 * is not rethrown to the caller.
 */
using log4net;
using LinqToDB;
using LinqToDB.Configuration;
using LinqToDB.Data;
using LinqToDB.DataProvider;
using LinqToDB.DataProvider.SqlServer;
using LinqToDB.Mapping;
using LinqToDB.Tools;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using System;
using System.Data.SqlClient;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB.Common;
using LinqToDB.SqlQuery;
using LinqToDB.Data.RetryPolicy;
using Newtonsoft.Json;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase : DataConnection
    {
        public void CascadingDelete(PruefungsTeamMitglied ptm, bool deleteAdditionalRelations = true)
        {
            try
            {
                BeginTransaction();

                if (deleteAdditionalRelations)
                {
                    // Entries tied to the member either directly or through the archive id are
                    // removed, and the Guid.Empty check makes an empty id match no rows.
                    TimeManagementItems
                        .Where(tmi => tmi.PruefungsTeamMitgliedId == ptm.Id && ptm.Id != Guid.Empty || tmi.PruefungsTeamMitgliedArchivId == ptm.Id && ptm.Id != Guid.Empty)
                        .Delete();
                    // Only form fields of the current annual audit and the member's context are
                    // removed, and only those that name the member id as a string as editor, approver or reviewer.
                    var formalChecks = WpFormalfelders.Where(fc => fc.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && ptm.ContextId == fc.ContextId 
                    && (fc.EditedBy == ptm.Id.ToString() || fc.ApprovedBy == ptm.Id.ToString() || fc.ReviewedBy == ptm.Id.ToString()))
                        .Delete();
                }
                // With an empty id no row matches, so the transaction still commits having deleted
                // nothing here.
                PruefungsTeamMitglieders
                    .Where(ptmInner => ptmInner.Id == ptm.Id && ptm.Id != Guid.Empty)
                    .Delete();

                
                CommitTransaction();
            }
            catch (Exception e)
            {
                Logger.Error("Cascading Delete of PTM (WpSoftDB::CascadingDelete(...))", e);
                RollbackTransaction();
            }
        }
    }
}
