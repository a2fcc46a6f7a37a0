using System;
using System.Linq;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    /// <summary>
    /// Members the list view model, the page and the target rows call on a record line.
    /// </summary>
    public partial class AccountingRecordItemViewModel
    {
        private int _lineNumber;
        private bool _isEmptyItem;

        /// <summary>
        /// 1-based line number; the list renumbers its lines after every change.
        /// </summary>
        public int LineNumber_tab
        {
            get { return _lineNumber; }
            set
            {
                _lineNumber = value;
                OnPropertyChanged( nameof( LineNumber_tab ) );
            }
        }

        /// <summary>
        /// Set by the list on a line it added empty; such a line stays out of the sums and the dirty check
        /// until a source, an amount or a target account is entered in it.
        /// </summary>
        public bool IsEmptyItem
        {
            get { return _isEmptyItem && _accountingRecord.SourceAccountId == Guid.Empty && _accountingRecord.BookingValue == 0d && _targetAccounts.All( myAccount => myAccount.Target == null ); }
            set
            {
                _isEmptyItem = value;
                OnPropertyChanged( nameof( IsEmptyItem ) );
            }
        }

        /// <summary>
        /// Every target row has an account.
        /// </summary>
        public bool HasTargetAccountsAttached => _targetAccounts.Count > 0 && _targetAccounts.All( myAccount => myAccount.Target != null );

        /// <summary>
        /// Debit and credit of the record and its targets with an account are equal (the balance check of
        /// GetIsFinishedStatus, also where an earlier check of it fails).
        /// </summary>
        public bool HasTargetAccountsEqual
        {
            get
            {
                var ( credit, debit ) = GetBookingValueSums( _targetAccounts.Where( myAccount => myAccount.Target != null ).Select( myAccount => myAccount.Connection ).ToList( ) );
                return Math.Abs( Math.Round( credit - debit, 2, MidpointRounding.ToEven ) ) < 0.005d;
            }
        }

        /// <summary>
        /// The first credit target row (the first row when all are debit).
        /// </summary>
        public MyAccount CreditAccount => _targetAccounts.FirstOrDefault( myAccount => !myAccount.IsDebit ) ?? _targetAccounts.FirstOrDefault( );

        public event EventHandler<bool> TargetIsDirtyChanged;

        public void RaiseTargetIsDirtyChangedEvent( bool isDirty )
        {
            TargetIsDirtyChanged?.Invoke( this, isDirty );
        }

        /// <summary>
        /// A target row changed its account: the rows and the finish state are read again.
        /// </summary>
        public void RaiseTargetFestwertzuschlagChanged( )
        {
            OnPropertyChanged( nameof( TargetAccounts ) );
            OnPropertyChanged( nameof( CanBeFinished ) );
        }
    }
}
