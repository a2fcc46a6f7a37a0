/*
 * Keeps the in-memory lists of documents, document values, accounts and account assignments,
 * records what has been deleted from them, and writes everything to a WpSoftDatabase in one
 * transaction. DeleteAssignment and DeleteWpDocumentValue move items from a live list into a
 * deleted list. IsDirty reports pending deletions or any tracked entity that is not Unchanged.
 * Save first deletes, then saves accounts, documents (parents first), values and assignments,
 * commits, then empties the deleted lists and resets every entity to Unchanged. Documents must be
 * set before IsDirty or Save runs, because both enumerate it without a null check.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees
{
    using Constants = GarlaLio.Interface.Constants;
    public partial class WpTreeRepository
    {
        /// <summary>
        /// Logger named after this class; Save uses it to record delete calls that throw, so one
        /// failed delete does not stop the rest.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public List<WpDocument> Documents { get; set; }
        /// <summary>
        /// Initialised here so that ClearEntityState and IsDirty can enumerate it without a null
        /// check.
        /// </summary>
        public List<WpDocumentValue> DocumentValues = new List<WpDocumentValue>();
        public WpDefaultDocument UserDefineWpDefaultDocument { get; set; }
        public List<Account> AllAccounts { get; set; }

        public List<AccountToWpDocumentAssignment> Assignments { get; set; }
        public List<CalculatedValue> CalculatedValues { get; set; }
        /// <summary>
        /// Read only when Save deletes an account: every record whose SourceAccountId equals that
        /// account's Id is deleted first, together with its targets.
        /// </summary>
        public List<AccountingRecord> AccountingRecords { get; set; }

        /// <summary>
        /// A set, so adding a document twice keeps one entry; Save cascade-deletes each one and
        /// leaves them out when saving the remaining documents.
        /// </summary>
        public readonly HashSet<WpDocument> DeletedDocuments = new HashSet<WpDocument>();
        public readonly List<Account> DeletedAccounts = new List<Account>();
        public readonly List<AccountToWpDocumentAssignment> DeletedAssignments = new List<AccountToWpDocumentAssignment>();
        public readonly List<WpDocumentValue> DeletedDocumentValues = new List<WpDocumentValue>();

        public bool IsDocumentMoved { get; set; }

        public void DeleteAssignment(AccountToWpDocumentAssignment assignment)
        {
            // A null assignment is ignored. Otherwise it leaves the live list and is recorded
            // once, so Save deletes it once and does not save it again.
            if (assignment != null)
            {
                Assignments.Remove(assignment);
                if (!DeletedAssignments.Contains(assignment))
                {
                    DeletedAssignments.Add(assignment);
                }
            }
        }

        /// <summary>
        /// Uses Account's equality to find duplicates; a duplicate leaves the list unchanged and
        /// returns false. AllAccounts must be set first.
        /// </summary>
        public bool AddAccount(Account account)
        {
            if (!this.AllAccounts.Contains(account))
            {
                this.AllAccounts.Add(account);
                return true;
            }
            return false;
        }

        public void DeleteWpDocumentValue(WpDocumentValue documentValue)
        {
            // Null is ignored; the removed value is kept so Save can delete it from the database.
            if (documentValue != null)
            {
                DocumentValues.Remove(documentValue);
                DeletedDocumentValues.Add(documentValue);
            }
        }

        public bool IsDirty()
        {
            // Pending deletions make the repository dirty before any entity state is looked at.
            if (this.DeletedDocuments.Any() ||
                this.DeletedAccounts.Any() ||
                this.DeletedAssignments.Any() ||
                this.DeletedDocumentValues.Any())
            {
                return true;
            }

            if (this.AllAccounts != null)
            {
                foreach (var account in this.AllAccounts)
                {
                    if (account.EntityState != DataAccess.DataModels.Utils.EntityState.Unchanged)
                    {
                        return true;
                    }
                }
            }

            if (this.Assignments != null)
            {
                foreach (var assignment in this.Assignments)
                {
                    if (assignment.EntityState != DataAccess.DataModels.Utils.EntityState.Unchanged)
                    {
                        return true;
                    }
                }
            }

            // Only documents with an AccountId are checked, so a changed document without one does
            // not make the repository dirty.
            foreach (var document in this.Documents)
            {
                var accountId = document.AccountId;

                if (accountId.HasValue)
                {
                    if (document.EntityState != DataAccess.DataModels.Utils.EntityState.Unchanged)
                    {
                        return true;
                    }
                }
            }

            foreach (var documentValue in this.DocumentValues)
            {
                if (documentValue.EntityState != DataAccess.DataModels.Utils.EntityState.Unchanged)
                {
                    return true;
                }
            }

            return false;
        }

        public void Save(WpSoftDatabase db)
        {
            // Assignments are deleted before accounts and documents. Only ObjectDisposedException
            // is caught and logged; any other exception leaves Save before the commit.
            foreach (var assignment in DeletedAssignments)
            {
                try
                {
                    int nr = db.Delete(assignment);
                }
                catch (ObjectDisposedException ex)
                {
                    log.Error(ex);
                }
            }

            // Descending order puts accounts with a null RootAccountId last. Accounts whose Id is
            // Guid.Empty are skipped.
            foreach (var deletedAccount in DeletedAccounts.OrderByDescending(x => x.RootAccountId))
            {
                Guid id = deletedAccount.Id;

                if (id != Guid.Empty)
                {
                    // This query is lazy and is evaluated when the foreach below runs.
                    IEnumerable<AccountingRecord> accountingRecords = AccountingRecords.Where(row => row.SourceAccountId == id);

                    foreach (var accountingRecord in accountingRecords)
                    {
                        if (accountingRecord.AccountingRecordTargets != null)
                        {
                            // The order is targets, then the record, then the account itself, so
                            // nothing deleted is still referred to by what remains.
                            foreach (var target in accountingRecord.AccountingRecordTargets)
                            {
                                try
                                {
                                    int nr = db.Delete(target);
                                }
                                catch (ObjectDisposedException ex)
                                {
                                    log.Error(ex);
                                }
                            }
                        }

                        try
                        {
                            int nr = db.Delete(accountingRecord);
                        }
                        catch (ObjectDisposedException ex)
                        {
                            log.Error(ex);
                        }
                    }

                    try
                    {
                        db.Delete(deletedAccount);
                    }
                    catch (ObjectDisposedException ex)
                    {
                        log.Error(ex);
                    }
                }
            }

            if (this.AllAccounts != null)
            {
                // Among accounts with a group (root) account, the second account of each Number group gets
                // AppendDefaultKey before saving. For example, three accounts numbered 4000 mean
                // only the second one is changed, and the third is saved as it is.
                var duplicates = AllAccounts.Where(a => a.RootAccountId != null).GroupBy(a => a.Number).Where(g => g.Count() > 1).ToList();

                foreach (var dup in duplicates)
                {
                    // ElementAt(1) picks the second account of the group; the first and any later
                    // ones keep their suffix.
                    AppendDefaultKey(dup.ElementAt(1));
                }

                // Every account in AllAccounts is passed to db.Save, whatever its state.
                foreach (var account in AllAccounts)
                {
                    db.Save(account);
                }
            }

            // Unlike the deletes above, these catch every exception, log it and go on with the
            // next value.
            foreach (var deletedDocumentValue in DeletedDocumentValues)
            {
                if (deletedDocumentValue != null)
                {
                    try
                    {
                        int nr = db.Delete(deletedDocumentValue);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                    }
                }
            }

            foreach (var deletedDocument in DeletedDocuments)
            {
                if (deletedDocument != null)
                {
                    try
                    {
                        db.CascadingDelete(deletedDocument, false, null);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                    }
                }
            }

            // For each document still present, its chain of ancestors in Documents is collected.
            // Popping off the stack gives root first, so a parent is saved before its child. A
            // document is saved (by its EntityState) only if the entities attached to db have none with its id.
            foreach (var document in Documents.Except(DeletedDocuments))
            {
                var tree = (document, document.ParentWpDocumentId);
                var stack = new Stack<WpDocument>();

                // Walks up through ParentWpDocumentId until no parent is found in Documents. For C
                // with parent B with parent A, the stack holds C, B, A; a parent missing from
                // Documents ends the chain early.
                while (tree.document != null)
                {
                    stack.Push(tree.document);
                    tree.document = Documents.FirstOrDefault(d => d.Id == tree.document.ParentWpDocumentId);
                }

                // Enumerating a Stack yields the last pushed item first, so this loop visits A, B,
                // C without popping.
                foreach (var doc in stack)
                {
                    var item = (doc, doc.ParentWpDocumentId);
                    if (db.AttachedEntities.All(a => a.Id != item.doc.Id))
                    {
                        db.Save(item.doc);
                    }
                }
            }

            if (DocumentValues != null)
            {
                // Except also drops duplicate entries, so a value listed twice is saved once.
                foreach (var documentValue in DocumentValues.Except(DeletedDocumentValues))
                {
                    db.Save(documentValue);
                }
            }

            if (Assignments != null)
            {
                foreach (var assignment in Assignments)
                {
                    db.Save(assignment);
                }
            }

            // Commit comes only after all deletes and saves. If a save throws, the deleted lists
            // and entity states stay as they were, and IsDirty is still true.
            db.CommitTransaction();

            // Emptied only after the commit, so the next Save does not delete these items again.
            DeletedAssignments.Clear();
            DeletedAccounts.Clear();
            DeletedDocuments.Clear();
            DeletedDocumentValues.Clear();

            // True switches change tracking back on for every entity after the save.
            ClearEntityState(true);
        }

        /// <summary>
        /// Marks every account, assignment, document and document value of the repository as
        /// Unchanged, with change tracking switched to the given value, as WpSoftDatabase.Save does
        /// for each saved entity; afterwards IsDirty is false until something changes again.
        /// </summary>
        public void ClearEntityState(bool isTrackingEnabled)
        {
            var entities = new List<IEntity>();
            if (AllAccounts != null) entities.AddRange(AllAccounts);
            if (Assignments != null) entities.AddRange(Assignments);
            if (Documents != null) entities.AddRange(Documents);
            // No null check here: the field's initializer is relied on.
            entities.AddRange(DocumentValues);
            foreach (var entity in entities)
            {
                entity.EntityState = DataAccess.DataModels.Utils.EntityState.Unchanged;
                entity.IsTrackingEnabled = isTrackingEnabled;
            }
        }

        /// <summary>
        /// The key that tells apart accounts of one group sharing a number is the split suffix; an
        /// account without one gets the default suffix 0, as the account readers give it.
        /// </summary>
        private static void AppendDefaultKey(Account account)
        {
            // An existing suffix is kept; only a missing one becomes 0.
            if (!account.SplitSuffix.HasValue)
            {
                account.SplitSuffix = 0;
            }
        }
        #region Tools

        #endregion
    }
}
