/*
 * Holds the observable list of AccountingRecordItemViewModel items that the page binds and saves,
 * together with add and remove commands. The constructor that takes records first runs the
 * parameterless one, which hooks collection changes. It then replaces the static account list
 * shared by all items and wraps each record. Any add or remove on the list raises a change for
 * AccountingRecordItems.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GarlaLio.Commands;
using GarlaLio.Documents.Umbuchungsliste;
using GarlaLio.Models;

namespace GarlaLio.Documents.Umbuchungsliste
{
    public class UmbuchungslisteViewModel : INotifyPropertyChanged
    {
        private DelegateCommand addCommand;

        private DelegateCommand removeCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<AccountingRecordItemViewModel> accountingRecordItems = new ObservableCollection<AccountingRecordItemViewModel>();

        public UmbuchungslisteViewModel()
        {
            // Subscribed before any items are added, so each Add in the loading constructor and in
            // AddCommand raises a change notification.
            this.accountingRecordItems.CollectionChanged += this.accountingRecords_CollectionChanged;
        }

        private void accountingRecords_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("AccountingRecordItems");
        }

        public UmbuchungslisteViewModel(List<AccountingRecord> accountingRecords, List<Account> allAccounts) : this()

        {
            // Clears the static list first, so only the accounts of this load are kept.
            AccountingRecordItemViewModel.AllAccounts.Clear();
            // Adds the accounts one by one into the existing collection instead of assigning a new
            // one, so anything bound to AllAccounts keeps the same instance.
            allAccounts.ForEach(x => AccountingRecordItemViewModel.AllAccounts.Add(x));

            accountingRecords.ForEach(a => this.AccountingRecordItems.Add(new AccountingRecordItemViewModel(a)));
        }

        public ObservableCollection<AccountingRecordItemViewModel> AccountingRecordItems
        {
            get
            {
                return this.accountingRecordItems;
            }

            set
            {
                this.accountingRecordItems = value;

                this.OnPropertyChanged("AccountingRecordItems");
            }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public DelegateCommand AddCommand
        {
            get
            {
                if (this.addCommand == null)
                {
                    this.addCommand = new DelegateCommand(() =>

                    {
                        // The new item wraps a fresh AccountingRecord, which SavePage adds to the
                        // database if its entity state is New.
                        this.AccountingRecordItems.Add(new AccountingRecordItemViewModel());
                    });
                }

                return this.addCommand;
            }
        }

        public DelegateCommand RemoveCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // command instance.
                if (this.removeCommand == null)
                {
                    this.removeCommand = new DelegateCommand(() =>

                    {

                        System.Windows.MessageBox.Show("Löschen?");

                    });
                }

                return this.removeCommand;
            }
        }
    }
}
