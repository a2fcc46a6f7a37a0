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
    

        public IEnumerable<Account> Accounts { get => AllAccounts.Where(w => w.DeletedOn == null); }
        #region Tools

        #endregion
    }
}
