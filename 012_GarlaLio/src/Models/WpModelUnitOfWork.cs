/*
 * Query helpers on the unit of work. AllMandants filters clients by the client preset id and sorts
 * them by name, and the other client queries narrow that list by name and by their annual
 * statements. Team member lists split on IsArchived. A stored procedure deletes moveable items for
 * one annual statement. The filters run as LINQ over the results of Find, and they run again each
 * time a result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Models
{
    public partial class WpModelUnitOfWork
    {
        public IEnumerable<Mandant> AllMandants()
        {
            return Find<Mandant>()
                .Where(x => x.PresetId.Equals(WpPresetGuid.Mandant))
                .OrderBy(x => x.Name);
        }

        /// <summary>
        /// Keeps clients whose name is not blank and which have no statements, or at least one
        /// statement that is temporary by IsTemp() or by BackupStatus.Temp. A client with one
        /// archived and one temp statement qualifies.
        /// </summary>
        public IEnumerable<Mandant> DeleteableMandants()
        {
            var mandanten = AllMandants();
            return mandanten.Where(x => !x.Name.IsTrimmedNullOrEmpty()
                && (!x.Jahresabschlusses.Any()
                    || x.Jahresabschlusses.Any(j => j.IsTemp() || j.BackupStatus == BackupStatus.Temp)));
        }

        /// <summary>
        /// Pairs each named client with each of its statements and keeps the pairs whose statement
        /// is archived. Distinct collapses a client with two archived statements to one entry.
        /// </summary>
        public IEnumerable<Mandant> EditableMandants()
        {
            return AllMandants()
                .Where(x => !x.Name.IsTrimmedNullOrEmpty())
                .SelectMany(mandant => mandant.Jahresabschlusses, (mandant, jahresabschluss) => new { mandant, jahresabschluss })
                .Where(x => x.jahresabschluss.IsArchived())
                .Select(x => x.mandant).Distinct();
        }

        /// <summary>
        /// A statement counts if it is open, temp or imported, but not when its BackupStatus is
        /// Temp, so a client whose only match has BackupStatus.Temp is left out.
        /// </summary>
        public IEnumerable<Mandant> LockedMandants()
        {
            return AllMandants()
                .Where(x => !x.Name.IsTrimmedNullOrEmpty())
                .SelectMany(mandant => mandant.Jahresabschlusses, (mandant, jahresabschluss) => new { mandant, jahresabschluss })
                .Where(x => (x.jahresabschluss.IsOpen() || x.jahresabschluss.IsTemp() || x.jahresabschluss.IsImported()) &&
                    (x.jahresabschluss.BackupStatus != BackupStatus.Temp))
                .Select(x => x.mandant).Distinct();
        }

        /// <summary>
        /// Keeps named clients with at least one non-Temp statement whose BilanzStichtag is set.
        /// </summary>
        public IEnumerable<Mandant> KeyDateMandants()
        {
            return AllMandants()
                .Where(x => !x.Name.IsTrimmedNullOrEmpty())
                .SelectMany(mandant => mandant.Jahresabschlusses, (mandant, jahresabschluss) => new { mandant, jahresabschluss })
                .Where(x => x.jahresabschluss.BilanzStichtag != null && x.jahresabschluss.BackupStatus != BackupStatus.Temp)
                .Select(x => x.mandant).Distinct();
        }

        public IEnumerable<PruefungsTeamMitglied> AllPruefungsTeamMitglieder()
        {
            return Find<PruefungsTeamMitglied>();
        }

        /// <summary>
        /// Only IsArchived decides the split, so every member appears in exactly one of these two
        /// lists.
        /// </summary>
        public IEnumerable<PruefungsTeamMitglied> PruefungsTeamMitglieder()
        {
            return AllPruefungsTeamMitglieder()
                .Where(x => !x.IsArchived);
        }

        public IEnumerable<PruefungsTeamMitglied> ArchivedPruefungsTeamMitglieder()
        {
            return AllPruefungsTeamMitglieder()
                .Where(x => x.IsArchived);
        }

        /// <summary>
        /// Sends japId as the procedure's only parameter. The using block disposes the command
        /// after ExecProc returns or throws.
        /// </summary>
        public void DeleteMoveableItemsOfJap(Guid japId)
        {
            using (var c = this.CreateCommand())
            {
                c.AddSqlParameter<Guid>("japId", japId);
                c.ExecProc("DeleteMoveableItemsOfJap");
            }
        }
    }
}
