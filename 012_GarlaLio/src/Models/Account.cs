using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Querying;
using Mindscape.LightSpeed.Validation;
using GarlaLio.MVVM;

#pragma warning disable 1591
namespace GarlaLio.Models
{
    /// <summary>
    /// Verdichteter Datensatz für die Jahresbilanz / Anlagevermögen. [Konto]
    /// </summary>
    [Serializable()]
    [DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [Table(IdentityMethod=IdentityMethod.GuidComb)]
    public class Account : Entity<Guid>
    {

        [Transient()]
        private GarlaLio.MVVM.WpBilanzAccountType _currentAccountType;

        [Transient()]
        private GarlaLio.MVVM.WpBilanzAccountType _previousAccountType;

        /// <summary>
        /// Defines the Name field.
        /// </summary>
        public const string NameField = "Name";
        [ValidateLength(0, 256)]
        private string _name;

        /// <summary>
        /// Defines the Number field.
        /// </summary>
        public const string NumberField = "Number";
        private int _number;
        /// <summary>
        /// Defines the Value field.
        /// </summary>
        public const string ValueField = "Value";
        private double _value;

        public const string IsBookingValuePositiveField = "IsBookingValuePositive";
        private bool _isBookingValuePositive;

        public const string PreviousValueField = "PreviousValue";
        private Double? _previousValue;

        public const string SplitSuffixField = "SplitSuffix";
        private int? _splitSuffix;

        public const string IsUserdefinedField = "IsUserdefined";
        private bool _isUserdefined;

        /// <summary>
        /// Defines the JahresabschlussId field.
        /// </summary>
        public const string JahresabschlussIdField = "JahresabschlussId";

        public const string RootAccountIdField = "RootAccountId";

        [DependentAttribute(ValidatePresence=false)]
        private Guid _jahresabschlussId;

        private readonly DateTime _createdOn;

        private readonly DateTime _updatedOn;

        private Guid? _rootAccountId;

        public const string CreatedOnField = "CreatedOn";

        public const string UpdatedOnField = "UpdatedOn";

        /// <summary>
        /// Default constructor
        /// </summary>
        public Account()
        {
        }

        /// <summary>
        /// Erzeugt ein neues Konto.
        /// </summary>
        public Account(int _accountNumber, string _accountLabel, double _bookValue, Double? _previousValue)
        {
            _sourceAccountingRecords = new EntityCollection<AccountingRecord>();
            _accountWpDocuments = new EntityCollection<AccountToWpDocumentAssignment>();
            _accountingRecordTargets = new EntityCollection<AccountingRecordTarget>();
            _splittedAccounts = new EntityCollection<Account>();
            _jahresabschluss = new EntityHolder<Jahresabschluss>();
            _rootAccount = new EntityHolder<Account>();

            Number = _accountNumber;
            Name = _accountLabel;
            Value = _bookValue;

            if (Number >= 6000)
            {
                IsBookingValuePositive = true;
            }
            else
            {
                IsBookingValuePositive = false;
            }

            PreviousValue = _previousValue;
        }

        /// <summary>
        /// KopierKonstruktor.
        /// </summary>
        public Account(Account _oldAccount)
        {
            IsBookingValuePositive = _oldAccount.IsBookingValuePositive;
            JahresabschlussId = _oldAccount.JahresabschlussId;
            RootAccountId = _oldAccount.RootAccountId;
            Name = _oldAccount.Name;
            Number = _oldAccount.Number;
            PreviousValue = _oldAccount.PreviousValue;
            Id = _oldAccount.Id;
            SplitSuffix = _oldAccount.SplitSuffix;
            Value = _oldAccount.Value;
            CurrentAccountType = _oldAccount.CurrentAccountType;
            PreviousAccountType = _oldAccount.PreviousAccountType;
            IsUserdefined = _oldAccount.IsUserdefined;
        }

        /// <summary>
        /// Liefert die volle Nummer des Kontos, welcher die split Konten beinhaltet.
        /// Z.B. 44-1
        /// </summary>
        public string FullNumber
        {
            get
            {
                if (!SplitSuffix.HasValue)
                {
                    return Number.ToString();
                }
                else
                {
                    return string.Format("{0}-{1}", Number, SplitSuffix);
                }
            }
        }

        public Double? CurrentAccountSum
        {
            get
            {
                Double? _result = null;
                if (Number > 0)
                {
                    _result = Value;

                    List<AccountingRecord> _filteredSourceAccountGroupingAccounts = (from c in SourceAccountingRecords where DoAccountMatch(c) select c).ToList();
                    foreach (AccountingRecord _record in _filteredSourceAccountGroupingAccounts)
                    {
                        Double _sum = _record.GetBookingValue();
                        // Ausgang - Aufwendungen erhöhen / Erträge mindern:
                        if ((_record.IsOutgoing()))
                        {
                            _result = _result + _sum;
                        }
                        // Eingang - Aufwendungen mindern / Erträge erhöhen:
                        else
                        {
                            _result = (_result - _sum);
                        }
                    }

                    List<AccountingRecordTarget> _filteredTargetAccountGroupingAccounts = (from c in AccountingRecordTargets where DoAccountMatch(c) select c).ToList();
                    foreach (AccountingRecordTarget _target in _filteredTargetAccountGroupingAccounts)
                    {
                        Double _sum = _target.BookingValue;

                        // Und ist der BuchungtsSatz ein Haben (IsDebit= false)
                        if ((_target.IsDebit == false))
                        {
                            _result = _result - _sum;
                        }
                        // Ist der BuchungsSatz ein Soll (IsDebit=true)
                        else
                        {
                            _result = _result + _sum;
                        }
                    }
                }
                return _result;
            }
        }

        /// <summary>
        /// Aktuelle BilanzKonto im aktuellen Jahresabschluss.
        /// </summary>
        public GarlaLio.MVVM.WpBilanzAccountType CurrentAccountType
        {
            get
            {
                return _currentAccountType;
            }
            set
            {
                _currentAccountType = value;
            }
        }

        /// <summary>
        /// PreviousKonto Typ im vergangenen Jahresabschluss.
        /// </summary>
        public GarlaLio.MVVM.WpBilanzAccountType PreviousAccountType
        {
            get
            {
                return _previousAccountType;
            }
            set
            {
                _previousAccountType = value;
            }
        }

        public Double DisplayValue
        {
            get
            {
                return GeneralHelper.GetCorrectCalculation(Value * 0.01, CurrentAccountType);
            }
        }

        public Double DisplayPreviousValue
        {
            get
            {
                return GeneralHelper.GetCorrectCalculation(PreviousValue.GetValueOrDefault() * 0.01, PreviousAccountType);
            }
        }

        public double ValueDifference
        {
            get
            {
                return this.DisplayValue - this.DisplayPreviousValue;
            }
        }

        public object ValueDifferencePercent
        {
            get
            {
                double ret = Math.Round(System.Math.Abs(this.ValueDifference / System.Math.Abs(this.DisplayPreviousValue)) * 100);
                if (this.ValueDifference < 0)
                {
                    ret = ret * -1;
                }

                return ret;
            }
        }

        private bool DoAccountMatch(AccountingRecord _record)
        {
            if ((_record.Number == Number) && (_record.GroupingAccount == false))
            {
                    return (_record.IsOutgoing() == true);
            }
            return false;
        }


        private bool DoAccountMatch(AccountingRecordTarget _target)
        {
            if ((_target.Position == Number) && (_target.SourceAccountingRecord.GroupingAccount == false))
            {
                    return (_target.SourceAccountingRecord.IsOutgoing() == false);
            }
            return false;
        }

        #region SourceAccountingRecords collection
        
        [EagerLoad()]
        [EagerLoad(AggregateName="WithSourceAccountingRecords")]
        [ReverseAssociation("SourceAccount")]
        private readonly EntityCollection<AccountingRecord> _sourceAccountingRecords = new EntityCollection<AccountingRecord>();
        
        [DebuggerNonUserCode()]
        public EntityCollection<AccountingRecord> SourceAccountingRecords
        {
            get
            {
                return Get(_sourceAccountingRecords);
            }
        }
        #endregion

        #region AccountWpDocuments collection
        
        [ReverseAssociation("Account")]
        private readonly EntityCollection<AccountToWpDocumentAssignment> _accountWpDocuments = new EntityCollection<AccountToWpDocumentAssignment>();
        
        [DebuggerNonUserCode()]
        public EntityCollection<AccountToWpDocumentAssignment> AccountWpDocuments
        {
            get
            {
                return Get(_accountWpDocuments);
            }
        }
        #endregion

        #region AccountingRecordTargets collection
        
        [EagerLoad()]
        [EagerLoad(AggregateName="WithTargetAccountingRecords")]
        [ReverseAssociation("TargetAccount")]
        private readonly EntityCollection<AccountingRecordTarget> _accountingRecordTargets = new EntityCollection<AccountingRecordTarget>();
        
        [DebuggerNonUserCode()]
        public EntityCollection<AccountingRecordTarget> AccountingRecordTargets
        {
            get
            {
                return Get(_accountingRecordTargets);
            }
        }
        #endregion

        #region SplittedAccounts collection
        
        [ReverseAssociation("RootAccount")]
        private readonly EntityCollection<Account> _splittedAccounts = new EntityCollection<Account>();
        
        [DebuggerNonUserCode()]
        public EntityCollection<Account> SplittedAccounts
        {
            get
            {
                return Get(_splittedAccounts);
            }
        }
        #endregion
        #region Jahresabschluss property
        
        [ReverseAssociation("Accounts")]
        private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();

        [DebuggerNonUserCode()]
        public Jahresabschluss Jahresabschluss
        {
            get
            {
                return Get(_jahresabschluss);
            }
            set
            {
                Set(_jahresabschluss, value);
            }
        }
        #endregion
        #region RootAccount property
        
        [ReverseAssociation("SplittedAccounts")]
        private readonly EntityHolder<Account> _rootAccount = new EntityHolder<Account>();

        [DebuggerNonUserCode()]
        public Account RootAccount
        {
            get
            {
                return Get(_rootAccount);
            }
            set
            {
                Set(_rootAccount, value);
            }
        }
        #endregion
        #region WpDocuments property
        
        private ThroughAssociation<AccountToWpDocumentAssignment, WpDocument> _wpDocuments;

        [DebuggerNonUserCode()]
        public ThroughAssociation<AccountToWpDocumentAssignment, WpDocument> WpDocuments
        {
            get
            {
                if (_wpDocuments == null)
                {
                    _wpDocuments = new ThroughAssociation<AccountToWpDocumentAssignment, WpDocument>(_accountWpDocuments);
                }
                return Get(_wpDocuments);
            }
        }
        #endregion
        #region Name column
        [DebuggerNonUserCode()]
        public string Name
        {
            get
            {
                return Get(ref _name, "Name");
            }
            set
            {
                Set(ref _name, value, "Name");
            }
        }
        #endregion
        #region Number column
        [DebuggerNonUserCode()]
        public int Number
        {
            get
            {
                return Get(ref _number, "Number");
            }
            set
            {
                Set(ref _number, value, "Number");
            }
        }
        #endregion
        #region Value column
        [DebuggerNonUserCode()]
        public double Value
        {
            get
            {
                return Get(ref _value, "Value");
            }
            set
            {
                Set(ref _value, value, "Value");
            }
        }
        #endregion
        #region IsBookingValuePositive column
        [DebuggerNonUserCode()]
        public bool IsBookingValuePositive
        {
            get
            {
                return Get(ref _isBookingValuePositive, "IsBookingValuePositive");
            }
            set
            {
                Set(ref _isBookingValuePositive, value, "IsBookingValuePositive");
            }
        }
        #endregion
        #region PreviousValue column
        [DebuggerNonUserCode()]
        public Double? PreviousValue
        {
            get
            {
                return Get<Double?>(ref _previousValue, "PreviousValue");
            }
            set
            {
                Set<Double?>(ref _previousValue, value, "PreviousValue");
            }
        }
        #endregion
        #region SplitSuffix column
        [DebuggerNonUserCode()]
        public int? SplitSuffix
        {
            get
            {
                return Get<Int32?>(ref _splitSuffix, "SplitSuffix");
            }
            set
            {
                Set<Int32?>(ref _splitSuffix, value, "SplitSuffix");
            }
        }
        #endregion
        #region IsUserdefined column
        [DebuggerNonUserCode()]
        public bool IsUserdefined
        {
            get
            {
                return Get(ref _isUserdefined, "IsUserdefined");
            }
            set
            {
                Set(ref _isUserdefined, value, "IsUserdefined");
            }
        }
        #endregion
        #region JahresabschlussId column
        [DebuggerNonUserCode()]
        public Guid JahresabschlussId
        {
            get
            {
                return Get(ref _jahresabschlussId, "JahresabschlussId");
            }
            set
            {
                Set(ref _jahresabschlussId, value, "JahresabschlussId");
            }
        }
        #endregion
        #region RootAccountId column
        [DebuggerNonUserCode()]
        public Guid? RootAccountId
        {
            get
            {
                return Get<Guid?>(ref _rootAccountId, "RootAccountId");
            }
            set
            {
                Set<Guid?>(ref _rootAccountId, value, "RootAccountId");
            }
        }
        #endregion
        #region CreatedOn column
        [DebuggerNonUserCode()]
        public DateTime CreatedOn
        {
            get
            {
                return _createdOn;
            }
        }
        #endregion
        #region UpdatedOn column
        [DebuggerNonUserCode()]
        public DateTime UpdatedOn
        {
            get
            {
                return _updatedOn;
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
