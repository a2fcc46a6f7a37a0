/*
 * Backs a landscape page listing accounting records whose counter-bookings must still be traced,
 * each with one source account and a list of target accounts. InitPage loads the shared view model
 * and wires its attachment and can-be-finished events to this page; CanPageBeOpened refuses to
 * open the page unless the current year-end closing has account-to-document assignments. SavePage
 * first lets every item save itself, then, in one database connection, checks each record's
 * completeness and debit/credit balance. It writes the balanced records with their targets and
 * deletes removed targets, removed records and the documents of records marked for delete, then
 * reports the outcome and closes the view model. CanSaveOnClose and CheckCanBeFinished judge the
 * same records through the item view models' status members.
 */
using GongSolutions.Wpf.DragDrop;
using LinqToDB;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using GarlaLio.MVVM;
using GarlaLio.MVVM.Helpers;
using GarlaLio.MVVM.Helpers.View;
using GarlaLio.MVVM.View;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess.DataModels.Utils;
using MinoTia;
using log4net;
using System.Reflection;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    public partial class NichtNachvollzogeneBuchungenPage : WpBasicPageWrapper
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public NichtNachvollzogeneBuchungenPage()
        {
            InitializeComponent();
            // The record table is laid out wide, so printing uses landscape.
            this.PrintOptions.Orientation = PageOrientation.Landscape;
        }

        private UmbuchungslisteViewModel m_viewModel;
        private List<Account> m_accounts;
        // Set by nothing (as UmbuchungslistePage.IsBuchpruefung): the attachment context of deleted records is kept.
        private bool IsAttachmentSyncEnabled { get; set; }

        // The list's view model is built as on UmbuchungslistePage, which shows the same records.
        public override void InitPage()
        {
            base.InitPage();
            // The accounts come back through the out parameter together with the view model for
            // the current document and context.
            m_viewModel = UmbuchungslisteViewModel.Load(WpDocument, ContextId, out m_accounts);
            // Attachment candidates raised by the view model are passed on to the attachment box
            // through GetSourceItem_IncludeChanged.
            m_viewModel.AttachmentsAdded += GetSourceItem_IncludeChanged;
            m_viewModel.CanBeFinishedChanged += Page_IsFinishedChanged;
            // The view model is both the content window and the binding source, which
            // CheckForRemovedAttachment relies on when it casts DataContext back.
            ContentWindow = m_viewModel;
            DataContext = m_viewModel;
        }

        protected override bool HasAttachmentBox => true;
        protected override string AttachmentWindowPageDescriptionText => "Wozu sind folgende Dokumente?";
        protected override string AttachmentWindowQuestionDescriptionText => "Wozu ist folgendes Dokument?";
        private WpDocumentRepositoryBase _documentRepository = new WpDocumentRepositoryBase();

        //Gibt zurück, ob die Page als veraendert gilt
        public override bool IsPageDirty { get => _isDirtyFlag ? true : base.IsPageDirty; set => _isDirtyFlag = value; } private bool _isDirtyFlag = false;

        //überprüft verschiedene Bedingungen vor dem Öffnen der Seite
        public override bool CanPageBeOpened()
        {
            bool ret = false;

            // A short-lived connection is used just for this check and is disposed in the finally
            // block, even if the query throws.
            var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                // The page is allowed to open only when at least one account-to-document
                // assignment belongs to a document of the currently selected year-end closing.
                ret = db.AccountToWpDocumentAssignments.Any(x => x.WpDocument.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
            }
            finally
            {
                if(db != null)
                    db.Dispose();
            }
            if(ret == false)
            {
                var erg = SynMessageBox.Show("Die Page wird noch nicht geöffnet, weil keine Daten für nachzuvollziehende Buchungen gefunden wurden.\r" +
                "Vermutlich existieren die Daten an anderer Stelle.\r Prüfen Sie bitte die Überleitung.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                return false;
            }

            // After the data check passes, the base class still has the final say.
            return base.CanPageBeOpened();
        }

        private void GetSourceItem_IncludeChanged(object sender, List<string> propertyNames, string propertyName)
        {
            // The attachment box may sit on a parent page, so the search starts there and falls
            // back to this page when there is no parent.
            WpBasicPage root = ParentPage ?? this;
            var abi = UIHelper.FindLogicalChildren<SynAttachmentBox>(root).FirstOrDefault();

            if (abi == null)
                return;

            // If no box is found, the candidates are dropped silently.
            attachmentActionManager.OnNewAttachmentCandidatesReceived(root, abi, propertyNames, propertyName);
        }

        protected override void CheckForRemovedAttachment(Guid attachment, string contextId)
        {
            // Attachments without a context id belong to no record, so no flag needs updating.
            if(contextId == null)
                return;

            var vm = DataContext as UmbuchungslisteViewModel;
            if (vm == null)
                return;

            // Context ids hold a record Id as text, so the match ignores case.
            var item = vm.AccountingRecordItems.FirstOrDefault(x => string.Equals(contextId, x.AccountingRecord.Id.ToString(), StringComparison.OrdinalIgnoreCase));
            if (item == null)
                return;

            // The removed attachment's Guid is passed along with the context, and the result
            // decides whether the row still shows an attachment marker.
            item.HasAttachments = AreThereAttachmentsForContextId2(contextId, attachment);
        }

        public override bool CheckCanBeFinished()
        {
            // Every record must have target accounts attached and balanced; a single failing
            // record returns false. With an empty record list, the base result stands.
            bool ret = base.CheckCanBeFinished();

            if (ret)
            {
                foreach (var rec in this.m_viewModel.AccountingRecordItems)
                {
                    if(rec.HasTargetAccountsAttached == false || rec.HasTargetAccountsEqual == false) return false;
                }
            }

            return ret;
        }

        //Bindet den aktuellen CanBeFinished Status an die Dokumentsignatur
        public void OnCanBeFinishedChanged()
        {
            bool test = CheckCanBeFinished();
            // The signature is written only when the value changes, so repeated events cause no
            // redundant assignment.
            if (this.documentSignature.CanBeFinished != test)
                this.documentSignature.CanBeFinished = test;
        }

        private bool CheckConsolidationData(bool evenIfViewModelNotDirty)
        {
            // Collects each record whose status is not Ok, keyed by its item view model.
            Dictionary<AccountingRecordItemViewModel, FinishedStatus> list = new();
            foreach (var rec in m_viewModel.AccountingRecordItems)
            {
                FinishedStatus fs = rec.GetIsFinishedStatus();
                if (fs != FinishedStatus.Ok)
                    list.Add(rec, fs);
            }


            // Records with issues make this return false even when no message is requested; the
            // message is shown only when the flag is true.
            if (list.Any() && evenIfViewModelNotDirty)
            {
                String s = string.Join("\n", list.Select(x => "Zeile " + x.Key.LineNumber_tab.ToString()).ToArray());
                // Only the status of the first collected record picks the message text, while
                // every collected record's line number is listed.
                var ret = list.First().Value;
                switch (ret)
                {
                    case FinishedStatus.FinishedMoreAccounts:
                        SynMessageBox.Show("Folgende Zielkonten wurden noch nicht überwiesen:" + s + "\r" +
                                    "Wählen Sie bitte für diese Buchungen das gleiche Passivkonto für die Gegenbuchung aus.\r" +
                                    "Die Daten konnten somit nicht gespeichert werden.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                    case FinishedStatus.FinishedNoAccount:
                        SynMessageBox.Show("Beim Speichern ist ein Fehler aufgetreten.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                    case FinishedStatus.FinishedSingleAccount:
                        SynMessageBox.Show("Folgende Zielkonten wurden noch nicht überwiesen:" + s + "\r" +
                                    "Die übrigen Buchungen wurden erfolgreich gespeichert.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                    default:
                        SynMessageBox.Show("Es liegt kein gültiger Status vor.\nBitte wenden Sie sich an den Support.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                }                
            }

            // True only when every record reports Ok; an empty record list also gives true.
            return list.Count == 0;
        }

        public override bool CanSaveOnClose()
        {
            bool ret = true;

            // A clean page can always close; a dirty one must pass the consolidation check and
            // shows its messages.
            if (IsPageDirty)
            {
                ret = CheckConsolidationData(true);
            }

            return ret;
        }

        public override void SavePage()
        {
            try
            {
                // Collects the 1-based row numbers of records that could not be written.
                List<int> list = new();
                // The state holds the outcome of the most recent record that was not written; a
                // written record leaves it as it was.
                FinishOutcome state = FinishOutcome.Unchanged;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                foreach (var rec in m_viewModel.AccountingRecordItems)
                {
                    // Each item saves itself first, before the balance checks below read the
                    // records and their targets.
                    rec.Save(true);
                }

                List<WpDocument> docsToDelete = new();

                var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                
                try
                {
                    var position = 1;

                    foreach (var vm in m_viewModel.AccountingRecordItems)
                    {
                        int row = m_viewModel.AccountingRecordItems.IndexOf(vm) + 1;
                        AccountingRecord rec = vm.AccountingRecord;
                        // Only target rows with a chosen target count; comparing this count with
                        // TargetAccounts.Count below detects rows left without a target.
                        List<AccountingRecordTarget> accounts = vm.TargetAccounts.Where(x => x.Target != null).Select(x => x.Connection).ToList();

                        // The source booking sits on the opposite side to its own flag: a debit
                        // source adds its value to the credit total. Example: a debit source of
                        // 100 with debit targets 60 and 40 gives debit 100 and credit 100, so the
                        // record balances.
                        double debitAmount = !rec.IsDebit ? rec.BookingValue : 0.0;
                        double creditAmount = rec.IsDebit ? rec.BookingValue : 0.0;
                        accounts.ForEach(x =>
                        {
                            if (x.IsDebit)
                                debitAmount += x.BookingValue;
                            else
                                creditAmount += x.BookingValue;
                        });

                        // Read before any save, so it still tells whether the record was new when
                        // the page loaded it.
                        bool isNew = rec.EntityState == EntityState.New;

                        // Incomplete when a target row has no target, the source account is unset,
                        // or there are no targets at all.
                        if (vm.TargetAccounts.Count != accounts.Count || rec.SourceAccountId == Guid.Empty || accounts.Any() == false)
                        {
                            state = FinishOutcome.Incomplete;
                            list.Add(row);
                        }
                        else if (string.IsNullOrEmpty(rec.Description))
                        {
                            state = FinishOutcome.Pending;
                        }
                        else if (Math.Abs(Math.Round(debitAmount - creditAmount, 2, MidpointRounding.AwayFromZero)) >= 0.01)
                        {
                            state = FinishOutcome.Incomplete;
                            list.Add(row);
                        }
                        else
                        {
                            // Only written records get a position, numbered consecutively from 1
                            // in list order, so skipped rows leave no gaps.
                            rec.Position = position++;
                            db.Save(rec);
                            accounts.ForEach(x =>
                            {
                                // Each target is linked to the source record's Id after the record
                                // itself has been saved.
                                x.SourceAccountingRecordId = rec.Id;
                                db.Save(x);
                            });

                            foreach (var removed in vm.DeletedRecordTargets)
                                db.Delete(removed);
                            // Pending target deletions are cleared only for written records, so
                            // for other records they stay queued for a later save.
                            vm.DeletedRecordTargets.Clear();
                        }

                        // Documents are collected only for balanced records marked for delete:
                        // those of the source account, if one is set, and of every selected target
                        // account.
                        if (vm.IsMarkedForDelete && vm.HasTargetAccountsEqual)
                        {
                            if (rec.SourceAccountId != Guid.Empty)
                            {
                                docsToDelete.AddRange(db.AccountToWpDocumentAssignments
                                    .LoadWith(x => x.WpDocument)
                                    .Where(x => x.AccountId == rec.SourceAccountId)
                                    .Select(x => x.WpDocument));
                            }

                            accounts.ForEach(target => docsToDelete.AddRange(db.AccountToWpDocumentAssignments
                                .LoadWith(x => x.WpDocument)
                                .Where(x => x.AccountId == target.TargetAccountId)
                                .Select(x => x.WpDocument)));
                        }

                        // Marks the item as saved only when attachment sync is on, no earlier
                        // record has been left unwritten, and the record was new.
                        if (IsAttachmentSyncEnabled && state == FinishOutcome.Unchanged && isNew)
                            vm.IsSaved = true;
                    }

                    foreach (var deleted in m_viewModel.DeletedRecords)
                    {
                        if (IsAttachmentSyncEnabled)
                        {
                            foreach (var attachment in this.WpDocument.Attachments)
                            {
                                // Attachments whose context is the deleted record's Id lose that
                                // context, so they no longer point to a record that is gone.
                                if (string.Equals(deleted.Id.ToString(), attachment.ContextId, StringComparison.OrdinalIgnoreCase))
                                {
                                    attachment.ContextId = string.Empty;
                                    db.Save(attachment);
                                }
                            }
                        }

                        // Targets are deleted before their record.
                        deleted.AccountingRecordTargets?.ToList().ForEach(x => db.Delete(x));
                        db.Delete(deleted);
                    }

                    // The collected documents, the marked attachments and the deleted records are
                    // all handled through the same connection, before it is disposed.
                    _documentRepository.Delete(db, docsToDelete);

                    AttachmentFactory.DeleteMarkedForDeleteAttachments(db);

                    m_viewModel.DeletedRecords.Clear();
                }
                finally
                {
                    if(db != null)
                        db.Dispose();
                }

                if (IsAttachmentSyncEnabled)
                {
                    // The returned task is not awaited, so the messages below may appear before
                    // the attachment update has finished.
                    Task task = attachmentUpdatingService.UpdateAttachments(this);
                }

                // Only incomplete records keep the page dirty; a pending description does not.
                IsPageDirty = state == FinishOutcome.Incomplete;

                // Lists the rows collected above, one per line, for the messages.
                string _s = string.Join("\n", list.Select(x => "Zeile " + x.ToString()).ToArray());
                switch (state)
                {
                    case FinishOutcome.Incomplete:
                        SynMessageBox.Show("Folgende Zielkonten wurden noch nicht überwiesen:" + _s + "\r" +
                                $"Wählen Sie bitte für diese Buchungen das gleiche Passivkonto für die Gegenbuchung aus.\r" +
                                $"Die Daten konnten somit nicht gespeichert werden.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                    case FinishOutcome.Pending:
                        SynMessageBox.Show("Beim Speichern ist ein Fehler aufgetreten.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                    case FinishOutcome.Completed:
                        SynMessageBox.Show("Folgende Zielkonten wurden noch nicht überwiesen:" + _s + "\r" +
                                "Die übrigen Buchungen wurden erfolgreich gespeichert.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                        break;
                    case FinishOutcome.Unchanged:
                        break;
                    default:
                        SynMessageBox.Show("Es liegt kein gültiger Status vor.\nBitte wenden Sie sich an den Support.", "Umbuchung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Hand);
                        break;
                }

                // The view model is closed after the message, whatever the outcome.
                m_viewModel.Close.Execute();
            }
            finally
            {
                // Restores the normal cursor even when saving throws.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }            
        }

        private enum FinishOutcome
        {
            Unchanged = 0,
            Completed = 1,
            Pending = 2,
            Incomplete = 3
        }

        public override void ClosePage()
        {
            // Account allocations are synchronized before the base class closes the page.
            WpSingleton.Instance.SyncAccountAllocations();
            base.ClosePage();
        }


        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled stops the default vertical scroll, so the wheel scrolls
            // only horizontally: wheel up moves left, wheel down moves right.
            e.Handled = true;

            if (e.Delta > 0)
            {
                pageScrollViewer.LineLeft();
            }
            else
            {
                pageScrollViewer.LineRight();
            }
        }


        /// <summary>
        /// Forwards the view model's can-be-finished event to the signature update.
        /// </summary>
        void Page_IsFinishedChanged(object sender, EventArgs e) => this.OnCanBeFinishedChanged();
    }
}
