using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
	public partial class AccountingRecordTarget
	{
		/// <summary>
		/// The target's income tax amount as the development list of assigned accounts reads it; no
		/// column, nothing sets it, so it stays null.
		/// </summary>
		[NotColumn]
		public double? IncomeTaxAmount { get; set; }
	}
}
