/*
 * Maps a row of dbo.Accounts for LinqToDB and adds derived values on top of the stored columns.
 * Column properties store through SetProperty on their backing fields. The two constructors build
 * an account either from raw number, label and amounts or by duplicating an existing account.
 * CurrentAccountSum starts from Value, applies credit records from the AccountingRecords
 * association and debit entries from AccountingRecordTargets, and caches the result.
 * AccountingRecordTargets and SourceAccountingRecords are each queried from the database on first
 * read and then kept. The display properties scale Value and PreviousValue by 100 before
 * formatting them by account type, and the difference and percentage are computed from those
 * scaled values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LinqToDB.Mapping;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{
	[Table(Schema = "dbo", Name = "Accounts")]
	public partial class Account : Entity, IUpdatedOn, ICreatedOn
	{

		private string _name;
		private int _accountNumber;
		private double _value;
		private bool _isBookingValuePositive;
		private Guid _jahresabschlussId;
		private double? _previousValue;
		private Guid? _rootAccountId;
		private int? _splitSuffix;
		private bool _isUserdefined;
		private List<AccountingRecord> _accountingRecords;
		/// <summary>
		/// Cache for CurrentAccountSum: null means not yet computed, and no shown code clears it
		/// once it is set.
		/// </summary>
		private double? _currentAccountSum;
		private WpBilanzAccountType _currentAccountType;
		private WpBilanzAccountType _previousAccountType;
		/// <summary>
		/// Stays null until SourceAccountingRecords is first read, and so does
		/// _accountingRecordTargets until AccountingRecordTargets is read.
		/// </summary>
		private ObservableCollection<AccountingRecord> _sourceAccountingRecords;
		private ObservableCollection<AccountingRecordTarget> _accountingRecordTargets;

		public Account()
		{ }

		public Account(int _accountNumber, string _accountLabel, double _bookValue, double? _previousValue) : this()
		{
			this.Number = _accountNumber;
			this.Name = _accountLabel;
			this.Value = _bookValue;
			// Zero counts as positive, so a book value of 0 sets the flag to true and only a value
			// such as -0.01 sets it to false.
			if (_bookValue >= 0d)
			{
				this.IsBookingValuePositive = true;
			}
			else
			{
				this.IsBookingValuePositive = false;
			}
			this.PreviousValue = _previousValue;
		}

		/// <summary>
		/// Kontruktor zum Duplizieren von bestehenden Konten
		/// </summary>
		/// <param name="_oldAccount">Konto, das dupliziert werden soll</param>
		public Account(Account _oldAccount) : this()
		{
			// Id, the AccountingRecords list, the lazily loaded collections and the cached sum are
			// not copied, so the duplicate loads its own records under whatever Id it is later
			// given.
			this.IsBookingValuePositive = _oldAccount.IsBookingValuePositive;
			this.RootAccountId = _oldAccount.RootAccountId;
			this.SplitSuffix = _oldAccount.SplitSuffix;
			this.Name = _oldAccount.Name;
			this.Number = _oldAccount.Number;
			this.PreviousValue = _oldAccount.PreviousValue;
			this.CreatedOn = _oldAccount.CreatedOn;
			this.JahresabschlussId = _oldAccount.JahresabschlussId;
			this.IsUserdefined = _oldAccount.IsUserdefined;
			this.UpdatedOn = _oldAccount.UpdatedOn;
			this.Value = _oldAccount.Value;
			this.CurrentAccountType = _oldAccount.CurrentAccountType;
			this.PreviousAccountType = _oldAccount.PreviousAccountType;
		}

		#region DatabaseProperties

		[NotNull, PrimaryKey]
		public override Guid Id
		{
			get => _id; 
			set => SetProperty(ref _id, value, "Id");
		}

		[Column, NotNull]
		public string Name
		{
			get => _name;
			set => SetProperty(ref _name, value, "Name");
		}

		[Column, NotNull]
		public int Number
		{
			get => _accountNumber;
			set => SetProperty(ref _accountNumber, value, "Number");
		}

		[Column, NotNull]
		public double Value
		{
			get { return _value; }
			set => SetProperty(ref _value, value, "Value");
		}

		[Column, NotNull]
		public bool IsBookingValuePositive
		{
			get => _isBookingValuePositive;
			set => SetProperty(ref _isBookingValuePositive, value, "IsBookingValuePositive");
		}

		[Column, NotNull]
		public DateTime CreatedOn
		{
			get => _createdOn; 
			set => SetProperty(ref _createdOn, value, "CreatedOn");
		}

		[Column, NotNull]
		public DateTime UpdatedOn
		{
			get => _updatedOn;
			set => SetProperty(ref _updatedOn, value, "UpdatedOn");
		}

		[Column, NotNull]
		public Guid JahresabschlussId
		{
			get => _jahresabschlussId;
			set => SetProperty(ref _jahresabschlussId, value, "JahresabschlussId");
		}

		[Column, Nullable]
		public double? PreviousValue
		{
			get => _previousValue;
			set => SetProperty(ref _previousValue, value, "PreviousValue");
		}

		[Column, Nullable]
		public Guid? RootAccountId
		{
			get => _rootAccountId;
			set => SetProperty(ref _rootAccountId, value, "RootAccountId");
		}

		[Column, Nullable]
		public int? SplitSuffix
		{
			get => _splitSuffix;
			set => SetProperty(ref _splitSuffix, value, "SplitSuffix");
		}

		[Column, NotNull]
		public bool IsUserdefined
		{
			get => _isUserdefined;
			set => SetProperty(ref _isUserdefined, value, "IsUserdefined");
		}

		[Association(ThisKey = "Id", OtherKey = "SourceAccountId")]
		public List<AccountingRecord> AccountingRecords
		{
			get => _accountingRecords;
			set => _accountingRecords = value;
		}
		#endregion

		#region ModelProperties

		public string FullNumber
		{
			get
			{
				var splitSuffix = SplitSuffix;
				if (splitSuffix.HasValue)
				{
					// With a suffix the number becomes Number, "_", then the suffix, the form the
					// Excel import reads as a split account. Number 4400 with suffix 1 gives "4400_1".
					return this.Number + "_" + splitSuffix.Value;
				}
				else
				{
					// Without a suffix the plain number is returned, so 4400 gives "4400".
					return this.Number.ToString();
				}
			}
		}

		public double? CurrentAccountSum
		{
			get
			{
				if (_currentAccountSum == null)
				{
					double? tempValue = null;
					// Value is a non-nullable double, so from here on tempValue holds a number and
					// the null branches below keep that number.
					tempValue = this.Value;
					// Records where this account is credited add their amount when positive and
					// subtract it otherwise (the amount is signed, so its magnitude is taken).
					var creditAccountingRecordsList = this.AccountingRecords.Where(arec => !arec.IsDebit).ToList();
					foreach (var creditAccountingRecord in creditAccountingRecordsList)
					{
						var value = Math.Abs(creditAccountingRecord.BookingValue);
						if (creditAccountingRecord.BookingValue >= 0)
						{
							tempValue = tempValue != null ? tempValue + value : null;
						}
						else
						{
							tempValue = tempValue != null ? tempValue - value : null;
						}
					}
					// Debit target entries work the other way round: a positive amount is
					// subtracted and a negative one is added. Continuing the example, a debit of
					// 50 takes 120 to 70.
					var debitAccountingRecordsList = this.AccountingRecordTargets.Where(arec => arec.IsDebit).ToList();
					foreach (var debitAccountingRecord in debitAccountingRecordsList)
					{
						var value = Math.Abs(debitAccountingRecord.BookingValue);
						if (debitAccountingRecord.BookingValue >= 0)
						{
							tempValue = tempValue != null ? tempValue - value : null;
						}
						else
						{
							tempValue = tempValue != null ? tempValue + value : null;
						}
					}
					// The sum is stored once, so records added or changed after the first read do
					// not change the value returned later.
					this._currentAccountSum = tempValue;
				}
				return this._currentAccountSum;
			}
		}

		public ObservableCollection<AccountingRecordTarget> AccountingRecordTargets
		{
			get
			{
				if (_accountingRecordTargets is null)
				{
					// Each first read opens its own database connection from the singleton's
					// connection string, and the using declaration disposes it when the getter
					// returns.
					using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
					_accountingRecordTargets = db
						.GetTable<AccountingRecordTarget>()
						.LoadWith(record => record.SourceAccountingRecord)
						.Where(record => record.TargetAccountId == Id)
						.ToList().ToObservableCollection<AccountingRecordTarget>();
				}
				return _accountingRecordTargets;
			}
			// Assigning a collection here, null included, replaces the cache. After a null is
			// assigned, the next read queries the database again.
			set { _accountingRecordTargets = value; }
		}
		public ObservableCollection<AccountingRecord> SourceAccountingRecords
		{
			get
			{
				if (_sourceAccountingRecords is null)
				{
					using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
					_sourceAccountingRecords = db
						.GetTable<AccountingRecord>()
						.Where(record => record.SourceAccountId == Id)
						.ToList().ToObservableCollection<AccountingRecord>(); 
				}
				return _sourceAccountingRecords;
			}
			set { _sourceAccountingRecords = value; }
		}

		public WpBilanzAccountType CurrentAccountType { get => _currentAccountType; set => _currentAccountType = value; }
		public WpBilanzAccountType PreviousAccountType { get => _previousAccountType; set => _previousAccountType = value; }
		/// <summary>
		/// Value is multiplied by 100 before CurrencyFormatIsPositive is applied with the current
		/// account type, and DisplayPreviousValue does the same with the previous type. A null
		/// PreviousValue counts as 0.
		/// </summary>
		public double DisplayValue => ((double?)(this.Value * 100)).CurrencyFormatIsPositive(this.CurrentAccountType);
		public double DisplayPreviousValue => ((double?)(this.PreviousValue.GetValueOrDefault() * 100)).CurrencyFormatIsPositive(this.PreviousAccountType);
		public double ValueDifference
		{
			get { return this.DisplayValue - this.DisplayPreviousValue; }
		}
		public object ValueDifferencePercent
		{
			get
			{
				// The percentage is taken from magnitudes and rounded with Math.Round's default
				// to-even rule, so 2.5 becomes 2. With display values 150 and 100, 50 / 100 * 100
				// gives 50. A previous display value of 0 gives positive infinity, or NaN when the
				// difference is also 0.
				var result = Math.Round(Math.Abs(this.ValueDifference) / Math.Abs(this.DisplayPreviousValue) * 100d);
				// The sign is put back from the difference. Display values 50 and 100 give 50 /
				// 100 * 100 = 50, times -1, which is -50. The result is returned boxed as a
				// double.
				var multiplier = this.ValueDifference < 0d ? -1d : 1d;
				return result * multiplier;
			}
		}
		#endregion
	}
}
