#region

using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

#endregion

// ReSharper disable MemberHidesStaticFromOuterClass

// ReSharper disable BuiltInTypeReferenceStyle

// ReSharper disable PossibleInvalidOperationException

// ReSharper disable PossibleMultipleEnumeration

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        #region Private Methods

        private PruefungsTeamMitglied ResolveTeamMember(
            WpSoftDatabase db,
            PruefungsTeamMitglied teamMember,
            Jahresabschluss jahresabschluss)
        {
            // Returns the matching member of the target statement, a newly created one, or null
            // when the member cannot be carried over; null is also returned when db or the
            // statement is null.
            TeamAssignmentContext context = new TeamAssignmentContext();
            context.AnnualReport = jahresabschluss;
            context.OtherTeamMember = teamMember;

            PruefungsTeamMitglied result = null;

            if (db != null && context.AnnualReport != null)
            {
                Holders.InstanceHolder1266.Invoke(db, context.AnnualReport);

                ITable<PruefungsTeamMitglied> teamMemberTable = Holders.StateHolder24.Invoke(db);
                List<PruefungsTeamMitglied> members = teamMemberTable
                    .Where(x => x.JahresabschlussId == context.AnnualReport.Id)
                    .ToList();
                // Only members of the target statement are searched, loaded into memory first so
                // MatchesTeamMember can run as a plain delegate.
                PruefungsTeamMitglied existing = members.FirstOrDefault(context.MatchesTeamMember);

                // A member already handled in this run is reused without logging again, so
                // repeated calls for the same source member stay silent.
                if (ProcessedIds.Contains(Holders.FocusManager.Invoke(context.OtherTeamMember)) && existing != null)
                {
                    result = existing;
                }
                else if (existing != null)
                {
                    // A match that was not created in this run is still returned, but the
                    // duplicate is logged.
                    result = existing;
                    Holders.InstanceHolder1276.Invoke(
                        this,
                        Holders.StringPool.ReadPackedString(395868)
                        + Holders.InstanceHolder11210.Invoke(existing)
                        + Holders.StringPool.ReadPackedString(395921));
                }
                else if (Holders.SpruceMarker.Invoke(Holders.SingletonHolder1064.Invoke(context.AnnualReport)) < Holders.EmbeddedData.ReadInt32(85088)
                         || Holders.SharedHolder0934.Invoke(context.OtherTeamMember)
                         || Holders.SingletonHolder912.Invoke(context.OtherTeamMember))
                {
                    result = Holders.StaticHolder0904.Invoke(context.OtherTeamMember);
                    Holders.InstanceHolder1126.Invoke(result, Holders.SingletonHolder0242.GetRequiredGuid(context.AnnualReport));

                    // Only these two kinds of member replace existing holders; the deletions run
                    // before the new member is saved, so the old and new holder never coexist in
                    // the target statement.
                    if (Holders.SharedHolder0934.Invoke(context.OtherTeamMember)
                        || Holders.SingletonHolder912.Invoke(context.OtherTeamMember))
                    {
                        IEnumerable<PruefungsTeamMitglied> replacedMembers = null;
                        // The role is read from the new member, not the source, to pick which
                        // existing holders are removed.
                        if (Holders.SharedHolder0934.Invoke(result))
                        {
                            replacedMembers = Holders.Holder0514.Invoke(context.AnnualReport)
                                .Where(PredicateCache.Instance.IsCurrentTeamMember);
                        }
                        else if (Holders.SingletonHolder912.Invoke(result))
                        {
                            replacedMembers = Holders.Holder0514.Invoke(context.AnnualReport)
                                .Where(PredicateCache.Instance.IsEligibleTeamMember);
                        }

                        // replacedMembers stays null when neither role check on the result passes,
                        // and nothing is deleted then.
                        if (replacedMembers != null)
                        {
                            foreach (PruefungsTeamMitglied replacedMember in replacedMembers)
                            {
                                db.Delete(replacedMember);
                            }
                        }
                    }

                    Holders.InstanceHolder1266.Invoke(db, result);

                    // A second copy of the source member is saved for the same statement, with the
                    // flag set from embedded data.
                    PruefungsTeamMitglied copy = Holders.StaticHolder0904.Invoke(context.OtherTeamMember);
                    Holders.InstanceHolder1126.Invoke(copy, Holders.SingletonHolder0242.GetRequiredGuid(context.AnnualReport));
                    Holders.Hearth2.Invoke(copy, Holders.EmbeddedData.ReadInt32(85092) != 0);
                    Holders.InstanceHolder1266.Invoke(db, copy);
                    // ProcessedIds is updated only after both inserts, so a failure before this
                    // point lets a later call retry the member.
                    Holders.SelfHolder073.Invoke(db);
                    ProcessedIds.Add(Holders.FocusManager.Invoke(context.OtherTeamMember));
                }
                else
                {
                    // The member is skipped and the limit read from embedded data is included in
                    // the log text.
                    int limit = Holders.EmbeddedData.ReadInt32(85116);
                    Holders.InstanceHolder1276.Invoke(
                        this,
                        Holders.StringPool.ReadPackedString(395868)
                        + Holders.InstanceHolder1394.Invoke(context.OtherTeamMember)
                        + Holders.StringPool.ReadPackedString(396053)
                        + limit.ToString()
                        + Holders.StringPool.ReadPackedString(182640));
                    // Null tells the caller the member was not transferred.
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each column named in args from the single matching source record to the single
        /// matching target record, both looked up by legacyId and the statement ids taken from
        /// dbTransferInfo.
        /// </summary>
        private void BuildTransferQueries(
            DbTransferInfo dbTransferInfo,
            QueryBuilder query,
            Guid legacyId,
            string kind = null,
            params string[] args)
        {
            string sourceTable = Holders.InstanceHolder923.Invoke(dbTransferInfo)
                                 + Holders.StringPool.ReadPackedString(384459);
            ColumnValues sourceColumns = Holders.StaticHolder137.Invoke(
                new[] { Holders.StringPool.ReadPackedString(53407) });
            List<Dictionary<string, object>> sourceRows = Holders.StaticHolder962.Invoke(
                query,
                sourceTable,
                sourceColumns,
                Holders.StringPool.ReadPackedString(396174)
                + legacyId.ToString()
                + Holders.StringPool.ReadPackedString(367365)
                + Holders.SingletonHolder0242.GetRequiredGuid(Holders.SingletonHolder28.Invoke(dbTransferInfo)).ToString()
                + Holders.StringPool.ReadPackedString(19577));

            string targetTable = Holders.StringPool.ReadPackedString(135569);
            ColumnValues targetColumns = Holders.StaticHolder137.Invoke(
                new[] { Holders.StringPool.ReadPackedString(53407) });
            List<Dictionary<string, object>> targetRows = Holders.StaticHolder962.Invoke(
                query,
                targetTable,
                targetColumns,
                Holders.StringPool.ReadPackedString(396174)
                + legacyId.ToString()
                + Holders.StringPool.ReadPackedString(367365)
                + Holders.SingletonHolder0242.GetRequiredGuid(Holders.SingletonHolder021.Invoke(dbTransferInfo)).ToString()
                + Holders.StringPool.ReadPackedString(19577));

            // Nothing is copied unless exactly one row matches on each side; zero or several
            // matches skip the whole transfer silently.
            if (sourceRows.Count == 1 && targetRows.Count == 1)
            {
                Guid sourceId = (Guid)sourceRows[0][Holders.StringPool.ReadPackedString(53407)];
                Guid targetId = (Guid)targetRows[0][Holders.StringPool.ReadPackedString(53407)];

                // An empty args list produces no statements.
                foreach (string column in args)
                {
                    string sql = Holders.StringPool.ReadPackedString(396221)
                                 + column
                                 + Holders.StringPool.ReadPackedString(388406)
                                 + targetId.ToString()
                                 + Holders.StringPool.ReadPackedString(19577);
                    // Without kind the statement uses one fixed filter; with kind, the value is
                    // embedded as a quoted literal.
                    if (kind == null)
                    {
                        sql = sql + Holders.StringPool.ReadPackedString(396256);
                    }
                    else
                    {
                        sql = sql
                              + Holders.StringPool.ReadPackedString(396301)
                              + kind.Replace("'", "''")
                              + Holders.StringPool.ReadPackedString(19577);
                    }

                    // This statement for the target is queued before the column copy for the same
                    // column, keeping that order per column.
                    Holders.InstanceHolder11012.Invoke(query, Holders.StringPool.ReadPackedString(381325), sql);

                    sql = Holders.StringPool.ReadPackedString(396338)
                          + sourceId.ToString()
                          + Holders.StringPool.ReadPackedString(396371)
                          + column
                          + Holders.StringPool.ReadPackedString(19577);

                    FillTransferColumns(dbTransferInfo, query, sourceId, targetId, sql, null, null);
                }
            }
        }

        #endregion
    }
}
