using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Querying;
using Mindscape.LightSpeed.Validation;
using System.Linq.Expressions;
using GarlaLio.MVVM;
#pragma warning disable 1591
namespace GarlaLio.Models
{
    /// <summary>
    /// Entity class AccountingRecordTarget, mapped to table 'AccountingRecordTarget'
    /// </summary>
    [Serializable()]
    [DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [Table(IdentityMethod=IdentityMethod.GuidComb)]
    public class AccountingRecordTarget : Entity<Guid>
    {
        [Transient()]
        private bool isCredit;
        /// <summary>
        /// Defines the Position field.
        /// </summary>
        public const string PositionField = "Position";
        private int _position;
        /// <summary>
        /// Defines the BookingValue field.
        /// </summary>
        public const string BookingValueField = "BookingValue";
        private double _bookingValue;
        /// <summary>
        /// Defines the IsActiveForResult field.
        /// </summary>
        public const string IsActiveForResultField = "IsActiveForResult";
        private bool _isActiveForResult;
        /// <summary>
        /// Defines the IsDebit field.
        /// </summary>
        public const string IsDebitField = "IsDebit";
        private bool _isDebit;
        /// <summary>
        /// Defines the TargetAccountId field.
        /// </summary>
        public const string TargetAccountIdField = "TargetAccountId";
        [DependentAttribute(ValidatePresence=false)]
        private Guid _targetAccountId;
        /// <summary>
        /// Defines the SourceAccountingRecordId field.
        /// </summary>
        public const string SourceAccountingRecordIdField = "SourceAccountingRecordId";
        [DependentAttribute(ValidatePresence=false)]
        private Guid _sourceAccountingRecordId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AccountingRecordTarget()
        {
        }

        /// <summary>
        /// Kopier Konstruktor.
        /// </summary>
        public AccountingRecordTarget(AccountingRecordTarget _oldTarget)
        {
            Id = _oldTarget.Id;
            Position = _oldTarget.Position;
            BookingValue = _oldTarget.BookingValue;
            IsActiveForResult = _oldTarget.IsActiveForResult;
            IsDebit = _oldTarget.IsDebit;
            TargetAccountId = _oldTarget.TargetAccountId;
            SourceAccountingRecordId = _oldTarget.SourceAccountingRecordId;
        }
        
        /// <summary>
        ///  Liefert den positiven oder negatiev Euro Effekt zurück, welcher die Statistik Formen
        /// beeinflusst.
        /// Sonderfall: Passiv Abschreibung - BWA Form No. 10.
        /// </summary>
        public Double? PositionEffect
        {
            get
            {
                Double? _effectValue = null;
                WpModelUnitOfWork _currentUow = Jahresabschluss.GetCurrentUnitOfWork();
                {
                    // Jahresbilanz - alle gespeicherten Bestandsplätze aufgrund der "Mapping" Beziehung zwischen Bilanzform-Seite-Bestandsübersicht und Kontoplan holen:
                    var _accountStatisticsMapping = _currentUow.AccountToWpDocumentAssignmentRepository;
                    if (_accountStatisticsMapping != null)
                    {
                        AccountToWpDocumentAssignment _stp = _accountStatisticsMapping.FirstOrDefault(c => c.AccountId == TargetAccountId && c.WpDocument.Mapping == StatisticsMappingCategory.Bestandsübersicht);

                        if (_stp != null)
                        {
                            _effectValue = 1;

                            int _assignedPosition = _stp.GetPositionNumber();

                            if (_assignedPosition == 4)
                            {
                                // Abschreibungen:
                                // Buchungswert negieren und Werte der Zuordnungstabelle:
                                _effectValue = 1 * BookingValue;
                            }
                            else if (_assignedPosition == 5 || _assignedPosition == 6)
                            {
                                // Aufwendungen - Einkauf: 
                                // Buchungswert negieren und Werte der Zuordnungstabelle:
                                _effectValue = 1 * BookingValue;
                            }

                            // Sonderfall:
                            if (IsCredit == false)
                            {
                                _effectValue = _effectValue * 1;
                            }
                        }
                    }

                }
                return _effectValue;
            }
        }

        #region IsCredit
        [DebuggerNonUserCode()]
        public bool IsCredit
        {
            get
            {
                return Get(ref this.isCredit, "IsDebit") == false;
            }
            set
            {
                Set(ref this.isCredit, value == false, "IsDebit");
            }
        }
        #endregion

        #region TargetAccount property
        
        [ReverseAssociation("AccountingRecordTargets")]
        private readonly EntityHolder<Account> _targetAccount = new EntityHolder<Account>();

        [DebuggerNonUserCode()]
        public Account TargetAccount
        {
            get
            {
                return Get(_targetAccount);
            }
            set
            {
                Set(_targetAccount, value);
            }
        }
        #endregion

        #region SourceAccountingRecord property
        
        [EagerLoad()]
        [ReverseAssociation("AccountingRecordTargets")]
        private readonly EntityHolder<AccountingRecord> _sourceAccountingRecord = new EntityHolder<AccountingRecord>();
        
        [DebuggerNonUserCode()]
        public AccountingRecord SourceAccountingRecord
        {
            get
            {
                return Get(_sourceAccountingRecord);
            }
            set
            {
                Set(_sourceAccountingRecord, value);
            }
        }
        #endregion

        #region Position column
        [DebuggerNonUserCode()]
        public int Position
        {
            get
            {
                return Get(ref _position, "Position");
            }
            set
            {
                Set(ref _position, value, "Position");
            }
        }
        #endregion
        #region BookingValue column
        [DebuggerNonUserCode()]
        public double BookingValue
        {
            get
            {
                return Get(ref _bookingValue, "BookingValue");
            }
            set
            {
                Set(ref _bookingValue, value, "BookingValue");
            }
        }
        #endregion
        #region IsActiveForResult column
        [DebuggerNonUserCode()]
        public bool IsActiveForResult
        {
            get
            {
                return Get(ref _isActiveForResult, "IsActiveForResult");
            }
            set
            {
                Set(ref _isActiveForResult, value, "IsActiveForResult");
            }
        }
        #endregion
        #region IsDebit column
        [DebuggerNonUserCode()]
        public bool IsDebit
        {
            get
            {
                return Get(ref _isDebit, "IsDebit");
            }
            set
            {
                Set(ref _isDebit, value, "IsDebit");
            }
        }
        #endregion
        #region TargetAccountId column
        [DebuggerNonUserCode()]
        public Guid TargetAccountId
        {
            get
            {
                return Get(ref _targetAccountId, "TargetAccountId");
            }
            set
            {
                Set(ref _targetAccountId, value, "TargetAccountId");
            }
        }
        #endregion
        #region SourceAccountingRecordId column
        [DebuggerNonUserCode()]
        public Guid SourceAccountingRecordId
        {
            get
            {
                return Get(ref _sourceAccountingRecordId, "SourceAccountingRecordId");
            }
            set
            {
                Set(ref _sourceAccountingRecordId, value, "SourceAccountingRecordId");
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
