/*
 * Builds and backs a page that lists the accounting records of the current year-end, with running
 * result totals and per-record attachments. Load reads the year-end's accounts, the records with
 * their targets in Position order, the page's formal field and the opening surplus from one
 * database connection, then hands them to the constructor. The constructor wraps each record in an
 * item view model, shares the sorted account list through a static field, and adds one empty
 * placeholder row when there are no records. After that, every change to the row collection
 * renumbers the rows and re-announces the totals, label and finish state. Removed rows move their
 * records into DeletedRecords, which IsDirty reports. The attachment methods only relay requests
 * as events keyed by the record Id in string form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class UmbuchungslisteViewModel : WpViewModel
    {

        #region "PublicFields"

        public IList<Account> GuVAccounts;

        /// <summary>
        /// Records whose rows the remove command took out of the list; any entry here makes IsDirty
        /// true.
        /// </summary>
        public IList<AccountingRecord> DeletedRecords = new List<AccountingRecord>();

        #endregion

        #region "privateFields"
        private ObservableCollection<AccountingRecordItemViewModel> _ItemsField = new ObservableCollection<AccountingRecordItemViewModel>();

        /// <summary>
        /// The placeholder row the constructor adds when no records were loaded; it stays null
        /// otherwise, and IsDirty compares rows against it by reference.
        /// </summary>
        private readonly AccountingRecordItemViewModel _tECHNICALemptyItem;

        /// <summary>
        /// Opening surplus from the calculated value; it stays 0 when that value is null.
        /// </summary>
        protected double _initialAnnualSurplus;

        private DelegateCommand _addCommand;
        private DelegateCommand<AccountingRecordItemViewModel> _removeCommand;
        #endregion

        #region "CTor"

        /// <summary>
        /// The list of the open year-end as a page of the given document and context shows it: the year's accounts, the
        /// records booked on them with their targets, the page's signature row and the opening annual surplus.
        /// </summary>
        public static UmbuchungslisteViewModel Load(WpDocument document, string contextId, out List<Account> accounts)
        {
            var jahresabschluss = WpSingleton.Instance.CurrentJahresabschluss;
            List<AccountingRecord> accountingRecords;
            WpFormalfeld formalfeld;
            // All reads share one connection, which is disposed before the view model is built, so
            // the constructor only gets materialised lists.
            using (var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                accounts = db.Accounts.Where(a => a.JahresabschlussId == jahresabschluss.Id).ToList();
                // LoadWith brings each record's targets in the same query; records are selected
                // through their source account's year-end, and the Position order becomes the row
                // and line-number order.
                accountingRecords = LinqToDB.LinqExtensions.LoadWith(db.AccountingRecords, r => r.AccountingRecordTargets).Where(r => r.SourceAccount.JahresabschlussId == jahresabschluss.Id).OrderBy(r => r.Position).ToList();
                formalfeld = db.WpFormalfelders.FirstOrDefault(f => f.WpDocumentId == document.Id && f.ContextId == contextId);
            }
            return new UmbuchungslisteViewModel(document, formalfeld, accountingRecords, accounts, jahresabschluss.GetCalculatedValue(GarlaLio.Interface.Constants.CalculatedValues.InitialAnnualSurplus));
        }

        public UmbuchungslisteViewModel(WpDocument document, WpFormalfeld formalFeld, List<AccountingRecord> accountingRecords, List<Account> allAccounts, CalculatedValue initialAnnualSurplus)
            : base(document, formalFeld)
        {
            if (initialAnnualSurplus != null)
            {
                _initialAnnualSurplus = initialAnnualSurplus.Value;
            }

            if (allAccounts != null)
            {
                // Sorting by Id gives the shared account list a fixed order; a null list stays
                // null.
                allAccounts = allAccounts.OrderBy(account => account.Id).ToList();
            }

            // The field is static, so every item view model sees the accounts of the most recently
            // built list.
            AccountingRecordItemViewModel.AllAccountsGlobal = allAccounts;

            // The rows are added before the CollectionChanged handler is attached, so these adds
            // trigger no renumbering or notifications.
            accountingRecords.ForEach(record => AccountingRecordItems.Add(new AccountingRecordItemViewModel(record, this)));

            if (AccountingRecordItems.Count == 0)
            {
                // Erste leere Zeile Hinzufügen
                this._tECHNICALemptyItem = new AccountingRecordItemViewModel(this);
                this._tECHNICALemptyItem.LineNumber_tab = 1;
                this._tECHNICALemptyItem.IsEmptyItem = true;

                this.AccountingRecordItems.Add(this._tECHNICALemptyItem);
            }

            this.AccountingRecordItems.CollectionChanged += this.AccountingRecordItems_CollectionChanged;

        }

        #endregion

        #region "Events"

        public event EventHandler CanBeFinishedChanged;

        public void OnCanBeFinishedChanged()
        {
            this.CanBeFinishedChanged?.Invoke(this, new EventArgs());
        }

        private void AccountingRecordItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or move renumbers all rows from 1 in list order; for example,
            // removing the second of three rows leaves rows 1 and 2.
            int lineNumber = 1;

            foreach (var wpDocumentsUmbuchungslisteItem in this.AccountingRecordItems)
            {
                wpDocumentsUmbuchungslisteItem.LineNumber_tab = lineNumber++;
            }

            this.RaiseResultPropertiesChanged();
            this.OnCanBeFinishedChanged();

        }

        #endregion

        #region "private methods"

        #endregion

        #region "public mehtods"

        public virtual double InitialAnnualSurplus
        {
            get
            {
                return _initialAnnualSurplus;
            }
        }

        /// <summary>
        /// Starts from the opening surplus and adds, for each non-empty row, the record's
        /// PositionEffect and each target connection's PositionEffect, with null effects adding
        /// nothing; for example, opening 100, a record effect of -20 and targets of 5 and null give
        /// 85.
        /// </summary>
        public virtual double FinalAnnualSurplus
        {
            get
            {
                var result = InitialAnnualSurplus;

                foreach (var wpDocumentsUmbuchungslisteItem in this.AccountingRecordItems)
                {
                    if (wpDocumentsUmbuchungslisteItem.IsEmptyItem == false)
                    {
                        // Init des Ergebnisses aus der Ausgangsbilanz
                        if (wpDocumentsUmbuchungslisteItem.AccountingRecord.PositionEffect is { } dbl)
                        {
                            result += dbl;
                        }

                        // Aufaddieren der Soll/Haben Konten
                        foreach (MyAccount wpDocumentsUmbuchungslisteItemSollHabenKonto in wpDocumentsUmbuchungslisteItem.TargetAccounts)
                        {
                            if (wpDocumentsUmbuchungslisteItemSollHabenKonto.Connection.PositionEffect is { } d)
                            {
                                result += d;
                            }
                        }
                    }
                }

                return result;
            }
        }

        public double ErgebnisEndgultigSum => FinalAnnualSurplus;

        /// <summary>
        /// This is the same walk as FinalAnnualSurplus but starting from 0, so it equals the final
        /// sum minus the opening surplus; with the numbers above it gives -15.
        /// </summary>
        public virtual double ErgebnisAuswirkungSum
        {
            get
            {
                double result = 0;

                foreach (var wpDocumentsUmbuchungslisteItem in this.AccountingRecordItems)
                {
                    if (wpDocumentsUmbuchungslisteItem.IsEmptyItem == false)
                    {
                        // Init des Ergebnisses aus der Ausgangsbilanz
                        if (wpDocumentsUmbuchungslisteItem.AccountingRecord.PositionEffect is { } dbl)
                        {
                            result += dbl;
                        }

                        // Aufaddieren der Soll/Haben Konten
                        foreach (MyAccount wpDocumentsUmbuchungslisteItemSollHabenKonto in wpDocumentsUmbuchungslisteItem.TargetAccounts)
                        {
                            if (wpDocumentsUmbuchungslisteItemSollHabenKonto.Connection.PositionEffect is { } d)
                            {
                                result += d;
                            }
                        }
                    }
                }

                return result;
            }
        }

        public string ErgebnisEndgultigLabel
        {
            get
            {
                // Only sums above 0.48 or below -0.48 get a label; for example, 0.5 gives the
                // first text and -0.3 gives the empty string.
                if (ErgebnisEndgultigSum > 0.48)
                {
                    return "Geringfügiger Überschuss";
                }
                else if (ErgebnisEndgultigSum < -0.48)
                {
                    return "Geringfügiger Fehlbetrag";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Dirty when records were removed, when the placeholder is the only row and has a booking
        /// value above 0 but no target set, or when any row is not flagged empty; an untouched
        /// placeholder alone counts as clean.
        /// </summary>
        public override bool IsDirty
        {

            get
            {
                // LöschListe enthält Elemente
                if (this.DeletedRecords?.Count > 0)
                {
                    return true;
                }

                // Leere Startzeile wurde angelegt
                if (this._tECHNICALemptyItem != null)
                {
                    // Es ist nur eine Zeile vorhanden
                    if (this.AccountingRecordItems?.Count == 1)
                    {
                        // AccountingRecordItems enthält nur leeren Record
                        if (ReferenceEquals(this.AccountingRecordItems[0], this._tECHNICALemptyItem))
                        {
                            if (this._tECHNICALemptyItem.AccountingRecord.BookingValue > 0)
                            {
                                if (this._tECHNICALemptyItem.TargetAccounts.All(wpDocumentsUmbuchungslisteItem => wpDocumentsUmbuchungslisteItem.Target == null))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                // Prüfen ob eine Zeile mit Eingaben vorhanden ist
                foreach (var wpDocumentsUmbuchungslisteItem in this.AccountingRecordItems)
                {
                    if (wpDocumentsUmbuchungslisteItem.IsEmptyItem == false)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public ObservableCollection<AccountingRecordItemViewModel> AccountingRecordItems
        {
            get
            {
                return _ItemsField;
            }
            set
            {
                this._ItemsField = value;
                this.OnCanBeFinishedChanged();
                this.OnPropertyChanged("AccountingRecordItems");
            }
        }

        public DelegateCommand AddCommand
        {
            get
            {
                // The command is created on first access and reused, so bindings keep the same
                // instance.
                return _addCommand ?? (_addCommand = new DelegateCommand(
                    () =>
                    {
                        ObservableCollection<AccountingRecordItemViewModel> list = this.AccountingRecordItems;

                        AccountingRecordItemViewModel newItem = new AccountingRecordItemViewModel(this);

                        // New lines start flagged empty, so they are left out of the sums and of
                        // IsDirty until something is entered in them.
                        newItem.IsEmptyItem = true;

                        list.Add(newItem);
                    }));
            }
        }

        public DelegateCommand<AccountingRecordItemViewModel> RemoveCommand => _removeCommand ?? (_removeCommand =
            new DelegateCommand<AccountingRecordItemViewModel>(
                (AccountingRecordItemViewModel accountingRecordItem) =>
                {
                    // Only a Yes answer removes the row; the removal triggers renumbering through
                    // CollectionChanged, and the record is queued in DeletedRecords, which also
                    // happens for the placeholder row.
                    SynMessageBoxResult result = SynMessageBox.Show("Bitte bestätigen Sie das Löschen der aktuellen Zeile! Das Vorhandene Excel - Dokuement wir dabei entfernt.", "Zeile löschen", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                    if (result == SynMessageBoxResult.Yes)
                    {
                        this.AccountingRecordItems.Remove(accountingRecordItem);

                        this.DeletedRecords.Add(accountingRecordItem.AccountingRecord);
                    }
                }));

        /// <summary>
        /// Set by the page after saving: true when the save found no problem.
        /// </summary>
        public bool HandleOpenPage { get; set; }

        /// <summary>
        /// Lets the commands of the list and its lines query their CanExecute again.
        /// </summary>
        internal void RefreshCommandManager()
        {
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Internal so that code in this assembly can refresh the bound totals and label after an
        /// amount changes.
        /// </summary>
        internal void RaiseResultPropertiesChanged()
        {
            OnPropertyChanged(nameof(AccountingRecordItems));
            OnPropertyChanged(nameof(ErgebnisEndgultigSum));
            OnPropertyChanged(nameof(ErgebnisEndgultigLabel));
            OnPropertyChanged(nameof(ErgebnisAuswirkungSum));
        }

        #endregion

        #region "attachments"
        /// <summary>
        /// The contextId handed to both events is the record Id in string form.
        /// </summary>
        public delegate void AddAttachmentsHandler(object sender, List<string> newAttachments, string contextId);
        public event AddAttachmentsHandler AttachmentsAdded;

        public delegate void DisplayAttachmentsHandler(object sender, string contextId);
        public event DisplayAttachmentsHandler ShowAttachments;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void OnAttachmentsAdded(List<string> newAttachments, string contextId)
        {
            if(AttachmentsAdded == null)
                return;

            AttachmentsAdded(this, newAttachments, contextId);
        }

        private void OnAttachmentsDisplay(string contextId)
        {
            if(ShowAttachments == null)
                return;

            ShowAttachments(this, contextId);
        }

        /// <summary>
        /// called by the data frame to add new attachments to a record
        /// </summary>
        public void AddAttachments(List<string> files, AccountingRecordItemViewModel itemVm)
        {
            var contextId = Guid.Empty;
            // A record whose Id is still Guid.Empty has no key to file attachments under, so the
            // call returns without raising anything or changing the row.
            if (contextId.Equals(itemVm.AccountingRecord.Id))
                return;

            // reset error (or info) message
            if (!string.IsNullOrEmpty(_attachmentsIndicatorText))
                itemVm.AttachmentsIndicatorText = _attachmentsIndicatorText;

            contextId = itemVm.AccountingRecord.Id;
            OnAttachmentsAdded(files, contextId.ToString());
            // The flag is set right after the event is raised, whatever the handlers did with the
            // files.
            itemVm.HasAttachments = true;
        }

        /// <summary>
        /// called by the data frame to display all attachments of a record
        /// </summary>
        public void DisplayAttachments(AccountingRecordItemViewModel itemVm)
        {
            var contextId = Guid.Empty;
            // The same Guid.Empty guard as in AddAttachments applies, so no display event is
            // raised for a record without an Id.
            if (contextId.Equals(itemVm.AccountingRecord.Id))
                return;

            contextId = itemVm.AccountingRecord.Id;
            OnAttachmentsDisplay(contextId.ToString());
        }

        public void SetHasAttachments(string contextId, bool hasAttachments)
        {
            // Matches on the same string form of the Id that the events pass on, so a contextId
            // taken from them finds its row; an unknown id is ignored.
            var item = this.AccountingRecordItems.FirstOrDefault(itemVm => contextId == itemVm.AccountingRecord.Id.ToString());
            if(item == null)
                return;

            item.HasAttachments = hasAttachments;
        }

        private string _attachmentsIndicatorText;
        public void SetAttachmentsIndicatorText(string text)
        {
            // The text is stored so that AddAttachments can give it to rows later, and it is
            // pushed to every current row now.
            _attachmentsIndicatorText = text;
            foreach(var item in AccountingRecordItems)
                item.AttachmentsIndicatorText = text;
        }
        #endregion
    }
}
