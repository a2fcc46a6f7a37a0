/*
 * Shows and saves a list of accounting records, each with a source account and one or more target
 * accounts, and keeps the page's finish state and attachments in step with them. InitPage loads
 * the view model and wires its events, and CanPageBeOpened refuses to open when no account is
 * assigned to a document of the current Jahresabschluss. SavePage checks each record for complete
 * targets, a description and a debit/credit balance. It writes the records that pass, applies
 * pending deletions and commits in one database context. It then reports the last failure found
 * and refreshes reports on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using log4net;
using LinqToDB;
using ReportGenerator.ReportViewModels;
using MinoTia;
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.MVVM.View;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Interaction logic for UmbuchungslistePage.xaml
    /// </summary>
    public partial class UmbuchungslistePage : WpBasicPageWrapper
    {
        #region Private fields
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private UmbuchungslisteViewModel _viewModel;
        private List<Account> _accounts;
        /// <summary>
        /// Page-local dirty flag; it is combined with the base flag in IsPageDirty rather than
        /// replacing it.
        /// </summary>
        private bool _isPageDirty;
        /// <summary>
        /// Only read in SavePage: when true, deleting a record also detaches its attachments, and
        /// the attachments are updated after the commit.
        /// </summary>
        private bool IsBuchpruefung { get; set; }
        /// <summary>
        /// Saved against the same database context in SavePage, just before the transaction is
        /// committed.
        /// </summary>
        private WpDocumentRepositoryBase _documentRepository = new WpDocumentRepositoryBase();
        #endregion


        #region Constructor
        public UmbuchungslistePage()
        {
            InitializeComponent();
            this.PrintOptions.Orientation = PageOrientation.Portrait;
        }
        #endregion


        #region Public properties
        /// <summary>
        /// True as soon as any SynAttachmentBox exists anywhere in this page's logical tree.
        /// </summary>
        protected override bool HasAttachmentBox => UIHelper.FindLogicalChildren<SynAttachmentBox>(this).Any();

        protected override string AttachmentWindowPageDescriptionText => Properties.Resources.STR_AttachmentWindowPageDescriptionText15;

        protected override string AttachmentWindowQuestionDescriptionText => Properties.Resources.STR_AttachmentWindowQuestionDescriptionText2;

        public override bool IsPageDirty
        {
            // The setter only touches the local flag, so setting false cannot clear a dirty state
            // reported by the base page.
            get => _isPageDirty || base.IsPageDirty;
            set => _isPageDirty = value;
        }
        #endregion


        #region Public methods
        public override void InitPage()
        {
            base.InitPage();
            // Load also fills _accounts through the out parameter; base.InitPage runs first so the
            // page's document and context id are read after base setup.
            _viewModel = UmbuchungslisteViewModel.Load(WpDocument, ContextId, out _accounts);
            _viewModel.AttachmentsAdded += OnFilesDropped;
            _viewModel.CanBeFinishedChanged += OnIsFinishedChanged;
            // The same view model serves as both the content window and the binding source, so the
            // handlers below can cast DataContext back to it.
            ContentWindow = _viewModel;
            DataContext = _viewModel;
        }

        public override bool CanPageBeOpened()
        {
            bool entryExists = false;
            using (var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Any is evaluated in the database; one assignment whose document belongs to the
                // current Jahresabschluss is enough to let the page open.
                entryExists = db.AccountToWpDocumentAssignments.Any(a => a.WpDocument.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
            }

            if (!entryExists)
            {
                SynMessageBox.Show(Properties.Resources.STR_MessageToUser_ErrorAccountErrorText1, Properties.Resources.STR_MessageToUser_ErrorText, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                return false;
            }

            return base.CanPageBeOpened();
        }

        private void OnAttachmentsChanged(object sender, string contextId)
        {
            // The attachment state is computed before the view model check, and the page is marked
            // dirty even when no view model is bound.
            var hasAttachments = AreThereAttachmentsForContextId2(contextId);
            IsPageDirty = true;
            var viewModel = DataContext as UmbuchungslisteViewModel;
            if (viewModel == null)
            {
                return;
            }
            viewModel.SetHasAttachments(contextId, hasAttachments);
        }

        private void OnFilesDropped(object sender, List<string> files, string contextId)
        {
            // Uses the parent page when there is one, so files dropped here reach the attachment
            // box of the hosting page; with no box the drop is ignored.
            WpBasicPage page = ParentPage ?? this;
            var attachmentBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(page).FirstOrDefault();
            if (attachmentBox == null)
            {
                return;
            }
            attachmentActionManager.OnNewAttachmentCandidatesReceived(page, attachmentBox, files, contextId);
        }

        protected override void CheckForRemovedAttachment(Guid attachment, string contextId)
        {
            var viewModel = DataContext as UmbuchungslisteViewModel;
            if (contextId == null || viewModel == null)
            {
                return;
            }
            // Records are matched by their Id's string form, ignoring case, because attachment
            // context ids are strings.
            var accountingRecordItemViewModel = viewModel.AccountingRecordItems.FirstOrDefault(ca => string.Equals(contextId, ca.AccountingRecord.Id.ToString(), StringComparison.OrdinalIgnoreCase));
            if (accountingRecordItemViewModel != null)
            {
                accountingRecordItemViewModel.HasAttachments = AreThereAttachmentsForContextId2(contextId, attachment);
            }
        }

        /// <summary>
        /// Finishing needs the base check plus, for every record, attached and equal target
        /// accounts; with no records the base result stands.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            var isFinished = base.CheckCanBeFinished();
            if (!isFinished)
            {
                return false;
            }
            foreach (var items in _viewModel.AccountingRecordItems)
            {
                if (!items.HasTargetAccountsAttached || !items.HasTargetAccountsEqual)
                {
                    return false;
                }
            }
            return isFinished;
        }

        public void OnCanBeFinishedChanged()
        {
            var finished = CheckCanBeFinished();
            // Writes only when the value actually differs from the wrapper's current state.
            if (PageWrapper.CanBeFinished != finished)
            {
                PageWrapper.CanBeFinished = finished;
            }
        }

        /// <summary>
        /// Collects every record whose status is not Ok; with showUiMessages false it returns the
        /// same result silently.
        /// </summary>
        private bool ShowWarningsOnPageFinish(bool showUiMessages)
        {
            var finishedInformation = new Dictionary<AccountingRecordItemViewModel, FinishedStatus>();
            foreach (var items in _viewModel.AccountingRecordItems)
            {
                var finished = items.GetIsFinishedStatus();
                if (finished != FinishedStatus.Ok)
                {
                    finishedInformation.Add(items, finished);
                }
            }

            if (finishedInformation.Any() && showUiMessages)
            {
                var details = string.Join(Environment.NewLine, finishedInformation.Select(kvp => Properties.Resources.STR_AppliesTo5 + kvp.Key.LineNumber_tab.ToString()).ToArray());
                // Only the status of the first collected entry picks the dialog, while the details
                // list every failing line number.
                switch (finishedInformation.First().Value)
                {
                    case FinishedStatus.AccountingsNotEqual:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage15 + details + Properties.Resources.STR_PageText_SetupPage52, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                        break;
                    case FinishedStatus.AccountingRecordWithoutAttachment:
                        SynMessageBox.Show(Properties.Resources.STR_MessageToUser65, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                        break;
                    case FinishedStatus.AttachmentWithoutAccountingRecord:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage15 + details + Properties.Resources.STR_PageText_EndUmbuchungslistePage5, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                        break;
                    default:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                        break;
                }
            }

            // True only when every record reported FinishedStatus.Ok.
            return finishedInformation.Count == 0;
        }

        public override bool CanSaveOnClose()
        {
            var cancel = true;
            // An unfinished page may always be saved on close; a finished one only when every
            // record passes, after the warning is shown.
            if (IsPageFinished)
            {
                cancel = ShowWarningsOnPageFinish(true);
            }
            return cancel;
        }

        public override void SavePage()
        {
            try
            {
                // The wait cursor is restored in the finally block even if saving throws.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                var invalidRecordNumbers = new List<int>();
                var result = SaveOutcome.None;
                var existingDocuments = new List<WpDocument>();
                string warningText;
                using (var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    var sortOrder = 0;
                    foreach (var accountingRecordItemViewModel in _viewModel.AccountingRecordItems)
                    {
                        // One-based position of the record in the list, used in the messages shown
                        // to the user.
                        var recordNumber = _viewModel.AccountingRecordItems.IndexOf(accountingRecordItemViewModel) + 1;
                        var accountingRecord = accountingRecordItemViewModel.AccountingRecord;
                        var myAccounts = accountingRecordItemViewModel.TargetAccounts;
                        // Target rows without a chosen account are left out, so a count mismatch
                        // below means some row is incomplete.
                        var targets = myAccounts.Where(a => a.Connection.TargetAccountId != Guid.Empty).Select(x => x.Connection).ToList();

                        // sum1 collects debit and sum2 credit amounts, starting with the record's
                        // own value. Example: a 100 debit record with credits of 60 and 40 gives
                        // 100 and 100 and passes; credits of 60 and 39.99 leave 0.01 and fail.
                        double sum1 = accountingRecord.IsDebit ? accountingRecord.BookingValue : 0d, sum2 = !accountingRecord.IsDebit ? accountingRecord.BookingValue : 0d;
                        foreach (var account in targets)
                        {
                            if (account.IsDebit)
                            {
                                sum1 += account.BookingValue;
                            }
                            else
                            {
                                sum2 += account.BookingValue;
                            }
                        }

                        // Incomplete target rows, a missing source account or no targets at all
                        // rank first and block saving this record.
                        if (myAccounts.Count != targets.Count || accountingRecord.SourceAccountId == Guid.Empty || !targets.Any())
                        {
                            result = SaveOutcome.Warning;
                            invalidRecordNumbers.Add(recordNumber);
                        }
                        else if (string.IsNullOrWhiteSpace(accountingRecord.Description))
                        {
                            // A missing description blocks saving but, unlike the other failures,
                            // adds no entry to the line number list.
                            result = SaveOutcome.Error;
                        }
                        else if (Math.Abs(Math.Round(sum1 - sum2, 2, MidpointRounding.AwayFromZero)) >= 0.01)
                        {
                            // The difference is rounded to cents first, so 0.004 counts as
                            // balanced while 0.01 does not. Each failing check overwrites result,
                            // so the last failing record decides which message is shown.
                            result = SaveOutcome.Confirmed;
                            invalidRecordNumbers.Add(recordNumber);
                        }
                        else
                        {
                            // The position is set before the record is written. Only records that
                            // pass every check take a number, and the numbers follow list order.
                            accountingRecord.Position = sortOrder++;

                            try
                            {
                                // A failed write is logged and the loop goes on; the transaction
                                // is still committed below.
                                db.InsertOrReplace(accountingRecord);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(Properties.Resources.STR_LogErrorText48, e);
                            }

                            foreach (var acc in targets)
                            {
                                try
                                {
                                    acc.SourceAccountingRecordId = accountingRecord.Id;
                                    if (acc.TargetType == AccountingRecordTarget.AccountingRecordTargetType.Original)
                                    {
                                        // Original targets take the record's source account as
                                        // their original account before being written.
                                        acc.OriginalAccountId = accountingRecord.SourceAccountId;
                                        db.InsertOrReplace(acc);
                                    }
                                    else
                                    {
                                        db.InsertOrReplace(acc);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(Properties.Resources.STR_LogErrorText49, e);
                                }
                            }

                            // Target rows removed in the UI are deleted only for records that
                            // pass; for failing records they stay queued until a later successful
                            // save.
                            foreach (var target in accountingRecordItemViewModel.DeletedRecordTargets)
                            {
                                try
                                {
                                    db.Delete(target);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(Properties.Resources.STR_LogErrorText50, e);
                                }
                            }
                            accountingRecordItemViewModel.DeletedRecordTargets.Clear();
                        }

                        // Runs for every record with attachments and equal targets, whether or not
                        // it was saved above.
                        if (accountingRecordItemViewModel.HasAttachments && accountingRecordItemViewModel.HasTargetAccountsEqual)
                        {
                            if (accountingRecord.SourceAccountId != Guid.Empty)
                            {
                                // AddRange enumerates the query at once, so the documents are read
                                // while the database context is still open; a document can be
                                // added more than once.
                                existingDocuments.AddRange(db.AccountToWpDocumentAssignments.LoadWith(r => r.WpDocument).Where(r => r.AccountId == accountingRecord.SourceAccountId).Select(r => r.WpDocument));
                            }

                            targets.ForEach(target => existingDocuments.AddRange(db.AccountToWpDocumentAssignments.LoadWith(r => r.WpDocument).Where(r => r.AccountId == target.TargetAccountId).Select(r => r.WpDocument)));
                        }
                    }

                    // Records removed in the UI are deleted whatever the checks above found; a
                    // failure is logged per record.
                    foreach (var accountingRecord in _viewModel.DeletedRecords)
                    {
                        try
                        {
                            if (IsBuchpruefung)
                            {
                                foreach (var attachment in WpDocument.Attachments)
                                {
                                    // Attachments linked to the deleted record are kept but lose
                                    // their context id, so they are no longer tied to any record.
                                    if (string.Equals(accountingRecord.Id.ToString(), attachment.ContextId, StringComparison.OrdinalIgnoreCase))
                                    {
                                        attachment.ContextId = string.Empty;
                                        db.InsertOrReplace(attachment);
                                    }
                                }
                            }
                            // delete target account
                            if (accountingRecord.AccountingRecordTargets != null)
                            {
                                // The record's target rows are deleted first, then the record
                                // itself.
                                foreach (var target in accountingRecord.AccountingRecordTargets)
                                {
                                    db.Delete(target);
                                }
                            }
                            var deleteResult = db.Delete(accountingRecord);
                        }
                        catch (Exception e)
                        {
                            Logger.Error(@"Error deleting an accounting record", e);
                        }
                    }

                    _documentRepository.Save(db);
                    db.CommitTransaction();
                    // Cleared after the commit so the same records are not deleted again on the
                    // next save.
                    _viewModel.DeletedRecords.Clear();
                }

                if (IsBuchpruefung)
                {
                    attachmentUpdatingService.UpdateAttachments(this);
                }

                // The page is handled as open only when no record failed any check.
                _viewModel.HandleOpenPage = result == SaveOutcome.None;

                // Lists every record number collected by the Warning and Confirmed checks,
                // whichever outcome picks the message.
                warningText = string.Join(Environment.NewLine, invalidRecordNumbers.Select(index => Properties.Resources.STR_AppliesTo5 + index.ToString()).ToArray());

                switch (result)
                {
                    case SaveOutcome.Confirmed:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage15 + warningText + Properties.Resources.STR_PageText_SetupPage52, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                        break;
                    case SaveOutcome.Error:
                        SynMessageBox.Show(Properties.Resources.STR_MessageToUser65, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                        break;
                    case SaveOutcome.Warning:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage15 + warningText + Properties.Resources.STR_PageText_EndUmbuchungslistePage5, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                        break;
                    case SaveOutcome.None:
                        break;
                    default:
                        SynMessageBox.Show(Properties.Resources.STR_PageText_EndUmbuchungslistePage, Properties.Resources.STR_ContinueAnywaysActionCaption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                        break;
                }

                // The report update is not awaited, so SavePage returns and the cursor is reset
                // before it completes.
                Task.Factory.StartNew(() => { UpdateReportDelegate(existingDocuments); });
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private static void UpdateReportDelegate(List<WpDocument> existingDocuments)
        {
            // Builds a BilanzViewModel for the current Jahresabschluss, then calls the static
            // UpdateReport with the collected documents.
            var viewModel = new BilanzViewModel(WpSingleton.Instance.CurrentJahresabschluss);
            BilanzViewModel.UpdateReport(existingDocuments);
        }

        public override void ClosePage()
        {
            // Account allocations are synced before the base page closes.
            WpSingleton.Instance.SyncAccountAllocations();
            base.ClosePage();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled stops the default wheel scrolling, so each wheel event
            // moves exactly one line whatever its delta.
            e.Handled = true;

            if (e.Delta > 0)
            {
                scrollViewer.LineUp();
                return;
            }
            scrollViewer.LineDown();
        }

        private void OnIsFinishedChanged(object sender, EventArgs e)
        {
            OnCanBeFinishedChanged();
        }
        #endregion


        /// <summary>
        /// Outcome of SavePage; None means no record failed, the others select the message shown
        /// after the commit.
        /// </summary>
        private enum SaveOutcome
        {
            None = 0,
            Warning = 1,
            Error = 2,
            Confirmed = 3,
        }
    }
}
