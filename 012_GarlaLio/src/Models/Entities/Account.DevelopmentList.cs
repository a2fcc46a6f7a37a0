using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
	public partial class Account
	{
		/// <summary>
		/// The account's result amount as the development list of assigned accounts reads it. The
		/// table has no column for it and nothing sets it, so it stays null.
		/// </summary>
		[NotColumn]
		public double? EnitAmount { get; set; }

		/// <summary>
		/// The account's income tax amount as the development list reads it; no column, nothing sets
		/// it, so it stays null.
		/// </summary>
		[NotColumn]
		public double? IncomeTaxAmount { get; set; }
	}
}
