using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase
    {
        /// <summary>
        /// True when another year-end of the client, not deleted, ends on the same reporting date
        /// (year-ends are stored by their reporting date alone).
        /// </summary>
        public bool HasDateRangeIntersections(Mandant mandant, Jahresabschluss jahresabschluss)
        {
            return Jahresabschlusses.Any(j => j.MandantId == mandant.Id && j.Id != jahresabschluss.Id && !j.IsDeleted
                                              && j.Stichtag == jahresabschluss.Stichtag);
        }
    }
}
