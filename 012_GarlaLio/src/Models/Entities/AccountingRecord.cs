/*
 * Maps one row of dbo.AccountingRecords through LinqToDB attributes and keeps its column values in
 * fields changed through the inherited SetProperty. It links the record to its source Account and
 * to its AccountingRecordTarget rows. PositionEffect reads the inherited ConnectionString and
 * opens a fresh connection on each read. It then finds a document assignment of the source account
 * and turns BookingValue into a signed amount from that document's Mapping and the IsDebit and
 * IsUnrelated flags.
 */
using LinqToDB.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Generic;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB;

using LinqToDB.Data;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "AccountingRecords")]
    public sealed partial class AccountingRecord : Entity
    {

        #region Ctor
        /// <summary>
        /// Создание и вставка в БД
        /// </summary>
        public AccountingRecord() : base()
        {
            // Assigned through the property, so even this default goes through SetProperty like
            // any later edit.
            IsActiveForResult = false;

        }

        /// <summary>
        /// Создание для вставки в б.д.
        /// </summary>
        public AccountingRecord(bool initId) : base()
        {
            // Not yet stored, so saving inserts it (as DocumentVersion and Logging).
            EntityState = EntityState.New;
        }


        /// <summary>
        /// Copies the column values only. SourceAccount, AccountingRecordTargets, IsCredit and
        /// EntityState are not copied and stay as base() leaves them.
        /// </summary>
        public AccountingRecord(AccountingRecord oldRecord) :base()
        {
            Id = oldRecord.Id;
            Description = oldRecord.Description;
            BookingValue = oldRecord.BookingValue;
            IsActiveForResult = oldRecord.IsActiveForResult;
            IsDebit = oldRecord.IsDebit;
            SourceAccountId = oldRecord.SourceAccountId;
            Position = oldRecord.Position;
            IsFinished = oldRecord.IsFinished;
            IsUnrelated = oldRecord.IsUnrelated;
        }
        #endregion

        #region Properties
        // Set through SetProperty, as in the other entities, so an edit of a loaded (tracked) record marks it Modified and Save writes it.
        private string _description;
        private double _bookingValue;
        private bool _isActiveForResult;
        private bool _isDebit;
        private Guid _sourceAccountId;
        private int _position;
        private bool _isFinished;
        private bool _isUnrelated;

        [PrimaryKey]
        [NotNull]
        public override Guid Id
        {
            get => _id;
            set
            {
                SetProperty(ref _id, value, "Id");
            }
        }

        [NotNull]
        [Column]
        public string Description
        {
            get => _description; set => SetProperty(ref _description, value);
        }

        [NotNull]
        [Column]
        public double BookingValue
        {
            get => _bookingValue; set => SetProperty(ref _bookingValue, value);
        }

        [Column]
        [NotNull]
        public bool IsActiveForResult
        {
            get => _isActiveForResult; set => SetProperty(ref _isActiveForResult, value);
        }


        [NotNull]
        [Column]
        public bool IsDebit
        {
            get => _isDebit; set => SetProperty(ref _isDebit, value);
        }

        [Column]
        [NotNull]
        public Guid SourceAccountId
        {
            get => _sourceAccountId; set => SetProperty(ref _sourceAccountId, value);
        }

        [Column]
        [NotNull]
        public int Position
        {
            get => _position; set => SetProperty(ref _position, value);
        }

        [Column]
        [NotNull]
        public bool IsFinished
        {
            get => _isFinished; set => SetProperty(ref _isFinished, value);
        }

        [NotNull]
        [Column]
        public bool IsUnrelated
        {
            get => _isUnrelated; set => SetProperty(ref _isUnrelated, value);
        }
        #endregion
        #region Associations
        //Bedeutung: ein Buchungssatz kommt vom .... Konto
        [Association(ThisKey = "SourceAccountId", OtherKey = "Id")]
        public Account SourceAccount {
            // A plain auto-property: assigning it bypasses SetProperty, so it does not affect the
            // record's change state.
            get;set;
        }

        /// <summary>
        /// Target rows are matched by their SourceAccountingRecordId against this record's Id.
        /// </summary>
        [Association(ThisKey = "Id", OtherKey = "SourceAccountingRecordId")]
        public List<AccountingRecordTarget> AccountingRecordTargets { get; set; }
        #endregion

        /// <summary>
        /// Every read runs a database query. It yields null when ConnectionString is null or empty.
        /// </summary>
        public double? PositionEffect
        {
            get => GetPositionEffect(ConnectionString);
        }

        /// <summary>
        /// Example: Mapping 0, BookingValue 100, IsUnrelated false and IsDebit false gives -100,
        /// then multiplied by -1 gives 100. Mapping 12 with IsUnrelated true stays -100, because
        /// the sign step is skipped. Returns null when no assignment is found.
        /// </summary>
        public double? GetPositionEffect(string connectionString)
        {
            double? ret = null;

            if (!String.IsNullOrEmpty(connectionString))
            {
                var conn = new WpSoftDatabase(connectionString);
                try
                {
                    // LoadWith fetches WpDocument in the same query, so Mapping can be read below.
                    // Without an ordering, which assignment FirstOrDefault picks among several
                    // depends on the order the database returns.
                    var assignments = (from acc2WpDocAssign in conn.AccountToWpDocumentAssignments.LoadWith(a => a.WpDocument)
                                       where acc2WpDocAssign.AccountId == SourceAccountId
                                           && acc2WpDocAssign.WpDocument.Mapping != -1
                                       select acc2WpDocAssign)
                        .FirstOrDefault<AccountToWpDocumentAssignment>();
                    if (assignments != null)
                    {
                        // Mappings other than 1, 0 and 12 keep this null, so such an assignment
                        // yields null and the sign step does not apply.
                        ret = null;
                        var mapping = (int)(assignments.WpDocument.Mapping);
                        switch (mapping)
                        {
                            case 1:
                                ret = this.BookingValue;
                                break;
                            case 0:
                            case 12:
                                ret = (this.BookingValue * -1);
                                break;
                            default:
                                break;
                        }
                        // Unrelated records keep the sign that comes from the mapping alone.
                        if (!this.IsUnrelated)
                        {
                            if (ret != null)
                            {
                                // Credit entries (IsDebit false) flip the mapped sign; debit
                                // entries keep it.
                                var sign = !this.IsDebit ? -1 : 1;
                                ret = ret * sign;
                            }
                            else
                            {
                                ret = null;
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even when the query throws, so the connection is released before the
                    // exception leaves the method.
                    conn.Dispose();
                }
            }

            return ret;
        }

        /// <summary>
        /// Independent of IsDebit: nothing in this class sets one from the other, and
        /// GetPositionEffect reads only IsDebit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsCredit { get; set; }
    }
}
