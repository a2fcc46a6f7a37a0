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
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public List<WpDocument> Documents { get; set; }
        public List<WpDocumentValue> DocumentValues = new List<WpDocumentValue>();
        public WpDefaultDocument UserDefineWpDefaultDocument { get; set; }
        public List<Account> AllAccounts { get; set; }

        public IEnumerable<Account> Accounts { get => AllAccounts.Where(w => w.DeletedOn == null); }

        public List<AccountToWpDocumentAssignment> Assignments { get; set; }
        public List<CalculatedValue> CalculatedValues { get; set; }
        public List<AccountingRecord> AccountingRecords { get; set; }

        public readonly HashSet<WpDocument> DeletedDocuments = new HashSet<WpDocument>();
        public readonly List<Account> DeletedAccounts = new List<Account>();
        public readonly List<AccountToWpDocumentAssignment> DeletedAssignments = new List<AccountToWpDocumentAssignment>();
        public readonly List<WpDocumentValue> DeletedDocumentValues = new List<WpDocumentValue>();

        public bool IsDocumentMoved { get; set; }

        public List<AccountToWpDocumentAssignment> GetAssignmentsFor(Func<WpDocument, bool> documentFilter)
        {
            List<WpDocument> filteredDocuments = Documents.Where(documentFilter)
                                                          .ToList();

            return Assignments.Where(assignment =>
            {
                return filteredDocuments.Any(document => assignment.WpDocumentId == document.GetId());
            })
            .ToList();
        }

        public List<AccountToWpDocumentAssignment> GetAssignmentsFor(int mapping)
        {
            return GetAssignmentsFor(document => document.Mapping == mapping);
        }

        public void RemoveAssignments(Func<WpDocument, bool> documentFilter)
        {
            if (documentFilter != null)
            {
                using (var db = new WpSoftDatabase(WpSoftSelections.SelectedDatabase.ConnectionString))
                {
                    var deleteAssignments = GetAssignmentsFor(documentFilter);
                    foreach (var deleteAssignment in deleteAssignments)
                    {
                        int nr = db.Delete(deleteAssignment);
                    }

                    deleteAssignments.ForEach(assignment =>
                    {
                        Assignments.Remove(assignment);
                    });
                }
            }
        }

        public AccountToWpDocumentAssignment CreateAssignment(Account account, WpDocument document)
        {
            AccountToWpDocumentAssignment assignment = new AccountToWpDocumentAssignment();
            assignment.SetId(Guid.NewGuid());
            assignment.SetAccountId(account.GetId());
            assignment.SetWpDocumentId(document.GetId());
            Assignments.Add(assignment);
            SynchronizeIsRelevant(document, isRelevant: true);

            return assignment;
        }

        public void SynchronizeIsRelevant(WpDocument document, bool isRelevant)
        {
            // Climbs from the given document towards the root and stops at the first document that
            // already has the wanted flag, has an account id while its Mapping is above
            // ReportingValue.MaxValue, or has no parent in Documents.
            while (document != null && document.IsRelevant != isRelevant && (document.GetAccountId().IsNullOrEmpty() || document.Mapping <= ReportingValue.MaxValue))
            {
                var currentDocument = Documents.Where(w => w.GetId() == document.GetId())
                                               .FirstOrDefault();

                if (currentDocument != null)
                {
                    currentDocument.IsRelevant = isRelevant;

                    // The document is removed and added again, so it ends up at the end of
                    // Documents while the list keeps the same members.
                    var isChanged = Documents.Remove(currentDocument);
                    Documents.Add(currentDocument);
                }

                // Moves on to the parent. A document whose ParentId is null, or whose parent is
                // not in Documents, gives null and ends the loop.
                document = Documents.Where(w => document.ParentId.HasValue && w.GetId() == document.ParentId)
                                    .FirstOrDefault();

                // When clearing the flag, the climb stops below any parent that has its own parent
                // in Documents, so only one more level is changed. Setting the flag still climbs
                // all the way up.
                if(isRelevant == false)
                {
                    if (document != null)
                    {
                        if (Documents.Any(d => d.GetId() == document.ParentId))
                        {
                            document = null;
                        }
                    }
                }
            }
        }

        public void DeleteAssignment(AccountToWpDocumentAssignment assignment)
        {
            if (assignment != null)
            {
                Assignments.Remove(assignment);
                if (!DeletedAssignments.Contains(assignment))
                {
                    DeletedAssignments.Add(assignment);
                }
            }
        }

        public Account CreateAccount(int number, string name, bool addToRepository)
        {
            Account newAccount = new Account();
            newAccount.SetIsUserConfigured(true);
            newAccount.SetId(Guid.NewGuid());
            newAccount.SetGroupId(WpSoftSelections.SelectedWpGroup.GetId());
            newAccount.SetNumber(number);
            newAccount.SetName(name);

            if (addToRepository)
            {
                this.AllAccounts.Add(newAccount);
            }
            return newAccount;
        }

        public bool AddAccount(Account account)
        {
            if (!this.AllAccounts.Contains(account))
            {
                this.AllAccounts.Add(account);
                return true;
            }
            return false;
        }

        public void DeleteAccount(Account account)
        {
            if (account != null)
            {
                // Assignments are matched by reference to this account object, not by id. They are
                // queued for deletion before the account leaves AllAccounts.
                var assignments = Assignments.Where(x => x.AccountToWPDocumentAssignment_Account == account).ToList();
                assignments.ForEach(assignment =>
                {
                    DeleteAssignment(assignment);
                });
                this.AllAccounts.Remove(account);

                if (!DeletedAccounts.Contains(account))
                {
                    DeletedAccounts.Add(account);
                }
            }
        }

        public WpDocument CreateWpDocument(WpDocument parent)
        {
            WpDocument custom = new WpDocument();
            custom.SetId(Guid.NewGuid());
            custom.SetIsRelevant(UserDefineWpDefaultDocument.IsRelevant);
            custom.SetTitle("");
            custom.SetDefaultDocumentId(Constants.WpDefaultDocumentGuid.UserDefined);
            custom.SetParentId(parent != null ? parent.GetId() : Guid.Empty);
            custom.SortIndex = parent != null ? parent.SortIndex : 0;
            custom.SetMapping(parent != null ? parent.Mapping : -1);
            custom.DefaultDocument = UserDefineWpDefaultDocument;
            custom.IsRelevant = Theme.IsDarkModeThemeSelected;
            this.Documents.Add(custom);
            return custom;
        }

        public void DeleteWpDocument(WpDocument document)
        {
            // Document values are queued first, then all descendants are handled depth-first. The
            // document stays in Documents and is only added to DeletedDocuments, which Save leaves
            // out of the tree walk.
            List<WpDocumentValue> documentValues = DocumentValues.Where(x => x.WpDocumentId == document.GetId()).ToList();

            foreach (WpDocumentValue documentValue in documentValues)
            {
                DeleteWpDocumentValue(documentValue);
            }

            List<WpDocument> children = Documents.Where(w => w.ParentId == document.GetId()).ToList();

            foreach (WpDocument child in children)
            {
                DeleteWpDocument(child);
            }
            DeletedDocuments.Add(document);
        }

        public void DeleteWpDocumentValue(WpDocumentValue documentValue)
        {
            if (documentValue != null)
            {
                DocumentValues.Remove(documentValue);
                DeletedDocumentValues.Add(documentValue);
            }
        }

        /// <summary>
        /// Children are hidden before their parent. A parent removed first could no longer be
        /// searched in Documents for its children.
        /// </summary>
        public void HideWpDocument(WpDocument document)
        {
            List<WpDocument> childs = Documents.Where(w => w.ParentId == document.GetId()).ToList();

            foreach (WpDocument child in childs)
            {
                HideWpDocument(child);
            }
            document.IsHidden = true;

            // Assignments of a hidden document are queued for deletion in the database and taken
            // out of Assignments. Unlike Delete, this does not check for duplicates in
            // DeletedAssignments.
            DeletedAssignments.AddRange(this.Assignments.Where(w => w.WpDocumentId == document.GetId()));
            int rm = Assignments.RemoveAll(r => r.WpDocumentId == document.GetId());

            this.Documents.Remove(document);
        }

        /// <summary>
        /// Pending deletions always count as changes. For documents, only those with an account id
        /// are checked for a non-Unchanged state.
        /// </summary>
        public bool IsDirty()
        {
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

            // Documents is read without a null check, so IsDirty needs Documents to be set.
            foreach (var document in this.Documents)
            {
                var accountId = document.GetAccountId();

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

        /// <summary>
        /// Writes through the given db and commits at the end. Order: assignments, then accounting
        /// records and their targets for deleted accounts, then accounts, document values,
        /// documents, and finally the rest of the tree.
        /// </summary>
        public void Save(WpSoftDatabase db)
        {
            // Only ObjectDisposedException is caught and logged here. Any other error from Delete
            // stops Save before the commit.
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

            // Accounts with an empty id are skipped along with their accounting records.
            foreach (var deletedAccount in DeletedAccounts.OrderByDescending(x => x.GroupId))
            {
                Guid id = deletedAccount.GetId();

                if (id != Guid.Empty)
                {
                    // Targets are deleted before their accounting record, and records before their
                    // account, so that no row is left pointing at a deleted parent.
                    IEnumerable<AccountingRecord> accountingRecords = AccountingRecords.Where(row => row.AccountId == id);

                    foreach (var accountingRecord in accountingRecords)
                    {
                        if (accountingRecord.Targets != null)
                        {
                            foreach (var target in accountingRecord.Targets)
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
                // Among accounts with a GroupId, the second account of each Number group gets
                // AppendDefaultKey before saving. For example, three accounts numbered 4000 mean
                // only the second one is changed, and the third is saved as it is.
                var duplicates = AllAccounts.Where(a => a.GroupId != null).GroupBy(a => a.Number).Where(g => g.Count() > 1).ToList();

                foreach (var dup in duplicates)
                {
                    AppendDefaultKey(dup.ElementAt(1));
                }

                foreach (var account in AllAccounts)
                {
                    db.Save(account);
                }
            }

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

            // Any exception is logged and skipped here, unlike the account deletions above. This
            // means one failing document does not stop the commit.
            foreach (var deletedDocument in DeletedDocuments)
            {
                if (deletedDocument != null)
                {
                    try
                    {
                        db.Delete(deletedDocument, false, null);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                    }
                }
            }

            // For each document still present, its chain of ancestors in Documents is collected.
            // Popping off the stack gives root first, so a parent is saved before its child. A
            // document is saved only if db.All<IEntity>() has no entity with its id.
            foreach (var document in Documents.Except(DeletedDocuments))
            {
                var tree = (document, document.ParentId);
                var stack = new Stack<WpDocument>();

                while (tree.document != null)
                {
                    stack.Push(tree.document);
                    tree.document = Documents.FirstOrDefault(d => d.GetId() == tree.document.ParentId);
                }

                foreach (var doc in stack)
                {
                    var item = (doc, doc.ParentId);
                    if (db.All<IEntity>().All(a => a.Id != item.doc.GetId()))
                    {
                        db.Save(item.doc);
                    }
                }
            }

            if (DocumentValues != null)
            {
                // Values listed in DeletedDocumentValues are left out, so a value that was removed
                // is not written back.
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

            // The pending lists are cleared and entity states reset only after the commit. An
            // exception before this point leaves them in place.
            db.CommitTransaction();

            DeletedAssignments.Clear();
            DeletedAccounts.Clear();
            DeletedDocuments.Clear();
            DeletedDocumentValues.Clear();

            ClearEntityState(true);
        }

        /// <summary>
        /// Opens its own database connection and deletes every assignment, both current and
        /// pending, then all accounting records with their targets, accounts and the matching
        /// calculated values. Afterwards it clears the in-memory lists.
        /// </summary>
        public void RemoveAllAccountsAndAssignments()
        {
            using (var db = new WpSoftDatabase(WpSoftSelections.SelectedDatabase.ConnectionString))
            {
                foreach (var assignment in Assignments.Union(DeletedAssignments))
                {
                    db.Delete(assignment);
                }
                foreach (var accountingRecord in AccountingRecords)
                {
                    if (accountingRecord.Targets != null)
                    {
                        foreach (var target in accountingRecord.Targets)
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

                // Accounts with a GroupId are deleted first. The next loop then deletes every
                // account whose state is not Removed, so an account can get a second Delete call.
                var all = this.AllAccounts.Where(x => x.GroupId.HasValue);

                foreach (var account in all)
                {
                    int nr = db.Delete(account);
                }

                foreach (var account in this.AllAccounts)
                {
                    if (account.EntityState != DataAccess.DataModels.Utils.EntityState.Removed)
                    {
                        int nr = db.Delete(account);
                    }
                }

                // Only calculated values that IsAccountingRelevant accepts are deleted. Limit and
                // ReportOnly types are kept, and CalculatedValues itself is not cleared.
                foreach (var calculatedValue in this.CalculatedValues)
                {
                    if (this.IsAccountingRelevant(calculatedValue))
                    {
                        int nr = db.Delete(calculatedValue);
                    }
                }

                this.DeletedAssignments.Clear();
                this.AccountingRecords.Clear();
                this.Assignments.Clear();
                this.AllAccounts.Clear();
            }
        }

        /// <summary>
        /// True for every CalculationType except AccountingLimitValue, AccountingLimitPercentage
        /// and ReportOnly.
        /// </summary>
        public bool IsAccountingRelevant(CalculatedValue value)
        {
            return value.CalculatedValueType != CalculationType.AccountingLimitValue &&
                value.CalculatedValueType != CalculationType.AccountingLimitPercentage &&
                value.CalculatedValueType != CalculationType.ReportOnly;
        }

        #region Tools

        /// <summary>
        /// Compiled into calls only in DEBUG builds. In other builds, calls to it are removed
        /// together with their argument evaluation.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public void CheckConsistency(BuchungsdatenBearbeitenViewModel viewModel)
        {
            var assignmentLists = new List<WpTree>();
            assignmentLists.Add(viewModel.StandardAccountsList);
            assignmentLists.Add(viewModel.DavonVermerkeAccountsList);

            var viewModelTrees = viewModel.AllTrees.ToList();

            // Picks which view-model trees are checked: only Beleg trees when confirmed data is
            // shown, otherwise every tree except DavonVermerke.
            if (viewModel.IsDisplayConfirmedSelected)
            {
                var hasItems = assignmentLists.Contains(viewModel.StandardAccountsList);
                var removedTrees = viewModelTrees.RemoveAll(wpTree => wpTree.TreeType != TreeType.Beleg);
            }
            else
            {
                var hasItems = assignmentLists.Contains(viewModel.DavonVermerkeAccountsList);
                var removedTrees = viewModelTrees.RemoveAll(wpTree => wpTree.TreeType == TreeType.DavonVermerke);
            }

            // Items in the standard and DavonVermerke lists need an account that is not deleted
            // and must have no WpDoc.
            foreach (var tree in assignmentLists)
            {
                var items = tree.FindAllTreeItems<WpDocAssignmentTreeItem>().ToList();
                foreach (var item in items)
                {
                    if (item.Account == null)
                    {
                        throw new InvalidOperationException("item.IsIncome should not be set");
                    }
                    if (item.WpDoc != null)
                    {
                        throw new InvalidOperationException("item.IsExpense should not be set");
                    }
                    if (DeletedAccounts.Contains(item.Account))
                    {
                        throw new InvalidOperationException("Item Account is ContainedIn deleted Accounts");
                    }
                }
            }

            var allTrees = viewModelTrees.ToList();
            foreach (var tree in allTrees)
            {
                var items = tree.FindAllTreeItems<WpDocAssignmentTreeItem>().ToList();
                foreach (var item in items)
                {
                    // Bewegungen items may have no WpDoc and must not have one. Items in all other
                    // trees need a WpDoc that is still in Assignments.
                    var isBewegungenItem = item.Tree?.TreeType == TreeType.Bewegungen;

                    if (item.Account == null)
                    {
                        throw new InvalidOperationException("item.IsIncome should not be set");
                    }
                    if (item.WpDoc == null && !isBewegungenItem)
                    {
                        throw new InvalidOperationException("item.IsExpense should not be set");
                    }
                    if (DeletedAccounts.Contains(item.Account))
                    {
                        throw new InvalidOperationException("Item Account is ContainedIn deleted Accounts");
                    }
                    if (DeletedAssignments.Contains(item.WpDoc))
                    {
                        throw new InvalidOperationException("Item WpDoc (Assignment) is ContainedIn deleted Assignments");
                    }
                    if (!Accounts.Contains(item.Account))
                    {
                        throw new InvalidOperationException("Item Account is missing from Accounts");
                    }

                    // für BewegungenViewItems nicht relevant, da an Zeitraumbedingungen gebunden
                    if (isBewegungenItem)
                    {
                        if (item.WpDoc != null)
                        {
                            throw new InvalidOperationException("Assignments.CalculatedValue is missing from CalculatedValues");
                        }
                    }

                    if (!isBewegungenItem)
                    {
                        if (false == Assignments.Contains(item.WpDoc))
                        {
                            throw new InvalidOperationException("Item Document (Assignment) is missing from Assignments");
                        }
                    }
                }
            }
        }

        #endregion
    }
}
