using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
	public partial class AccountingRecordTarget
	{
		/// <summary>
		/// Kind of a reclassification target as the Umbuchungsliste reads it. The table has no column
		/// for it, so every loaded target is an Original one.
		/// </summary>
		public enum AccountingRecordTargetType
		{
			Original,
			Festwertzuschlag
		}

		[NotColumn]
		public AccountingRecordTargetType TargetType { get; set; }

		/// <summary>
		/// The source account of the record an Original target belongs to (set when the list is saved);
		/// no column.
		/// </summary>
		[NotColumn]
		public Guid OriginalAccountId { get; set; }
	}
}
