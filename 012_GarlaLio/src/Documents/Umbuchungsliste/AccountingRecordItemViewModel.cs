/*
 * Wraps one AccountingRecord for data binding. Position and the two account ids read and write
 * straight through to the record, while the account names are looked up by id in a static account
 * list shared by every item. UmbuchungslisteViewModel fills that list before it creates items, so
 * the list is in place before names are read. Changing an id raises PropertyChanged for the
 * matching name, which makes bound views call the name getter and run the lookup again.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GarlaLio.Models;

namespace GarlaLio.Documents.Umbuchungsliste
{
    public class AccountingRecordItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the last source name found by lookup or set directly, and is returned as is when
        /// no account in AllAccounts matches the id.
        /// </summary>
        private string sourceAccountName;

        private string targetAccountName;

        /// <summary>
        /// Static, so one list serves all instances; clearing or replacing it changes what every
        /// item's name getters find on their next read.
        /// </summary>
        private static ObservableCollection<Account> allAccounts = new ObservableCollection<Account>();

        public AccountingRecordItemViewModel()
        {
            this.AccountingRecord = new AccountingRecord();

            this.OnPropertyChanged("SourceAccountName");
        }

        public AccountingRecordItemViewModel(AccountingRecord accountingRecord)
        {
            this.AccountingRecord = accountingRecord;
           
            this.OnPropertyChanged("SourceAccountName");
        }

        public AccountingRecord AccountingRecord { get; set; }

        public static ObservableCollection<Account> AllAccounts
        {
            set
            {
                allAccounts = value;
            }
            get
            {
                return allAccounts;
            }
        }

        public int Position
        {
            get
            {
                return this.AccountingRecord.Position;
            }
            set
            {
                // Writes and notifies only on a real change, so binding the same value again
                // raises no event.
                if (value != this.AccountingRecord.Position)
                {
                    this.AccountingRecord.Position = value;
                    this.OnPropertyChanged("Position");
                }
            }
        }

        public Guid SourceAccountId
        {
            get
            {
                return this.AccountingRecord.SourceAccountId;
            }
            set
            {
                if (value != this.AccountingRecord.SourceAccountId)
                {
                    this.AccountingRecord.SourceAccountId = value;
                    // Raises the name rather than the id because the name is what the view shows;
                    // its getter then resolves the new id.
                    this.OnPropertyChanged("SourceAccountName");
                }
            }
        }

        public Guid TargetAccountId
        {
            get
            {
                return this.AccountingRecord.TargetAccountId;
            }
            set
            {
                if (value != this.AccountingRecord.TargetAccountId)
                {
                    this.AccountingRecord.TargetAccountId = value;
                    this.OnPropertyChanged("TargetAccountName");
                }
            }
        }

        public string SourceAccountName
        {
            get
            {
                // Each read does a linear search; for example, if the id matches an account named
                // Bank, that name replaces the cached field and is returned.
                var acc = AllAccounts.FirstOrDefault(a => a.Id == this.AccountingRecord.SourceAccountId);
                if (acc != null)
                {
                    this.sourceAccountName = acc.Name;

                }

                return this.sourceAccountName;
            }
            set
            {
                // A name set here is overwritten by the next get whenever an account matches the
                // id, and the id itself is not changed.
                if (value != this.sourceAccountName)
                {
                    this.sourceAccountName = value;
                    this.OnPropertyChanged("SourceAccountName");
                }
            }
        }


        public string TargetAccountName
        {
            get
            {
                var acc = AllAccounts.FirstOrDefault(a => a.Id == this.AccountingRecord.TargetAccountId);
                if (acc != null)
                {
                    // Cached so that a later id with no matching account still returns the
                    // previous name, or null if no name was ever found or set.
                    this.targetAccountName = acc.Name;

                }

                return this.targetAccountName;
            }
            set
            {
                if (value != this.targetAccountName)
                {
                    this.targetAccountName = value;
                    this.OnPropertyChanged("TargetAccountName");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
