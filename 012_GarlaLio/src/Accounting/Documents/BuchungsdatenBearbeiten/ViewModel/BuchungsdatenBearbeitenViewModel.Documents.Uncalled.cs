/*
 * Editing logic for booking documents: it decides whether the selected tree item may be edited or
 * assigned, creates user-defined documents with a repetition value, attaches a document to the
 * selected tree item, removes an assignment item after checking its account links, and confirms
 * document deletes. All methods share the Repository, SelectedDocInOverview and the tree
 * selection. RemoveAssignment clears the shared assignmentItems field once the item has been
 * moved.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Models.Entities;
using GarlaLio.Helpers;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.MVVM.Trees;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.View;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Interface.Constants;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel
        : ViewModelBase
        , ITreeViewSelectedItemManager
        , IPersistentViewModel
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns true only when four conditions hold: the overview shows one of the two import
        /// data types, a main tree item is selected, that item has an accounting link, and
        /// MatchesDefaultDocumentGuid accepts it. Every other path returns false.
        /// </summary>
        private bool CanEditSelectedItem()
        {
            if(SelectedDocInOverview == WpDocMetaInformation.SteuererklaerungImportData ||
               SelectedDocInOverview == WpDocMetaInformation.BuchungsdatenImportData)
            {
                WpDocTreeItem item = Repository.GetSelectedTreeItem(MainTreeType);
                if(item != null)
                {
                    if(Repository.HasAccountingLinkToRepository(item))
                    {
                        return MatchesDefaultDocumentGuid(item);
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds a document under the user-defined parent with a fresh Guid, the session user and
        /// the repository's Mandant. It is never a Summenvortragsbuchung and is shown in the
        /// document list. Its Vorgangsbezeichnung is stored as a repetition value before the
        /// document itself is added.
        /// </summary>
        private void CreateUserDocument(string bua, bool isFolder, bool isReadOnly, string vorgangsbezeichnung)
        {
            WpDocument document = new WpDocument();
            document.Guid = Guid.NewGuid();
            document.BuchungsArt = bua;
            document.IsFolder = isFolder;
            document.IsSummenvortragsbuchung = false;
            document.User_Guid = WpSession.Current.User.Guid;
            document.Mandant_Guid = Repository.Mandant_Guid;
            document.ParentTreeItemGuid = WpDefaultDocumentGuid.UserDefined;
            document.IsReadOnly = isReadOnly;
            document.ListOfDocuments_ViewShow = true;

            WpDocument doc = document;

            AddDocumentValueIfMissing(doc, vorgangsbezeichnung);

            Repository.Documents.Add(doc);
        }

        /// <summary>
        /// Adds a Wiederholung value only if no stored value for the same document Guid already has
        /// the same Wert, so a repeated text for one document is skipped. The check does not look
        /// at the value Id.
        /// </summary>
        private void AddDocumentValueIfMissing(WpDocument document, string wert)
        {
            WpDocumentValue documentValue = DocumentValueGenerator.CreateDocumentValue(document, DocumentValueIds.Id_Wiederholung, wert);

            if (!Repository.DocumentValues.Any(x => x.WpDocument_Guid.Equals(document.Guid) && x.Wert == wert))
            {
                Repository.DocumentValues.Add(documentValue);
            }
        }

        /// <summary>
        /// Links the document with the given Guid to the selected main tree item. It copies that
        /// item's document Guid and list type into the document's Belegnummern fields, adds the
        /// document to the tree, deselects the item's direct children and refreshes the grids.
        /// Nothing changes if the Guid is null, the document is unknown, nothing is selected, or
        /// the selected item has no document.
        /// </summary>
        private void LoadDocumentAssignments(Guid? guid)
        {
            if(guid is null)
            {
                return;
            }

            WpDocument Document = Repository.Documents.FirstOrDefault(x => x.Guid.Equals(guid));

            if (Document != null)
            {
                WpDocTreeItem wpDocTreeItem = Repository.GetSelectedTreeItem(MainTreeType);

                if (wpDocTreeItem != null)
                {
                    if(wpDocTreeItem.Document != null)
                    {
                        Document.BelegnummernListGuid = wpDocTreeItem.Document.Guid;
                        Document.BelegnummernListType = wpDocTreeItem.Document.BelegnummernListType;

                        // The list type passed here was just copied from the parent item's
                        // document, so placement follows the parent's list type.
                        TreeManager.AddDocumentToTree(wpDocTreeItem, Document, Document.BelegnummernListType);

                        foreach (ITreeItem treeItem in wpDocTreeItem.TreeItems.Where(x => x.IsSelected))
                        {
                            treeItem.IsSelected = false;
                        }

                        RaiseDatagridsChanged(nameof(Repository.Documents));
                    }
                }
            }
        }
        #endregion Public Methods
        #region Workaround Methods

        /// <summary>
        /// Defaults to true. Assignment is refused only when a tree item is selected, pending
        /// assignmentItems exist, and TreeManager.CanAssign rejects them for that item.
        /// </summary>
        private bool CanAssignDocument()
        {
            bool signal = true;
            WpDocTreeItem item = SelectedDocTreeItem;

            if (item != null)
            {
                if (assignmentItems != null && assignmentItems.Any())
                {
                    signal = TreeManager.CanAssign(assignmentItems, item, 0);
                }
            }

            return signal;
        }
        /// <summary>
        /// The result depends only on SelectedDocInOverview: true for the Steuererklaerung or
        /// Buchungsdaten import data view, false otherwise.
        /// </summary>
        private bool IsPostingMode(Guid? id)
        {
            if (SelectedDocInOverview != WpDocMetaInformation.SteuererklaerungImportData)
            {
                return SelectedDocInOverview == WpDocMetaInformation.BuchungsdatenImportData;
            }

            return true;
        }

        private bool HasAssignments()
        {
            bool signal = GetVisibleAssignments().Any();

            return signal;
        }

        /// <summary>
        /// Removes an assignment item from the selected tree. linkExists is true when no accounting
        /// record points at the item's document; otherwise the user gets the root-linked message
        /// and the method returns. If account assignments to the user-defined accounting link
        /// exist, the user is asked before they are deleted, and a No answer ends the method.
        /// </summary>
        private void RemoveAssignment(WpDocAssignmentTreeItem assignmentItem)
        {
            var item = new WpDocAssignmentTreeItem(null, null, Repository.Documents, WpDefaultDocumentGuid.UserDefined);

            var rootitem = new WpDocAssignmentTreeItem(null, null, Repository.Documents, WpDefaultDocumentGuid.UserDefined);

            // All on an empty record set is true, so a document without records goes on to the
            // account check.
            var linkExists = Repository.AccountingRecords.All(
                        x => !x.WpDocument_Guid.Equals(assignmentItem.Document.Guid));

            if (!linkExists)
            {
                ProvideUserMessage_RootIsNotLinkedToAccounting(
                    StringResources.Question_RootNotLinkedTo_Accounting_SelectAccounts,
                    StringResources.Question_RootNotLinkedTo_Accounting_AccountsAreSelected);
            }

            if (linkExists)
            {
                var selectedAccounts =
                    Repository.Accounts.Where(x => x.EditMode == true).ToList();

                var existingAssignments =
                    new List<AccountToWpDocumentAssignment>();

                // The loop stops at the first edit-mode account that has assignments, so only that
                // account's assignments are handled. If no account matches, the list stays empty
                // and no question is asked.
                foreach (var account in selectedAccounts)
                {
                    existingAssignments = Repository.AccountToWpDocumentAssignments.Where(
                            x => x.WpDocument_Guid.Equals(WpLinkGuidGenerator.GenerateLinkGuid
                            (WpDefaultDocumentGuid.UserDefined, WpLinkType.Accounting))
                          && x.Account_Id.Equals(account.Id)).ToList();

                    if (existingAssignments.Any())
                    {
                        break;
                    }
                }

                if (existingAssignments != null && existingAssignments.Any())
                {
                    SynMessageBoxResult msgsig = SynMessageBox.Show(View,
                       StringResources.Question_Alert_RootAndAccountingRelationExists_ExecuteLinkDeletion,
                       StringResources.Question_Alert_RootAndAccountingRelationExists_DeletionIsConfirmed,
                       MessageBoxButton.YesNo,
                       SynMessageBoxIcons.Information
                       );

                    linkExists = msgsig == SynMessageBoxResult.Yes;

                    if (linkExists)
                    {
                        foreach (var assignment in existingAssignments)
                        {
                            Repository.AccountToWpDocumentAssignments.Remove(assignment);

                            var trees = WpTrees;

                            foreach (var tree in trees)
                            {
                                // The tree shown in the overview is skipped here; its item is
                                // removed further down through SelectedTree.
                                if (tree.TreeViewType != SelectedDocInOverview)
                                {
                                    var docAssignments =
                                        tree.FindAllTreeItems<WpDocAssignmentTreeItem>().Where(x =>
                                    x.IsParentOf(assignmentItem)).ToList();

                                    foreach (var docAssignment in docAssignments)
                                    {
                                        var sig = tree.RemoveTreeItem(docAssignment);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!linkExists)
            {
                return;
            }

            // Collects the trees to reinsert, passing two fresh user-defined items. A null result
            // ends the method before anything is removed.
            var Trees = GetAllTreeViewerTreesOfTheCurrentTabItem(this, assignmentItem,
                new List<WpDocAssignmentTreeItem> { item, rootitem });

            if (Trees == null)
            {
                return;
            }

            // Only on a successful removal are the collected trees registered, re-added under
            // SelectedTree, the document's SortIndex reset to 0 and the pending assignmentItems
            // cleared.
            var delete = SelectedTree.RemoveTreeItem(assignmentItem);

            if (delete)
            {
                Trees.Where(x => x.Document != null).ToList().ForEach(x =>
                {
                    Repository.AddWpDocAssignmentTreeItem(assignmentItem, x);
                });

                assignmentItem.Document.SortIndex = 0;

                foreach (var treeItem in Trees)
                {
                    SelectedTree.TreeItems.Add(treeItem);
                }

                assignmentItems = null;
            }
        }

        #endregion Workaround Methods

        #endregion Methods
    
        #region Methods
        #region Public Methods
        #endregion Public Methods

        #region Workaround Methods

        /// <summary>
        /// Chooses the warning by whether the document has accounting records. Only a Yes answer
        /// sets ConfirmDeleteDocument.
        /// </summary>
        private void OnBeforeDocumentDelete(WpTree sender, BeforeDocumentDeleteEventArgs e)
        {
            SynMessageBoxResult msgresult = SynMessageBoxResult.No;

            if (e.HasAccountingRecords)
            {
                msgresult = SynMessageBox.Show(View, StringResources.Question_DocumentRecordsAreAlreadyMade,
                    StringResources.Question_DocumentIsDeleted,
                    MessageBoxButton.YesNo, SynMessageBoxIcons.Information);
            }
            else
            {
                msgresult = SynMessageBox.Show(View, StringResources.Question_TreeItemAndAllSubItemsAreDeleted,
                    StringResources.Question_TreeItemIsDeleted,
                    MessageBoxButton.YesNo, SynMessageBoxIcons.Information);
            }

            e.ConfirmDeleteDocument = msgresult == SynMessageBoxResult.Yes;
        }

        #endregion Workaround Methods

        #endregion Methods
    }
}
