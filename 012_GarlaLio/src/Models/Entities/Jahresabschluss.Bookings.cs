using System.Collections.Generic;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        /// <summary>
        /// Items carried over (read by MandantDeletionService before it deletes a client's
        /// year-ends); no column holds them and nothing fills the list, so it stays empty.
        /// </summary>
        [NotColumn] public List<AccountingRecord> LetztePosten { get; set; } = new List<AccountingRecord>();

        /// <summary>
        /// Bookings of the year-end, read like LetztePosten; nothing fills the list.
        /// </summary>
        [NotColumn] public List<AccountingRecord> Buchungen { get; set; } = new List<AccountingRecord>();
    }
}
