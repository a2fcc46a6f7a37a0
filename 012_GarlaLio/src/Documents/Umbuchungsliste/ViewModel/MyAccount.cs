/*
 * A view model for one target row of an accounting record item. It wraps an AccountingRecordTarget
 * connection and its chosen Account. Setters write straight into the connection object and then
 * raise change notifications both on this row and on the owning record item view model, so the
 * parent can refresh its record and dirty state. A single stored BookingValue is shown in either
 * the From column or the BookingValue column, depending on the IsDebit flag. AllTargetAccounts
 * offers the global account list minus the accounts already taken by sibling rows and the source
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel {
    public partial class MyAccount : ViewModelBase {
        /// <summary>
        /// The owning record item. Sibling rows are read through its TargetAccounts, and it
        /// receives the record, dirty and Festwertzuschlag notifications raised here.
        /// </summary>
        private readonly AccountingRecordItemViewModel myAccRecordItemViewModel;
        private Account target;
        private AccountingRecordTarget connection;

        public MyAccount(AccountingRecordItemViewModel accountingRecordItem, AccountingRecordTarget connection, Account target) {
            myAccRecordItemViewModel = accountingRecordItem;
            this.Connection = connection;
            this.target = target;
        }

        public Account Target {
            get {
                return target;
            }
            set {
                // The static Equals handles null on either side. Assigning the same account again
                // raises no notifications and leaves the connection untouched.
                if (!Equals(target, value)) {
                    target = value;

                    RaisePropertyChanged(nameof(TargetFullNumber));
                    RaisePropertyChanged(nameof(TargetName));

                    // Clearing the target with null stores Guid.Empty as the connection's account
                    // id.
                    Connection.TargetAccountId = (value == null) ? Guid.Empty : value.Id;

                    Connection.TargetAccount = value;

                    RaisePropertyChanged(nameof(Connection));
                    RaisePropertyChanged(nameof(Connection.PositionEffect));
                    RaisePropertyChanged(nameof(IsFromEnabled));
                    RaisePropertyChanged(nameof(IsToEnabled));
                    myAccRecordItemViewModel.RaiseTargetFestwertzuschlagChanged();
                    // The dirty flag passed on is true when the credit account of the parent still
                    // offers at least one selectable target account.
                    myAccRecordItemViewModel.RaiseTargetIsDirtyChangedEvent(myAccRecordItemViewModel.CreditAccount.AllTargetAccounts.Count() != 0);
                }
            }
        }

        public List<Account> AllTargetAccounts {
            get {
                // This row is excluded by reference, so its own current target stays selectable.
                // Example: rows A and B hold X and Y and the source is S; row A then offers every
                // global account except Y and S.
                var res = myAccRecordItemViewModel.TargetAccounts.Where(t => t != this).Select(t => t.Target).ToList();
                if (myAccRecordItemViewModel.SourceAccount != null) {
                    res.Add(myAccRecordItemViewModel.SourceAccount);
                }
                return AccountingRecordItemViewModel.AllAccountsGlobal.Where(t => !res.Contains(t)).ToList();
            }
        }

        public string TargetName {
            get {
                if (Target != null) {
                    return Target.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Editing a target row is possible while its record is not finished.
        /// </summary>
        public bool IsEditEnabled => !myAccRecordItemViewModel.IsFinished;

        public string TargetFullNumber {
            get {
                if (Target != null) {
                    return Target.FullNumber;
                }
                return string.Empty;
            }
        }

        public bool IsDebit {
            get {
                return Connection.IsDebit;
            }
            set {
                if (Connection.IsDebit != value) {
                    Connection.IsDebit = value;
                    RaiseRecordValueChangedEvent();
                }
            }
        }

        /// <summary>
        /// Before Festwertzuschlag in type order, the two columns toggle: IsDebit true disables
        /// From and enables To, and false does the reverse. At Festwertzuschlag or later, From is
        /// always enabled and To always disabled.
        /// </summary>
        public bool IsFromEnabled => Connection.TargetType < AccountingRecordTarget.AccountingRecordTargetType.Festwertzuschlag ? (IsDebit ? true : false) == false : true;

        public bool IsToEnabled => Connection.TargetType < AccountingRecordTarget.AccountingRecordTargetType.Festwertzuschlag ? IsDebit : false;

        public double FromBookingValue {

            get {
                if (IsDebit) {
                    return 0;
                }
                return Connection.BookingValue;
            }
            set {
                // The condition also holds when the amount is unchanged but the side differs, so
                // entering the same amount here moves it. With 5 stored as debit, setting
                // FromBookingValue to 5 clears IsDebit, From shows 5 and BookingValue shows 0.
                if (Connection.BookingValue != value || IsDebit) {
                    Connection.BookingValue = value;
                    Connection.IsDebit = false;
                    RaiseRecordValueChangedEvent();
                }
            }
        }
        public double BookingValue {

            get {
                if (IsDebit) {
                    return Connection.BookingValue;
                }
                return 0;
            }
            set {
                if (Connection.BookingValue != value || !IsDebit) {
                    Connection.BookingValue = value;
                    Connection.IsDebit = true;
                    RaiseRecordValueChangedEvent();
                }
            }
        }

        /// <summary>
        /// Both value columns are notified because one write can change both. Record and dirty
        /// state are then pushed to the parent.
        /// </summary>
        private void RaiseRecordValueChangedEvent() {
            RaisePropertyChanged(nameof(BookingValue));
            RaisePropertyChanged(nameof(FromBookingValue));
            RaisePropertyChanged(nameof(Connection));
            RaisePropertyChanged(nameof(AllTargetAccounts));
            RaisePropertyChanged(nameof(TargetFullNumber));
            RaiseSummeBuchungswertChangedEvent();
            myAccRecordItemViewModel.RaisePropertyChanged(nameof(myAccRecordItemViewModel.AccountingRecord));
            myAccRecordItemViewModel.RaiseTargetIsDirtyChangedEvent(myAccRecordItemViewModel.CreditAccount.AllTargetAccounts.Count() != 0);
        }

        private void RaiseSummeBuchungswertChangedEvent() {
            var addieren = myAccRecordItemViewModel.FromBookingValue;
            var collection = myAccRecordItemViewModel.TargetAccounts;
            var pos = collection.IndexOf(this);
            var alleMengen = collection.Sum(t => t.BookingValue);
        }

        public AccountingRecordTarget Connection {
            get {
                return connection;
            }
            protected set {
                connection = value;
            }
        }

        /// <summary>
        /// Compares by Id and dereferences Target, so Target must not be null.
        /// </summary>
        private bool IsSameAccount(Account account) {
            return account.Id.Equals(Target.Id);
        }
    }
}
