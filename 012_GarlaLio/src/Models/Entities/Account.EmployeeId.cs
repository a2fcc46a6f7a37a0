using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Account
    {
        /// <summary>
        /// The employee an account is tied to, as the account-number check of the accounting-data
        /// dialog reads it. The table has no column for it and nothing sets it, so it stays empty.
        /// </summary>
        [NotColumn]
        public Guid EmployeeId { get; set; }
    }
}
