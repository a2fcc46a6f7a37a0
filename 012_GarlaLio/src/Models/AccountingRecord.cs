/*
 * Maps one accounting record row to a LightSpeed entity keyed by a Guid. It holds a description, a
 * booking value, a position and status flags, plus an eager-loaded link to its source account and
 * a collection of record targets. Each property reads and writes its backing field through the
 * entity base Get and Set calls. A record can be built empty, with a fresh Guid, or as a copy of
 * another record's values. The computed PositionEffect opens its own unit of work on every read to
 * find how the source account is mapped to a document, then derives a signed value from the
 * booking value.
 */
using System.Linq;

namespace GarlaLio.Models
{
    /// <summary>
    /// Represents a record in the AccountingRecordsWpServer table
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    [global::System.ComponentModel.DataObjectAttribute()]
    [global::Mindscape.LightSpeed.TableAttribute(IdentityMethod=global::Mindscape.LightSpeed.IdentityMethod.GuidComb)]
    public class AccountingRecord : global::Mindscape.LightSpeed.Entity<global::System.Guid>
    {
        /// <summary>
        /// Name strings matching those passed to Get and Set below, for code that must refer to a
        /// field as text.
        /// </summary>
        public const string DescriptionField = "Description";
        public const string BookingValueField = "BookingValue";
        public const string IsActiveForResultField = "IsActiveForResult";
        public const string IsDebitField = "IsDebit";
        public const string PositionField = "Position";
        public const string IsFinishedField = "IsFinished";
        public const string IsUnrelatedField = "IsUnrelated";
        public const string SourceAccountIdField = "SourceAccountId";
        
        /// <summary>
        /// Targets load together with the record both by default and when the WithTargets aggregate
        /// is requested; the reverse association names the back-reference held on each target.
        /// </summary>
        [global::Mindscape.LightSpeed.EagerLoadAttribute(AggregateName="WithTargets")]
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("SourceAccountingRecord")]
        [global::Mindscape.LightSpeed.EagerLoadAttribute()]
        private readonly global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.AccountingRecordTarget> _accountingRecordTargets = new global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.AccountingRecordTarget>();
        
        /// <summary>
        /// Eager loading brings the source account in with the record; SourceAccountRecords is the
        /// matching collection on the account side.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("SourceAccountingRecords")]
        [global::Mindscape.LightSpeed.EagerLoadAttribute()]
        private readonly global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.Account> _sourceAccount = new global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.Account>();
        
        /// <summary>
        /// Marked transient, so this flag lives only in memory and a record loaded again starts
        /// with false.
        /// </summary>
        [global::Mindscape.LightSpeed.TransientAttribute()]
        private bool _isCredit;
        
        /// <summary>
        /// Validation rejects descriptions longer than 4000 characters.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 4000)]
        private string _description;
        
        private double _bookingValue;
        
        private bool _isActiveForResult;
        
        private bool _isDebit;
        
        private int _position;
        
        private bool _isFinished;
        
        private bool _isUnrelated;
        
        /// <summary>
        /// Validation does not demand that a source account id be present.
        /// </summary>
        [global::Mindscape.LightSpeed.DependentAttribute(ValidatePresence=false)]
        private global::System.Guid _sourceAccountId;
        
        public AccountingRecord()
        {
            // New empty records start at position 0.
            this.Position = 0;
        }
        
        /// <summary>
        /// When initId is false the Id is not assigned here and is left to the GuidComb identity
        /// method on the class. When it is true a random Guid is set at once, so the record has a
        /// key before it is saved.
        /// </summary>
        public AccountingRecord(bool initId)
        {
            this.Position = 0;
            if (initId) {
                this.Id = global::System.Guid.NewGuid();
            }
        }
        
        /// <summary>
        /// Copies the value fields, the transient credit flag and the source account reference from
        /// another record. The Id and the target collection are not copied.
        /// </summary>
        public AccountingRecord(global::GarlaLio.Models.AccountingRecord _oldRecord)
        {
            this.IsCredit = _oldRecord.IsCredit;
            this.Description = _oldRecord.Description;
            this.BookingValue = _oldRecord.BookingValue;
            this.IsActiveForResult = _oldRecord.IsActiveForResult;
            this.SourceAccount = _oldRecord.SourceAccount;
            this.IsDebit = _oldRecord.IsDebit;
            this.Position = _oldRecord.Position;
            this.IsFinished = _oldRecord.IsFinished;
            this.IsUnrelated = _oldRecord.IsUnrelated;
        }
        
        /// <summary>
        /// Returns null when no document assignment exists for the source account. Otherwise it
        /// returns a value derived from the booking value and the assigned document's mapping.
        /// </summary>
        public System.Nullable<double> PositionEffect
        {
            get
            {
                System.Nullable<double> toReturn = null;

                // Each read creates a unit of work and the finally block disposes it, so reading
                // this property repeatedly means repeated database access.
                var uow = GarlaLio.Models.WpModelUnitOfWorkFactory.CreateUnitOfWork();
                try
                {
                    var AccToWpAss = uow.AccountToWpDocumentAssignments;
                    if (AccToWpAss != null)
                    {
                        // Only the first assignment whose AccountId equals this record's
                        // SourceAccountId is used, even if several match.
                        var mapping = AccToWpAss.FirstOrDefault(accToWp => accToWp.AccountId.Equals(this.SourceAccountId));
                        if (mapping != null) {
                            // The result starts at 1 and stays 1 when the document mapping is
                            // neither Credit, Debit nor Forecast.
                            toReturn = 1;

                            var mappingEnum = mapping.WpDocument.Mapping;
                            // Example: with BookingValue 250, a Credit mapping yields 250, while a
                            // Debit or Forecast mapping yields -250.
                            if (mappingEnum == GarlaLio.Models.WpMapping.Credit)
                            {
                                toReturn = this.BookingValue;
                            }
                            else if (mappingEnum == GarlaLio.Models.WpMapping.Debit || mappingEnum == GarlaLio.Models.WpMapping.Forecast)
                            {
                                toReturn = this.BookingValue * (-1);
                            }

                            if (!this.IsCredit) {
                                var valueToMultiply = toReturn;
                                var valueToSet = 1;
                                toReturn = valueToMultiply == null ? null : (double?)((double)valueToMultiply * valueToSet);
                            }
                        }
                    }
                }
                finally
                {
                    // Disposal happens even when the lookup throws, so the unit of work is never
                    // left open by this getter.
                    if (uow != null) ((global::System.IDisposable)uow).Dispose();
                }
                return toReturn;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsCredit
        {
            get
            {
                // Reads and writes the in-memory _isCredit field, which is not persisted.
                return this.Get(ref _isCredit, "IsDebit") == true;
            }
            set
            {
                this.Set(ref _isCredit, value == true, "IsDebit");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.AccountingRecordTarget> AccountingRecordTargets
        {
            get
            {
                // The collection instance is created with the entity and never replaced, so there
                // is no setter; callers add and remove targets through it.
                return this.Get(_accountingRecordTargets);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::GarlaLio.Models.Account SourceAccount
        {
            get
            {
                // Returns the account held by the eager-loaded holder, which may be null if no
                // account is associated.
                return this.Get(_sourceAccount);
            }
            set
            {
                this.Set(_sourceAccount, value);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Description
        {
            get
            {
                return this.Get(ref _description, "Description");
            }
            set
            {
                this.Set(ref _description, value, "Description");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double BookingValue
        {
            get
            {
                // The raw booking amount; PositionEffect keeps or flips its sign depending on the
                // account's document mapping.
                return this.Get(ref _bookingValue, "BookingValue");
            }
            set
            {
                this.Set(ref _bookingValue, value, "BookingValue");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsActiveForResult
        {
            get
            {
                return this.Get(ref _isActiveForResult, "IsActiveForResult");
            }
            set
            {
                this.Set(ref _isActiveForResult, value, "IsActiveForResult");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDebit
        {
            get
            {
                return this.Get(ref _isDebit, "IsDebit");
            }
            set
            {
                this.Set(ref _isDebit, value, "IsDebit");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Position
        {
            get
            {
                // Set to 0 by the empty constructors and taken from the old record by the copy
                // constructor.
                return this.Get(ref _position, "Position");
            }
            set
            {
                this.Set(ref _position, value, "Position");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFinished
        {
            get
            {
                return this.Get(ref _isFinished, "IsFinished");
            }
            set
            {
                this.Set(ref _isFinished, value, "IsFinished");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUnrelated
        {
            get
            {
                return this.Get(ref _isUnrelated, "IsUnrelated");
            }
            set
            {
                this.Set(ref _isUnrelated, value, "IsUnrelated");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Guid SourceAccountId
        {
            get
            {
                // PositionEffect matches document assignments against this id.
                return this.Get(ref _sourceAccountId, "SourceAccountId");
            }
            set
            {
                this.Set(ref _sourceAccountId, value, "SourceAccountId");
            }
        }
    }
}
