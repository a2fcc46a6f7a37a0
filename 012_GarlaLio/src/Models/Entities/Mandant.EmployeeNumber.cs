using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Mandant
    {
        /// <summary>
        /// The client's employee number the account-number check of the accounting-data dialog
        /// reads. The table has no column for it and nothing sets it, so it stays null.
        /// </summary>
        [NotColumn]
        public int? Mitarbeiter_Nr { get; set; }
    }
}
