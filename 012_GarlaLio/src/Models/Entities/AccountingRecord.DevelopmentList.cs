using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public sealed partial class AccountingRecord
    {
        /// <summary>
        /// The booking's income tax amount as the development list of assigned accounts reads it;
        /// no column, nothing sets it, so it stays null.
        /// </summary>
        [NotColumn]
        public double? IncomeTaxAmount { get; set; }

        /// <summary>
        /// The year-end number the development list sorts and marks bookings by. This table has no
        /// such column (bookings belong to a year-end through their account), so it stays 0.
        /// </summary>
        [NotColumn]
        public int JahresabschlussId { get; set; }
    }
}
