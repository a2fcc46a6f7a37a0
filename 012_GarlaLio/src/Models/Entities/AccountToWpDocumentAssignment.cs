/*
 * Maps one row of dbo.AccountToWpDocumentAssignments, which links an account to a document at a
 * given position, and shows that account in a tree through IWpTreeItem. The Account and WpDocument
 * objects are filled only when a query loads these associations, so the tree values depend on that
 * loading.
 */
using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
	[Table(Schema = "dbo", Name = "AccountToWpDocumentAssignments")]
	public partial class AccountToWpDocumentAssignment : Entity, IWpTreeItem
	{
		private int m_Position;
		private Guid m_AccountId;
		private Guid m_WpDocumentId;
		private Account m_Account;
		private WpDocument m_WpDocument;

		public AccountToWpDocumentAssignment()
        {

        }

		/// <summary>
		/// Copies every field except Id, so the copy does not take over the old row's key. The
		/// linked Account and WpDocument objects are shared by reference, not cloned.
		/// </summary>
		public AccountToWpDocumentAssignment(AccountToWpDocumentAssignment oldAssignment)
		{
			Position = oldAssignment.Position;
			AccountId = oldAssignment.AccountId;
			WpDocumentId = oldAssignment.WpDocumentId;
			Account = oldAssignment.Account;
			WpDocument = oldAssignment.WpDocument;
		}

		[NotNull, PrimaryKey]
		public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

		[NotNull, Column]
		public int Position { get => m_Position; set => SetProperty(ref m_Position, value); }

		[NotNull, Column]
		public Guid AccountId { get => m_AccountId; set => SetProperty(ref m_AccountId, value); }

		[NotNull, Column]
		public Guid WpDocumentId { get => m_WpDocumentId; set => SetProperty(ref m_WpDocumentId, value); }

		/// <summary>
		/// Unlike the column properties, both navigation properties set their field directly rather
		/// than through SetProperty.
		/// </summary>
		[Association(ThisKey = nameof(AccountId), OtherKey = nameof(Account.Id))]
		public Account Account { get => m_Account; set => m_Account = value; }

		[Association(ThisKey = nameof(WpDocumentId), OtherKey = nameof(WpDocument.Id))]
		public WpDocument WpDocument { get => m_WpDocument; set => m_WpDocument = value; }

		#region Implementation of IWpTreeItem

		public string Name => Account?.Name;

		public double? CurrentYearValue => Account?.CurrentAccountSum;

		/// <summary>
		/// Falls back to 0 when Account is not loaded, whereas Name and CurrentYearValue return
		/// null in that case.
		/// </summary>
		public int Number => Account?.Number ?? 0;
		#endregion
	}
}
