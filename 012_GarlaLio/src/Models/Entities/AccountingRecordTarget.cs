using System;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
	[Table(Schema = "dbo", Name = "AccountingRecordTargets")]
	public partial class AccountingRecordTarget : Entity
	{
		private int m_Position;
		private double m_BookingValue;
		private bool m_IsActiveForResult;
		private Guid m_TargetAccountId;
		private Guid m_SourceAccountingRecordId;
		private bool m_IsDebit;
		private bool m_IsCredit;
		private AccountingRecord m_SourceAccountingRecord;
		private Account m_TargetAccount;

        public AccountingRecordTarget()
        {

        }

		/// <summary>
		/// Copies the stored values and both foreign keys but not the Id or the loaded
		/// SourceAccountingRecord and TargetAccount references, so the copy starts with its own key
		/// and unloaded navigations.
		/// </summary>
		public AccountingRecordTarget(AccountingRecordTarget oldTarget)
		{
			Position = oldTarget.Position;
			BookingValue = oldTarget.BookingValue;
			IsActiveForResult = oldTarget.IsActiveForResult;
			TargetAccountId = oldTarget.TargetAccountId;
			IsDebit = oldTarget.IsDebit;
			IsCredit = oldTarget.IsCredit;
			SourceAccountingRecordId = oldTarget.SourceAccountingRecordId;
		}

		[NotNull, PrimaryKey]
		public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        [NotNull, Column]
        public int Position { get => m_Position; set => SetProperty(ref m_Position, value); }

		[NotNull, Column]
        public double BookingValue { get => m_BookingValue; set => SetProperty(ref m_BookingValue, value); }
		
		[NotNull, Column]
        public bool IsActiveForResult { get => m_IsActiveForResult; set => SetProperty(ref m_IsActiveForResult, value); }
		
		[NotNull, Column]
        public Guid TargetAccountId { get => m_TargetAccountId; set => SetProperty(ref m_TargetAccountId, value); }
		
		[NotNull, Column]
        public Guid SourceAccountingRecordId { get => m_SourceAccountingRecordId; set => SetProperty(ref m_SourceAccountingRecordId, value); }

		[NotNull, Column]
		public bool IsDebit { get => m_IsDebit; set => SetProperty(ref m_IsDebit, value); }

		/// <summary>
		/// Unlike IsDebit this property has no Column attribute, so linq2db does not read or write
		/// it and it keeps its default false after a load.
		/// </summary>
		public bool IsCredit { get => m_IsCredit; set => SetProperty(ref m_IsCredit, value); }

		[Association(ThisKey = nameof(SourceAccountingRecordId), OtherKey = nameof(AccountingRecord.Id))]
		public AccountingRecord SourceAccountingRecord { get => m_SourceAccountingRecord; set => m_SourceAccountingRecord = value; }
		
		[Association(ThisKey = nameof(TargetAccountId), OtherKey = nameof(Account.Id))]
		public Account TargetAccount { get => m_TargetAccount; set => m_TargetAccount = value; }

		/// <summary>
		/// Opens a new database connection on every read, so avoid it in loops or bindings that
		/// refresh often.
		/// </summary>
		public double? PositionEffect => GetPositionEffect(ConnectionString);

		/// <summary>
		/// Berechnet den Effekt von einer einzigen AccountingRecordTarget für die Steuerbilanz oder das Bestandsverzeichnis,
		/// also ohne die Beiträge aus den Abschreibungstabellen.
		/// </summary>
		public double? GetPositionEffect(string connectionString)
		{
			double? result = null;

			using (var db = new WpSoftDatabase(connectionString))
			{
				// Only the first assignment whose document mapping is not Handel counts; an
				// account assigned to several such documents gives the result of whichever row
				// comes first.
				var mappingsOfAccount = db.AccountToWpDocumentAssignments
					.LoadWith(a => a.WpDocument)
					.FirstOrDefault(a => a.AccountId.Equals(TargetAccountId) && a.WpDocument.Mapping != -1);

				// No such assignment means the target does not affect the position, and null is
				// returned instead of zero.
				if (mappingsOfAccount != null)
				{
					result = 0;

					// The side comes from the assigned document, loaded with the assignment above:
					// an asset-side (BilanzAktiv) document holds debit accounts, any other credit accounts.
					switch (mappingsOfAccount.WpDocument.Mapping == MappingSchema.BilanzAktiv ? 0 : 1)
					{
						case 0: // 0 steht für Soll-/Aktivkonto:
							result = IsDebit ? BookingValue : -BookingValue;
							break;

						case 1: // 1 steht für Haben-/Passivkonto:
						case 2: // 2 steht für ein Doppeltkonto;
								//hier können von den AccountingRecords aber nur einzelne Targets referenziert werden, nie alle, deshalb
								// sind für interne AccountingRecords Doppeltkonten immer eindeutig auf 'Haben' gestellt:
							result = IsDebit ? -BookingValue : BookingValue;
							break;

						// Any Debit code other than 0, 1 or 2 throws rather than returning a
						// guessed sign.
						default: throw new ArgumentOutOfRangeException();
					}

					// With IsCredit false the sign is flipped again, so a debit booking of 100 on
					// a debit account gives -100, not 100.
					if (!IsCredit)
						result *= -1;
				}
			} // using db

			return result;
		}
    }
}
