/*
 * Queries the Mandants table: a duplicate-name check for one mandant, and lists of non-deleted
 * mandants that match the current Konzern mode and exclude the preset mandant and the empty Guid.
 * AllMandants can eager-load Jahresabschluesse and sorts by name, while AllMandantsNonOrdered
 * always loads them and leaves order to the caller.
 */
using LinqToDB;
using System;
using System.Data.SqlClient;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase
    {
        /// <summary>
        /// True when a different mandant (other Id) has the same trimmed name and IsKonzern flag,
        /// so " Alpha" and "Alpha " collide but the mandant's own row never does.
        /// </summary>
        public bool Exists(Mandant mandant)
        {
            var result = from m in this.Mandants where m.MandantName.Trim() == mandant.MandantName.Trim() && m.IsKonzern == mandant.IsKonzern
                        && m.Id != mandant.Id && !m.IsDeleted == true && m.Id != Guid.Empty select m;
            return result.Count() > 0;
        }

        public IQueryable<Mandant> AllMandants(bool withJaps = false)
        {
            IQueryable<Mandant> query = this.Mandants;

            if (withJaps)
            {
                // LoadWith fetches the Jahresabschluesse together with each mandant in the same
                // query.
                query = query.LoadWith(x => x.Jahresabschluesse);
            }

            // The Konzern mode is read from WpSingleton, so the same call returns different
            // mandants when that mode changes.
            var result = query.Where(x => !x.IsDeleted == true && // #80649: Gelöschte Daten
                          (x.IsKonzern == WpSingleton.Instance.IsKonzernModusActive 
                                && 
                                (x.Id != Interface.Constants.WpPresetGuid.Mandant && // #186: Preset Mandant immer ausklammern
                                 x.Id != Guid.Empty)));// #38064

            return result.OrderBy(x => x.MandantName);
        }

        public IQueryable<Mandant> AllMandantsNonOrdered
        {
            get
            {
                // Unlike AllMandants, Jahresabschluesse are always loaded here.
                var query = this.Mandants.LoadWith(x => x.Jahresabschluesse);

                var result = query.Where(x => !x.IsDeleted == true && // #80649 Gelöschte Daten
                          (x.IsKonzern == WpSingleton.Instance.IsKonzernModusActive 
                                && 
                                (x.Id != Interface.Constants.WpPresetGuid.Mandant && // #186: Preset Mandant immer ausklammern
                                 x.Id != Guid.Empty))); // #38064

                return result;
            }
        }
    }
}
