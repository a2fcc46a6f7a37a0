/*
 * Rebuilds the view model's in-memory state for the current accounting year, taken from
 * WpSingleton.Instance.JahresabschlussForAccounting. It loads documents, assignments, accounts,
 * records, calculated values and document values from one database connection into a fresh
 * WpTreeRepository. It then builds every tree view from that repository, numbers and links some of
 * them, and wires their event handlers. Every query is read into memory before the connection is
 * disposed in the finally block.
 */
#region

using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Extensions;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GalaSoft.MvvmLight.Command;
using GongSolutions.Wpf.DragDrop.Utilities;
using LinqToDB;
using LinqToDB.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Brushes = System.Windows.Media.Brushes;
using GarlaLio.Models.Entities;
using GarlaLio.AccountingImport.ViewModels;
#endregion

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        /// <summary>
        /// Replaces Repository with a new one on each call, so nothing from an earlier load
        /// survives. If any query throws, the connection is still disposed, but
        /// AddSelectedTreeViewItemViewModel is not reached.
        /// </summary>
        private void ZustandWiedeherstellen()
        {
            Repository = new WpTreeRepository();
            var db = App.WpDb.Value.DatabaseConnection.Value;
            
            try
            {
                // The OR also loads documents from other years when they are based on a default
                // document other than UserDefined and have a non-empty name. So a named document
                // of that kind from last year is kept, while a user-defined one from last year is
                // not.
                var dokumenteInDb = db.WpDocument.LoadWith(document => document.WpDefaultDocument)
                                      .Where(document => document.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id ||
                                                         (document.WpDefaultDocumentId != WpDefaultDocumentGuid.UserDefined &&
                                                          !string.IsNullOrEmpty(document.Name)))
                                      .ToList();

                // Assignments are limited through their account's year, not through the document,
                // so an assignment to another year's document is kept if its account belongs to
                // this year.
                var assignmentsInDb = db.AccountToWpDocumentAssignment.LoadWith(assingment => assingment.Account)
                                        .Where(assignment => assignment.Account.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id)
                                        .ToList();

                // Accounts come sorted ascending by Number, and allAccountIds below keeps that
                // order.
                var accountsInDb = db.Account.LoadWith(account => account.AccountingRecords)
                                     .Where(account => account.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id)
                                     .OrderBy(account => account.Number)
                                     .ToList();

                var calculatedValuesInDb = db.CalculatedValue
                                      .Where(account => account.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id)
                                      .ToList();

                // FirstOrDefault yields null when no UserDefined default document row exists, and
                // Repository.Mappings is then null.
                var mappingsInDb = db.WpDefaultDocument.FirstOrDefault(mapping => mapping.Id == WpDefaultDocumentGuid.UserDefined);

                Repository.Mappings = mappingsInDb;

                Repository.Documents = dokumenteInDb;
                Repository.AccountDocumentAssignments = assignmentsInDb;
                Repository.Accounts = accountsInDb;
                Repository.CalculatedValues = calculatedValuesInDb;
                var allAccountIds = accountsInDb.Select(a => a.Id).ToList();

                // The database query has no year filter. It loads every record not flagged
                // IsUnrelated, and the year limit is applied in memory on the next line.
                var allAccountingRecordsInDb = db.AccountingRecord.LoadWith(record => record.AccountingRecordTargets)
                                                 .Where(record => !record.IsUnrelated)
                                                 .ToList();

                // Keeps a record only if all of its targets point to a loaded account. With
                // account ids {1, 2}, targets {1, 2} stay and targets {1, 3} are dropped. A record
                // with no targets passes, because All is true on an empty sequence.
                allAccountingRecordsInDb = allAccountingRecordsInDb.Where(accountingRecord => accountingRecord.AccountingRecordTargets.All( target => allAccountIds.Contains(target.AccountId))).ToList();

                allAccountingRecordsInDb = allAccountingRecordsInDb.OrderBy(record => record.Number).ToList();
                Repository.AccountingRecords = allAccountingRecordsInDb;

                // Document values of modified documents are added here. A document that also has a
                // DocumentAssignment gets its values added in the next loop instead, so
                // DocumentValues holds them once.
                foreach (var doc in dokumenteInDb.Where(doc => doc.DocumentModified != null && doc.DocumentAssignment == null))
                {
	                // Each document's values are fetched with a separate query while the
	                // connection is still open.
	                var documentValues = db.DocumentValues.Where(val => val.WpDocumentId == doc.Id).ToList();

                    Repository.DocumentValues.AddRange(documentValues);
                }

                foreach (var doc in dokumenteInDb.Where(doc => doc.DocumentAssignment != null))
                {
	                var documentValues = db.DocumentValues.Where(val => val.WpDocumentId == doc.Id).ToList();

                    Repository.DocumentValues.AddRange(documentValues);

	                // Only when FindDocument returns a document are this document's account
	                // assignments copied over to it.
	                var document = FindDocument(doc);

	                if (document != null)
	                {
		                // ToList takes a snapshot before the loop adds to
		                // Repository.AccountDocumentAssignments. Adding to a list while a live
		                // query over it is being enumerated would throw.
		                var docAssignments = Repository.AccountDocumentAssignments.Where(x => x.WpDocumentId == doc.Id).ToList();
		                var documentAssignments = Repository.AccountDocumentAssignments.Where(x => x.WpDocumentId == document.Id).ToList();

		                foreach (var assignment in docAssignments)
		                {
			                // Copies only the accounts the found document lacks. If doc has
			                // accounts 10 and 20 and the found document has 10, a single new
			                // assignment for 20 is added. The new assignment goes into the
			                // repository's list here.
			                if (documentAssignments.All(assignment1 => assignment1.AccountId != assignment.AccountId))
			                {
                                Repository.AccountDocumentAssignments.Add(new AccountToWpDocumentAssignment
                                {
                                    WpDocumentId = document.Id,
                                    AccountId = assignment.AccountId,
                                    Account = assignment.Account
                                });
                            }
		                }
	                }
                }

				// User deletions are applied only when StaticHelper.IsKST is false. They run
				// before any tree is built, so the trees are built from the repository after these
				// calls.
				if (!StaticHelper.IsKST(this))
				{
					var documentsWithUserDeletion = dokumenteInDb.Where(document => document.DeletedByUser).ToList();

					foreach (var document in documentsWithUserDeletion)
					{
						Repository.WpDocumentDelete(document);
					}
				}

                // StandardAccountsList, DavonVermerkeAccountsList and
                // VermoegensErtragslageAccountsList are never added to AllTrees here. They
                // therefore get no TreeIndex and no OnBeforeDocumentDelete subscription. Of these
                // three, only StandardAccountsList gets AccountsMoving.
                StandardAccountsList = WpTree.GetNewWpTree(WpTreeType.StandardAccounts, Repository);
                StandardAccountsList.ExpandAll();
                StandardAccountsList.AccountsMoving += AccountsMoving;

                DavonVermerkeAccountsList = WpTree.GetNewWpTree(WpTreeType.AccountsWithDavon, Repository);
                DavonVermerkeAccountsList.ExpandAll();

                VermoegensErtragslageAccountsList = WpTree.GetNewWpTree(WpTreeType.AccountsForCalculation, Repository);
                VermoegensErtragslageAccountsList.ExpandAll();

                // The message goes out after the first three trees exist but before the AllTrees
                // trees are built.
                Messenger.Default.Send(new DisplayCurrentBranchMessage { SenderToken = this });
                
				// TreeIndex runs from 0 to 8 across the AllTrees trees built below, and
				// TemplatesText gets none.
				this.AccountsForMapping = WpTree.GetNewWpTree(WpTreeType.AccountsForMapping, Repository);
                this.AccountsForMapping.TreeIndex = 0;
                this.AccountsForMapping.AccountsMoving += AccountsMoving;
                this.AccountsForMapping.IsContextMenuEnabled = true;
                this.AllTrees.Add(this.AccountsForMapping);
                // Account trees get ItemAllowedToGetGrabbed false, and only the formula and
                // rounding templates get true. The op-calculation, individual-procedure and text
                // trees get no drop handler here.
                this.DropHandlerMapping = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = false
                };

                this.AccountsDocuments = WpTree.GetNewWpTree(WpTreeType.AccountsForDocuments, Repository);
                this.AccountsDocuments.TreeIndex = 1;
                this.AccountsDocuments.AccountsMoving += AccountsMoving;
                this.AccountsDocuments.IsContextMenuEnabled = true;
                this.AllTrees.Add(this.AccountsDocuments);
                this.AccountsDocumentsDropHandler = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = false
                };

                this.AccountsForBalanceAnalysis =
                    WpTree.GetNewWpTree(WpTreeType.AccountsForBalanceAnalysis, Repository);
                this.AccountsForBalanceAnalysis.TreeIndex = 2;
                this.AccountsForBalanceAnalysis.AccountsMoving += AccountsMoving;
                this.AccountsForBalanceAnalysis.IsContextMenuEnabled = false;
                this.AllTrees.Add(this.AccountsForBalanceAnalysis);
                this.AccountanalysisTreeViewItemDropHandler = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = false
                };

                // The loss-calculation and income/outcome trees are not subscribed to
                // AccountsMoving, unlike the other account trees in AllTrees.
                this.AccountsForLossCalculation =
                    WpTree.GetNewWpTree(WpTreeType.AccountsForLossCalculation, Repository);
                this.AccountsForLossCalculation.TreeIndex = 3;
                this.AllTrees.Add(this.AccountsForLossCalculation);
                this.AccountLossCalculationDropHandler = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = false
                };

                this.AccountsForIncomeOutcomeDetermination =
                    WpTree.GetNewWpTree(WpTreeType.AccountsForIncomeOutcomeDetermination, Repository);
                this.AccountsForIncomeOutcomeDetermination.TreeIndex = 4;
                this.AllTrees.Add(this.AccountsForIncomeOutcomeDetermination);
                this.ProfitCenterTotalAccountDocumentAssignmentTreeDropHandler = new TreeViewTagInformation { ItemAllowedToGetGrabbed = false };

                this.AccountsForOpCalculation =
                    WpTree.GetNewWpTree(WpTreeType.AccountsForOpCalculation, Repository);
                this.AccountsForOpCalculation.TreeIndex = 5;
                this.AccountsForOpCalculation.AccountsMoving += AccountsMoving;
                this.AllTrees.Add(this.AccountsForOpCalculation);

                this.TemplatesText = WpTree.GetNewWpTree(WpTreeType.CalculationText, Repository);
                // Adds a placeholder "Neuer Text" item built on a new unsaved WpDocument, which is
                // the text template on offer in this tree.
                this.TemplatesText.TreeChildren.Add(new WpTreeItem(this.TemplatesText, null, new WpDocument { Name = "Neuer Text" }));
                this.TemplatesText.IsContextMenuEnabled = false;
                this.AllTrees.Add(this.TemplatesText);

                this.AccountsForIndividualProcedure =
                    WpTree.GetNewWpTree(WpTreeType.AccountsForIndividualProcedure, Repository);
                this.AccountsForIndividualProcedure.TreeIndex = 6;
                this.AccountsForIndividualProcedure.IsContextMenuEnabled = true;
                this.AccountsForIndividualProcedure.AccountsMoving += AccountsMoving;
                this.AllTrees.Add(this.AccountsForIndividualProcedure);

                this.TemplatesFormula = WpTree.GetNewWpTree(WpTreeType.CalculationFormula, Repository);
                this.TemplatesFormula.TreeIndex = 7;
                this.TemplatesFormula.IsContextMenuEnabled = false;
                this.AllTrees.Add(this.TemplatesFormula);
                this.TemplatesFormulaTreeViewItemDropHandler = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = true
                };

                this.TemplatesRounding = WpTree.GetNewWpTree(WpTreeType.CalculationRounding, Repository);
                this.TemplatesRounding.TreeIndex = 8;
                this.TemplatesRounding.IsContextMenuEnabled = false;
                this.AllTrees.Add(this.TemplatesRounding);
                this.TemplatesRoundingTreeViewItemDropHandler = new TreeViewTagInformation
                {
                    ItemAllowedToGetGrabbed = true
                };

                // Only the first three indexed trees are chained both ways: mapping, then
                // documents, then balance analysis. The other trees get no NextTree or
                // PreviousTree here.
                this.AccountsForMapping.NextTree = this.AccountsDocuments;
                this.AccountsDocuments.PreviousTree = this.AccountsForMapping;
                this.AccountsDocuments.NextTree = this.AccountsForBalanceAnalysis;
                this.AccountsForBalanceAnalysis.PreviousTree = this.AccountsDocuments;

                // This runs after the last Add, so every tree this method put into AllTrees gets
                // the delete handler.
                foreach (var tree in this.AllTrees)
                {
                    tree.BeforeDocumentDeleteEventHandlerRef += OnBeforeDocumentDelete;
                }
            }
            finally
            {
                // Disposing here is sound because every query above was already materialised with
                // ToList or FirstOrDefault, so no deferred query runs on the closed connection.
                db.Dispose();
            }

            // Reached only when the whole load succeeded, because an exception from the try block
            // skips this call.
            AddSelectedTreeViewItemViewModel(this);
        }
    }
}
