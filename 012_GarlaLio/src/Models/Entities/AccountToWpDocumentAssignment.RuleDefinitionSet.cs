using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
	public partial class AccountToWpDocumentAssignment
	{
		/// <summary>
		/// The rule definition set a split part takes over from its source entry. The table has no
		/// column for it and nothing sets it, so it stays null.
		/// </summary>
		[NotColumn]
		public Guid? RuleDefinitionsetId { get; set; }
	}
}
