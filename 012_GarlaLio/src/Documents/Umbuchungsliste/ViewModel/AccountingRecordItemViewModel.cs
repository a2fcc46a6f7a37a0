/*
 * Edits one accounting record for its owning UmbuchungslisteViewModel: a source account, a single
 * booking amount on either the debit or credit side, a description, and up to ten target rows. The
 * record's AccountingRecordTargets become MyAccount rows matched by Id against the static
 * AllAccountsGlobal list. Changing the source, the amount or the rows raises notifications for the
 * bound properties, asks the owning list to refresh its result figures, and clears IsFinished.
 * GetIsFinishedStatus is the one validation that CanBeFinished, the Description setter and the
 * finish-check command all use. Attachment work is passed on to the owning list.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Commands;
using GarlaLio.Interface;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public partial class AccountingRecordItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Owning list view model. IsFinished calls its command-manager refresh, every change to
        /// the result figures goes through it, and attachment calls are forwarded to it with this
        /// row.
        /// </summary>
        public readonly UmbuchungslisteViewModel UmbuchungsListe;

        private DelegateCommand _addAccount;
        private DelegateCommand<MyAccount> _deleteAccount;
        private AccountingRecord _accountingRecord;
        private ObservableCollection<MyAccount> _targetAccounts;
        /// <summary>
        /// Targets whose rows were deleted through DeleteAccount are collected here and exposed as
        /// DeletedRecordTargets.
        /// </summary>
        private List<AccountingRecordTarget> _deletedRecordTargets;
        private ICommand _checkCanBeFinishedCommand;
        private bool _hasAttachments;
        private bool _enableFileDrop;
        private string _attachmentsIndicatorText;

        /// <summary>
        /// Starts a new row backed by a freshly created AccountingRecord.
        /// </summary>
        public AccountingRecordItemViewModel( UmbuchungslisteViewModel umbuchung ) : this( new AccountingRecord( false )
                                                                                         , umbuchung
                                                                                         ) { }

        public AccountingRecordItemViewModel( AccountingRecord accountingRecord
                                            , UmbuchungslisteViewModel umbuchung
                                            )
        {
            // AllAccountsGlobal must already be filled at this point, because each target's
            // account is looked up in it below. A target whose TargetAccountId is not found gets a
            // row with a null account.
            UmbuchungsListe = umbuchung;

            // erst _deletedRecordTargets, dann _accountingRecord, (massgebend ist das Setzen von _accountingRecord
            _deletedRecordTargets = new List<AccountingRecordTarget>( );
            _accountingRecord = accountingRecord;

            _targetAccounts = new ObservableCollection<MyAccount>( );

            if ( _accountingRecord.AccountingRecordTargets != null )
            {
                foreach ( var x in _accountingRecord.AccountingRecordTargets )
                {
                    var z = AllAccountsGlobal.FirstOrDefault( account => account.Id == x.TargetAccountId );

                    _targetAccounts.Add( new MyAccount( this
                                                      , x
                                                      , z
                                                      )
                                       );
                }
            }

            // Ensures the editor always shows at least one target row. A record without targets
            // gets one empty AccountingRecordTarget with no account.
            if ( !_targetAccounts.Any( ) )
            {
                _targetAccounts.Add( new MyAccount( this, new AccountingRecordTarget( ), null ) );
            }

            // The handler is attached only after the initial rows exist, so loading a record
            // neither raises these notifications nor clears its stored IsFinished flag. Any later
            // add or remove reopens the record.
            _targetAccounts.CollectionChanged += ( sender
                                                 , e
                                                 ) =>
            {
                OnPropertyChanged( nameof( AllTargetAccounts ) );
                OnPropertyChanged( nameof( CanBeFinished ) );
                OnFinalAnnualSurplusChanged( );
                IsFinished = false;
            };
        }

        /// <summary>
        /// Static and shared by every row. Source and target lookups, AllSourceAccounts and
        /// AllTargetAccounts all read this one list.
        /// </summary>
        public static List<Account> AllAccountsGlobal = new List<Account>( );

        public DelegateCommand AddAccount
        {
            get
            {
                if ( _addAccount == null )
                {
                    // Appends an empty target row. The CollectionChanged handler then resets
                    // IsFinished. Both commands are re-evaluated because the row count drives both
                    // CanAddTarget and CanDeleteTarget.
                    _addAccount = new DelegateCommand( ( ) =>
                    {
                        _targetAccounts.Add( new MyAccount( this, new AccountingRecordTarget( ), null ) );
                        DeleteAccount.RaiseCanExecuteChanged( );
                        _addAccount.RaiseCanExecuteChanged( );
                    }
                                                     , CanAddTarget
                                                     );
                }

                return _addAccount;
            }
        }

        public DelegateCommand<MyAccount> DeleteAccount
        {
            get
            {
                if ( _deleteAccount == null )
                {
                    _deleteAccount = new DelegateCommand<MyAccount>( myAccount =>
                                                                     {
                                                                         // Removal happens only after the user confirms with
                                                                         // Yes. The removed row's Connection is then added to
                                                                         // DeletedRecordTargets.
                                                                         var ergebnis = SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungDeleteTargetText
                                                                                                          , transOeffBuchung.MessageOeffBuchungDeleteTargetCaption
                                                                                                          , SynMessageBoxButtons.YesNo
                                                                                                          , SynMessageBoxIcons.Warning
                                                                                                          );

                                                                         if ( ergebnis == SynMessageBoxResult.Yes )
                                                                         {
                                                                             var result = _targetAccounts.Remove( myAccount );

                                                                             _deletedRecordTargets.Add( myAccount.Connection );

                                                                             _deleteAccount.RaiseCanExecuteChanged( );
                                                                             AddAccount.RaiseCanExecuteChanged( );
                                                                         }
                                                                     }
                                                                   , CanDeleteTarget
                                                                   );
                }

                return _deleteAccount;
            }
        }

        /// <summary>
        /// Ignores which row is passed. Deleting is allowed only while more than one row exists, so
        /// the last row can never be removed.
        /// </summary>
        public bool CanDeleteTarget( MyAccount myAccount ) => _targetAccounts.Count > 1;

        /// <summary>
        /// Caps the rows at ten. With 9 rows the command is enabled; after adding the tenth it is
        /// disabled until a row is deleted.
        /// </summary>
        public bool CanAddTarget( ) => TargetAccounts.Count < 10;

        public AccountingRecord AccountingRecord
        {
            get { return _accountingRecord; }

            protected set { _accountingRecord = value; }
        }

        public List<Account> AllSourceAccounts
        {
            get
            {
                // die für Ziele verwendeten Konten finden
                var sourceList = _targetAccounts.Where( myAccount => myAccount.Target != null && myAccount.Target.FullNumber != null && myAccount.Target.RootAccountId == null )
                                                .Select( myAccount => myAccount.Target )
                                                .ToList( );

                // die Konten, die für Ziele verwendet wurden, aus dem globalen Kontenfundus entfernen
                var temp = AllAccountsGlobal;

                // When no target qualifies, the shared AllAccountsGlobal instance itself is
                // returned, unsorted and without the FullNumber/RootAccountId filter. Otherwise a
                // new list is built, sorted by Number and then Name.
                if ( sourceList.Count > 0 )
                {
                    temp = ( from account in AllAccountsGlobal
                             where !sourceList.Contains( account )
                                   && account.FullNumber != null
                                   && account.RootAccountId == null
                             orderby account.Number
                                   , account.Name
                             select account
                           ).ToList( );
                }

                return temp;
            }
        }

        public Account SourceAccount
        {
            get
            {
                // Resolved on every read by a linear search of AllAccountsGlobal. It yields null
                // when the stored SourceAccountId is Guid.Empty or matches no account.
                var result = ( from account in AllAccountsGlobal
                               where account.Id == _accountingRecord.SourceAccountId
                               select account
                             ).FirstOrDefault( );

                return result;
            }

            set
            {
                if ( value != SourceAccount )
                {
                    // Clearing the source stores Guid.Empty. GetIsFinishedStatus then reports
                    // SourceTarget.
                    _accountingRecord.SourceAccountId = value != null
                                                              ? value.Id
                                                              : Guid.Empty;
                    OnPropertyChanged( nameof( SourceAccount ) );
                    OnPropertyChanged( nameof( SourceAccountName ) );
                    OnPropertyChanged( nameof( AllTargetAccounts ) );
                    OnPropertyChanged( nameof( Description ) );
                    // nameof yields just "IsEditEnabled", so this notification is raised on this
                    // view model. The loop below notifies each row separately, because the rows'
                    // AllTargetAccounts choices depend on the source.
                    OnPropertyChanged( nameof( MyAccount.IsEditEnabled ) );
                    OnPropertyChanged( nameof( CanBeFinished ) );

                    foreach ( var x in _targetAccounts )
                    {
                        x.OnPropertyChanged( nameof( AllTargetAccounts ) );
                    }

                    OnFinalAnnualSurplusChanged( );

                    IsFinished = false;
                }
            }
        }

        public string SourceAccountName
        {
            get
            {
                var account = SourceAccount;

                if ( account != null )
                {
                    return account.Name;
                }

                return string.Empty;
            }
        }

        public ObservableCollection<MyAccount> TargetAccounts
        {
            get { return _targetAccounts; }
            protected set { _targetAccounts = value; }
        }

        public List<AccountingRecordTarget> DeletedRecordTargets
        {
            get { return _deletedRecordTargets; }
            protected set { _deletedRecordTargets = value; }
        }

        public List<Account> AllTargetAccounts
        {
            get
            {
                // Only the source account is excluded; accounts already used by other target rows
                // stay selectable. Example: global [A, B, C] with source B gives [A, C]. With no
                // source, the result is a copy of all accounts.
                var targetList = new List<Account>
                                 {
                                 };

                // die bereits verwendeten Konten der Quelle hinzufügen
                if ( SourceAccount != null )
                {
                    targetList.Add( SourceAccount );
                }

                var allowedAccounts = AllAccountsGlobal.Where( account => targetList.IndexOf( account ) == -1 )
                                                       .ToList( );

                return allowedAccounts;
            }
        }

        public bool IsDirty => _accountingRecord.EntityState != 0;

        public int Position
        {
            get { return _accountingRecord.Position; }
            set
            {
                if ( value != _accountingRecord.Position )
                {
                    _accountingRecord.Position = value;
                    OnPropertyChanged( nameof( Position ) );
                }
            }
        }

        public bool IsDebit
        {
            get { return _accountingRecord.IsDebit; }
            set
            {
                if ( _accountingRecord.IsDebit != value )
                {
                    _accountingRecord.IsDebit = value;
                    OnPropertyChanged( nameof( IsDebit ) );
                }
            }
        }

        public bool CanBeFinished => GetIsFinishedStatus( ) == FinishedStatus.Ok;

        /// <summary>
        /// A negative amount enables both sides. Otherwise only one side is enabled: with
        /// BookingValue 50 and IsDebit true, IsFromEnabled is true and IsToEnabled is false.
        /// </summary>
        public bool IsFromEnabled => _accountingRecord.BookingValue < 0.0d
                                  || _accountingRecord.IsDebit;

        public bool IsToEnabled => _accountingRecord.BookingValue < 0.0d
                                || _accountingRecord.IsDebit == false;

        /// <summary>
        /// Both sides share one stored amount; IsDebit decides which side shows it. A debit record
        /// reads 0 here.
        /// </summary>
        public double FromBookingValue
        {
            get
            {
                var temp = !_accountingRecord.IsDebit
                               ? _accountingRecord.BookingValue
                               : 0.0d;

                return temp;
            }

            set
            {
                // The setter also fires when the amount is unchanged but the record is currently
                // debit. Example: a debit 100 record set to FromBookingValue 100 becomes credit
                // 100 and raises all notifications.
                if ( _accountingRecord.BookingValue != value
                  || _accountingRecord.IsDebit
                   )
                {
                    _accountingRecord.BookingValue = value;
                    _accountingRecord.IsDebit = false;

                    OnBookingValueChanged( );
                }
            }
        }

        /// <summary>
        /// Mirror of FromBookingValue: it shows the stored amount only when IsDebit is true, and
        /// setting it moves the record to the debit side.
        /// </summary>
        public double BookingValue
        {
            get
            {
                var temp = _accountingRecord.IsDebit
                               ? _accountingRecord.BookingValue
                               : 0.0d;

                return temp;
            }
            set
            {
                // Fires when the amount differs or the record is currently credit, so switching
                // sides with an equal amount still notifies.
                if ( _accountingRecord.BookingValue != value
                  || _accountingRecord.IsDebit == false
                   )
                {
                    _accountingRecord.IsDebit = true;
                    _accountingRecord.BookingValue = value;

                    OnBookingValueChanged( );
                }
            }
        }

        public bool IsFinished
        {
            get { return _accountingRecord.IsFinished; }
            set
            {
                // The owning list's results and command state are refreshed before the
                // notifications. Each row is then told separately that IsEditEnabled may have
                // changed, since editability follows the finished flag.
                if ( _accountingRecord.IsFinished != value )
                {
                    _accountingRecord.IsFinished = value;

                    OnFinalAnnualSurplusChanged( );
                    UmbuchungsListe.RefreshCommandManager( );

                    OnPropertyChanged( nameof( IsFinished ) );
                    OnPropertyChanged( nameof( MyAccount.IsEditEnabled ) );

                    foreach ( var x in _targetAccounts )
                    {
                        x.OnPropertyChanged( nameof( MyAccount.IsEditEnabled ) );
                    }
                }
            }
        }

        /// <summary>
        /// Raised after either amount setter. nameof(AccountingRecord.PositionEffect) yields
        /// "PositionEffect", raised on this view model. The trailing IsFinished = false reopens a
        /// finished record; when it was already false, the earlier IsFinished notification is the
        /// only one raised.
        /// </summary>
        private void OnBookingValueChanged( )
        {
            OnPropertyChanged( nameof( IsDebit ) );
            OnPropertyChanged( nameof( FromBookingValue ) );
            OnPropertyChanged( nameof( BookingValue ) );
            OnPropertyChanged( nameof( AccountingRecord.PositionEffect ) );
            OnPropertyChanged( nameof( IsFromEnabled ) );
            OnPropertyChanged( nameof( IsToEnabled ) );
            OnPropertyChanged( nameof( MyAccount.IsEditEnabled ) );
            OnPropertyChanged( nameof( IsFinished ) );
            OnPropertyChanged( nameof( CanBeFinished ) );

            OnFinalAnnualSurplusChanged( );

            IsFinished = false;
        }

        /// <summary>
        /// Every change that can alter the list's totals routes through here: rows, source, amount
        /// and finished flag.
        /// </summary>
        public void OnFinalAnnualSurplusChanged( )
        {
            UmbuchungsListe.RaiseResultPropertiesChanged( );
        }

        public bool IsUnrelated
        {
            get { return _accountingRecord.IsUnrelated; }
            set
            {
                if ( _accountingRecord.IsUnrelated != value )
                {
                    _accountingRecord.IsUnrelated = value;
                    OnPropertyChanged( nameof( IsUnrelated ) );
                }
            }
        }

        #region nachEingabeWert checken

        /// <summary>
        /// Validates only when isActiveForResult is false. On a problem it calls
        /// TrySetEventHandled(true) on the parameter and shows a warning that matches the
        /// IdentifyProblem result. Valid input leaves the parameter untouched.
        /// </summary>
        public void OnCheckCanBeActiveForResult( BindingExtensionCommandParameter p
                                               , Account account
                                               , double? fromBookingValue
                                               , double? bookingValue
                                               , bool isActiveForResult
                                               )
        {
            if ( !isActiveForResult )
            {
                var temp = IdentifyProblem( account
                                          , fromBookingValue
                                          , bookingValue
                                          );

                if ( temp != SourceCheckResult.Valid )
                {
                    p.TrySetEventHandled( true );
                    switch ( temp )
                    {
                        case SourceCheckResult.Conflict:

                            SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungSourceEqualTarget
                                              , transOeffBuchung.MessageOeffBuchungErrorCaption
                                              , SynMessageBoxButtons.OK
                                              , SynMessageBoxIcons.Warning
                                              );

                            break;

                        case SourceCheckResult.MissingValue:

                            var result = SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungZeroResetPosition
                                                           , transOeffBuchung.MessageOeffBuchungErrorCaption
                                                           , SynMessageBoxButtons.OK
                                                           , SynMessageBoxIcons.Warning
                                                           );

                            break;

                        default:

                            SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungFractionsNotAllowed
                                              , transOeffBuchung.MessageOeffBuchungErrorCaption
                                              , SynMessageBoxButtons.OK
                                              , SynMessageBoxIcons.Warning
                                              );

                            break;
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// A missing account is checked first and wins. Because &amp;&amp; binds tighter than ||,
        /// MissingValue needs either both values equal to 0 or both null. Example: from null and
        /// booking 0 matches neither case and yields Valid, since a null nullable never equals 0.
        /// </summary>
        private SourceCheckResult IdentifyProblem( Account account
                                                 , double? fromBookingValue
                                                 , double? bookingValue
                                                 )
        {
            var result = SourceCheckResult.Valid;

            if ( account == null )
            {
                result = SourceCheckResult.Conflict;
            }
            else if ( bookingValue == 0.0d && fromBookingValue == 0.0d
                   || !fromBookingValue.HasValue && !bookingValue.HasValue
                    )
            {
                result = SourceCheckResult.MissingValue;
            }

            return result;
        }

        private enum SourceCheckResult
        {
            Valid,
            MissingValue,
            Conflict
        }

        #endregion

        #region IsFrom/IsTo


        #endregion

        #region Description

        public string Description
        {
            get { return _accountingRecord.Description; }
            set
            {
                // string.Equals compares ordinally. After storing, the record is only reopened
                // when validation fails; a valid change leaves IsFinished as it was.
                if ( !string.Equals( _accountingRecord.Description, value ) )
                {
                    _accountingRecord.Description = value;

                    ProcessDescriptionChanged( );
                }
            }
        }

        #endregion

        #region IsFinished Prüfung

        public ICommand CheckCanBeFinishedCommand
        {
            get
            {
                if ( _checkCanBeFinishedCommand == null )
                {
                    // Created on first access and reused afterwards. There is no can-execute
                    // predicate, so the check always runs.
                    _checkCanBeFinishedCommand = new DelegateCommand<BindingExtensionCommandParameter>( ProcessCheckFinishCommand );
                }

                return _checkCanBeFinishedCommand;
            }
        }

        private void ProcessDescriptionChanged( )
        {
            var canBeFinishedStatus = GetIsFinishedStatus( );

            if ( canBeFinishedStatus != FinishedStatus.Ok )
            {
                IsFinished = false;
            }
        }

        /// <summary>
        /// When validation fails, the parameter is marked handled and one warning per
        /// FinishedStatus is shown. An Ok result does nothing and leaves the event to proceed.
        /// </summary>
        private void ProcessCheckFinishCommand( BindingExtensionCommandParameter parameter )
        {
            FinishedStatus result;
            result = GetIsFinishedStatus( );

            if ( result != FinishedStatus.Ok )
            {
                var revertValue = parameter.TrySetEventHandled( true );
                switch ( result )
                {
                    case FinishedStatus.SourceTarget:

                        SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungSourceEqualTarget
                                          , transOeffBuchung.MessageOeffBuchungErrorCaption
                                          , SynMessageBoxButtons.OK
                                          , SynMessageBoxIcons.Warning
                                          );

                        break;

                    case FinishedStatus.Description:

                        SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungDescriptionMissing
                                          , transOeffBuchung.MessageOeffBuchungErrorCaption
                                          , SynMessageBoxButtons.OK
                                          , SynMessageBoxIcons.Warning
                                          );

                        break;

                    case FinishedStatus.BookingValueMissing:

                        var result1 = SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungBookingValueMissing
                                                        , transOeffBuchung.MessageOeffBuchungErrorCaption
                                                        , SynMessageBoxButtons.OK
                                                        , SynMessageBoxIcons.Warning
                                                        );

                        break;

                    case FinishedStatus.BookingValueSum:

                        var result2 = SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungBookingValueSum
                                                        , transOeffBuchung.MessageOeffBuchungErrorCaption
                                                        , SynMessageBoxButtons.OK
                                                        , SynMessageBoxIcons.Warning
                                                        );

                        break;

                    default:

                        var result3 = SynMessageBox.Show( transOeffBuchung.MessageOeffBuchungENoneFinished
                                                        , transOeffBuchung.MessageOeffBuchungErrorCaption
                                                        , SynMessageBoxButtons.OK
                                                        , SynMessageBoxIcons.Warning
                                                        );

                        break;
                }
            }
        }

        /// <summary>
        /// Rules are checked in order and the first failure is returned: accounts, then
        /// description, then a missing amount, then balance. Only rows with a Target contribute
        /// their Connection, so an incomplete row fails the first rule through the count mismatch.
        /// </summary>
        public FinishedStatus GetIsFinishedStatus( )
        {
            var status = FinishedStatus.Ok;

            var targetList = _targetAccounts.Where( myAccount => myAccount.Target != null )
                                            .Select( myAccount => myAccount.Connection )
                                            .ToList( );

            var ( user1Value, user2Value ) = GetBookingValueSums( targetList );

            var uniqueAccounts = new HashSet<Guid>
                                 {
                                 };

            uniqueAccounts.Add( _accountingRecord.SourceAccountId );

            // The set holds the source id plus every target id. Its size equals the row count + 1
            // only when all of them are distinct. Example: source S with targets T1, T2 gives {S,
            // T1, T2} = 3 = 2 + 1; if T2 were S, the set would have 2 entries and SourceTarget
            // results.
            uniqueAccounts.UnionWith( targetList.Select( target => target.TargetAccountId ) );

            var guid = _accountingRecord.SourceAccountId;

            if ( _targetAccounts.Count != targetList.Count
              || guid == Guid.Empty
              || !targetList.Any( )
              || uniqueAccounts.Count != _targetAccounts.Count + 1
               )
            {
                status = FinishedStatus.SourceTarget;
            }
            else if ( string.IsNullOrEmpty( Description )
                   || Description.Length > 255
                    )
            {
                status = FinishedStatus.Description;
            }
            else if ( Math.Abs( user1Value ) < 0.005d
                   && Math.Abs( user2Value ) < 0.005d
                    )
            {
                status = FinishedStatus.BookingValueMissing;
            }
            else if ( Math.Abs( Math.Round( user1Value - user2Value
                                          , 2
                                          , MidpointRounding.ToEven
                                          )
                              ) >= 0.005d
                    )
            {
                status = FinishedStatus.BookingValueSum;
            }

            return status;
        }

        /// <summary>
        /// The credit (user1Value) and debit (user2Value) sums of the record and the given targets.
        /// </summary>
        private ( double, double ) GetBookingValueSums( List<AccountingRecordTarget> targetList )
        {
            // The record's own amount seeds one side according to IsDebit, and each target then
            // adds its BookingValue to its own side. Example: record credit 100 with debit targets
            // 60 and 40 yields (100, 100).
            var user1Value = !_accountingRecord.IsDebit
                                 ? _accountingRecord.BookingValue
                                 : 0.0d;
            var user2Value = _accountingRecord.IsDebit
                                 ? _accountingRecord.BookingValue
                                 : 0.0d;

            targetList.ForEach( target =>
                                {
                                    if ( !target.IsDebit )
                                    {
                                        user1Value += target.BookingValue;
                                    }
                                    else
                                    {
                                        user2Value += target.BookingValue;
                                    }
                                }
                              );

            return ( user1Value, user2Value );
        }

        #endregion

        #region AddAttachments

        /// <summary>
        /// Forwards to the owning list with this row, so the list decides how attachments are
        /// stored and reflected back into the properties below.
        /// </summary>
        public void AddAttachments( List<string> newAttachments )
        {
            UmbuchungsListe.AddAttachments( newAttachments
                                          , this
                                          );
        }

        #endregion

        #region DisplayAttachments

        public void DisplayAttachments( )
        {
            UmbuchungsListe.DisplayAttachments( this );
        }

        #endregion

        #region Anhänge

        /// <summary>
        /// These setters raise PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool HasAttachments
        {
            get { return _hasAttachments; }
            set
            {
                _hasAttachments = value;

                OnPropertyChanged( nameof( HasAttachments ) );
            }
        }

        public bool EnableFileDrop
        {
            get { return _enableFileDrop; }
            set
            {
                _enableFileDrop = value;

                OnPropertyChanged( nameof( EnableFileDrop ) );
            }
        }

        public string AttachmentsIndicatorText
        {
            get { return _attachmentsIndicatorText; }
            set
            {
                _attachmentsIndicatorText = value;

                OnPropertyChanged( nameof( AttachmentsIndicatorText ) );
            }
        }

        #endregion
    }
}
