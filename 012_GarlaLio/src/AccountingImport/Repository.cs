/*
 * Keeps the in-memory working state of an accounting import for the Jahresabschluss held in
 * WpSingleton.Instance.JahresabschlussForAccounting. LoadAll reads documents, accounts,
 * assignments and calculated values through one lazily created unit of work and fills the
 * observable collections and per-tab target item lists. Splits, merges, removals and document
 * deletions change these collections and queue deletions in private sets. IsDirty reports pending
 * changes, and SaveAll attaches, removes and commits everything in one SaveChanges. LoadAll must
 * run first, because several methods read the document list it sets.
 */
namespace GarlaLio.AccountingImport
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.Linq;
	using Entity;
	using Mindscape.LightSpeed;
	using Mindscape.LightSpeed.Linq;
	using Models;
	using ViewModels;

	public class Repository : IDisposable
	{
		/// <summary>
		/// Documents queued by DeleteWpDocument; they are removed from the unit of work only in
		/// SaveAll and then cleared. The set absorbs a document that is queued twice.
		/// </summary>
		private readonly HashSet<WpDocument> deletedWpDocuments = new HashSet<WpDocument>();
		private readonly HashSet<Account> deletedAccounts = new HashSet<Account>();
		/// <summary>
		/// Set only by LoadTargets during LoadAll and null before that, so GetParent,
		/// GetAssignmentsFor, CreateWpDocument, DeleteWpDocument, IsDirty and SaveAll need LoadAll
		/// to have run.
		/// </summary>
		private List<WpDocument> currentWpDocuments;
		private WpModelUnitOfWork unitOfWork;

		#region Constructor

		public Repository(MainViewModel mainVm)
		{
			MainViewModel = mainVm;
			Accounts = new ObservableCollection<Account>();
			AccountToWpDocumentAssignments = new ObservableCollection<AccountToWpDocumentAssignment>();
			// The handler records removed, already persisted assignments so that SaveAll can
			// delete them later.
			AccountToWpDocumentAssignments.CollectionChanged += AccountToWpDocumentAssignments_CollectionChanged;
			AccountToWpDocumentAssignmentsRemoved = new ObservableCollection<AccountToWpDocumentAssignment>();
			CalculatedValues = new ObservableCollection<CalculatedValue>();
			TargetItemsForTabBilanzAktiv = new ObservableCollection<TargetItem>();
			TargetItemsForTabBilanzPassiv = new ObservableCollection<TargetItem>();
			TargetItemsForTabGuV = new ObservableCollection<TargetItem>();
			TargetItemsForTabDebitoren = new ObservableCollection<TargetItem>();
			TargetItemsForTabKreditoren = new ObservableCollection<TargetItem>();
			TargetItemsForTabNotAssigned = new ObservableCollection<TargetItem>();
			TargetItemsForTabDavonVermerke = new ObservableCollection<TargetItem>();
		}

		#endregion

		#region Properties

		public MainViewModel MainViewModel { get; protected set; }

		public ObservableCollection<AccountToWpDocumentAssignment> AccountToWpDocumentAssignments { get; set; }

		public ObservableCollection<AccountToWpDocumentAssignment> AccountToWpDocumentAssignmentsRemoved { get; set; }

		public ObservableCollection<Account> Accounts { get; set; }

		public ObservableCollection<CalculatedValue> CalculatedValues { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabBilanzAktiv { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabBilanzPassiv { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabDebitoren { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabGuV { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabKreditoren { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabNotAssigned { get; set; }

		public ObservableCollection<TargetItem> TargetItemsForTabDavonVermerke { get; set; }

		public WpModelUnitOfWork UnitOfWork
		{
			get
			{
				// Created on first access and reused for every load, remove and save until
				// Dispose.
				if (unitOfWork == null)
				{
					unitOfWork = WpSingleton.Instance.DbContext.CreateUnitOfWork();
				}

				return unitOfWork;
			}
		}

		#endregion

		#region Methods

		public void Dispose()
		{
			// Goes through the property, so a unit of work is created here if none existed, and
			// then disposed.
			UnitOfWork.Dispose();
		}

		public void LoadAccounts(List<Account> accounts)
		{
			Accounts.Clear();
			foreach (Account account in accounts)
			{
				// Each loaded account is stamped with the current Jahresabschluss id, which
				// overwrites any id it carried.
				account.JahresabschlussId = WpSingleton.Instance.JahresabschlussForAccounting.Id;
				Accounts.Add(account);
			}
		}

		public void LoadCalculatedValues(List<CalculatedValue> values)
		{
			CalculatedValues.Clear();
			foreach (CalculatedValue value in values)
			{
				value.JahresabschlussId = WpSingleton.Instance.JahresabschlussForAccounting.Id;
				CalculatedValues.Add(value);
			}
		}

		/// <summary>
		/// Appends a document built from the default template for this mapping when no loaded
		/// document has both the mapping and its default id. It changes the list in place, and
		/// LoadAll later hands that list to LoadTargets. The lookup uses the unitOfWork field,
		/// which the UnitOfWork property has already created in LoadAll.
		/// </summary>
		private void LoadDefaults(WpModelUnitOfWork uow, IList<WpDocument> documents, int mappingSchema)
		{
			// Throws ArgumentOutOfRangeException for any mapping other than Debitoren, Kreditoren
			// or NotAssigned.
			Guid defId = GetDefaultDocumentIdByMapping(mappingSchema);
			if (!documents.Any(d => d.Mapping == mappingSchema && d.WpDefaultDocumentId == defId))
			{
				WpDefaultDocument defDoc =
					unitOfWork.WpDefaultDocuments.FirstOrDefault(dd => dd.Mapping == mappingSchema);
				WpDocument doc = DocumentPersistenceManager.GetWpDocument(defDoc, WpSingleton.Instance.JahresabschlussForAccounting);
				documents.Add(doc);
			}
		}

		public void LoadAll()
		{
			// Keeps the visible documents of the current Jahresabschluss, drops user-defined
			// documents with an empty name, and loads the named aggregate together with them.
			List<WpDocument> tmpWpDocuments =
				UnitOfWork.WpDocuments
					.WithAggregate("WithDefaultDocument")
					.Where(doc => doc.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id && doc.IsVisible && (doc.WpDefaultDocumentId != Interface.Constants.WpDefaultDocumentGuid.UserDefined || doc.Name != ""))
					.ToList();
			// These calls run before LoadTargets, so the three tabs get a root document even when
			// none was stored yet.
			LoadDefaults(UnitOfWork, tmpWpDocuments, GarlaLio.Interface.Constants.DocMappings.Debitoren);
			LoadDefaults(UnitOfWork, tmpWpDocuments, GarlaLio.Interface.Constants.DocMappings.Kreditoren);
			LoadDefaults(UnitOfWork, tmpWpDocuments, GarlaLio.Interface.Constants.DocMappings.NotAssigned);

			// Assignments have no Jahresabschluss of their own here, so each one is joined to its
			// account and filtered by the account's Jahresabschluss.
			List<AccountToWpDocumentAssignment> assignments = UnitOfWork.AccountToWpDocumentAssignments
				.Join(UnitOfWork.Accounts, a => a.Account.Id, ac => ac.Id, (a, ac) => new { a, ac })
				.Where(h => h.ac.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id)
				.Select(h => h.a).ToList();
			// Keeps only accounts without a SplitSuffix or with a RootAccount.
			LoadAccounts(UnitOfWork.Accounts.Where(a => a.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id && (a.SplitSuffix == null || a.RootAccount != null)).ToList());
			LoadCalculatedValues(UnitOfWork.CalculatedValues.Where(a => a.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id).ToList());
			LoadTargets(tmpWpDocuments);
			LoadAssignments(assignments);
		}

		/// <summary>
		/// With exactly one old account, that account is renamed in place and its split suffix is
		/// cleared. With several, each is removed and queued for deletion, and the new account
		/// takes the first one's Jahresabschluss and is added. With an empty list, nothing happens.
		/// </summary>
		public void MergeAccount(ItemViewModel newAccount, IList<ItemViewModel> oldAccounts)
		{
			if (newAccount == null || oldAccounts == null)
			{
				return;
			}

			if (oldAccounts.Count == 1)
			{
				ItemViewModel account = oldAccounts.First();
				account.Account.SplitSuffix = null;
				account.Name = newAccount.Name;
				account.RaiseAllPropertyChanged();
			}
			else if (oldAccounts.Count > 1)
			{
				foreach (ItemViewModel account in oldAccounts)
				{
					RemoveAccount(account);
				}

				// First() still works after the removals, because RemoveAccount changes the
				// repository and view collections but not the oldAccounts list.
				ItemViewModel account2 = oldAccounts.First();
				newAccount.Account.JahresabschlussId = account2.Account.JahresabschlussId;
				Accounts.Add(newAccount.Account);
				MainViewModel.ListItems.Add(newAccount);
			}
		}

		/// <summary>
		/// The original account leaves the tree and the list but stays in Accounts and is not
		/// queued for deletion. Each part gets the original's Jahresabschluss and points back to it
		/// through RootAccountId.
		/// </summary>
		public void SplitAccount(ItemViewModel account, IList<ItemViewModel> parts)
		{
			if (parts == null || parts.Count == 0)
			{
				return;
			}

			MainViewModel.RemoveItemFromTree(account);
			MainViewModel.ListItems.Remove(account);

			for (int i = 0; i < parts.Count; i++)
			{
				ItemViewModel viewModel = parts[i];
				viewModel.Account.JahresabschlussId = account.Account.JahresabschlussId;
				viewModel.Account.RootAccountId = account.Account.Id;
				Accounts.Add(viewModel.Account);
				MainViewModel.ListItems.Add(viewModel);
			}
		}

		public void RemoveAccount(ItemViewModel account)
		{
			MainViewModel.RemoveItemFromTree(account);
			MainViewModel.ListItems.Remove(account);
			Accounts.Remove(account.Account);
			// Deleting from the unit of work is deferred to SaveAll.
			deletedAccounts.Add(account.Account);
		}

		/// <summary>
		/// Unlike SaveAll, this commits at once, and the removed assignments stay in
		/// AccountToWpDocumentAssignments. A null list skips SaveChanges, but an empty list still
		/// calls it.
		/// </summary>
		public void RemoveAssignments(List<int> _mappings)
		{
			if (_mappings != null)
			{
				foreach (int mapping in _mappings)
				{
					foreach (AccountToWpDocumentAssignment awp in AccountToWpDocumentAssignments.Where(awp => awp.WpDocument.Mapping == mapping))
					{
						UnitOfWork.Remove(awp);
					}
				}
				UnitOfWork.SaveChanges();
			}
		}

		/// <summary>
		/// Commits immediately. The in-memory collections are not cleared and still hold the
		/// removed entities.
		/// </summary>
		public void RemoveAllAccountsAndAssignments()
		{
			foreach (AccountToWpDocumentAssignment assignment in AccountToWpDocumentAssignments)
			{
				UnitOfWork.Remove(assignment);
			}

			foreach (Account account in Accounts)
			{
				UnitOfWork.Remove(account);
			}

			foreach (CalculatedValue value in CalculatedValues)
			{
				UnitOfWork.Remove(value);
			}

			UnitOfWork.SaveChanges();
		}

		public bool IsDirty()
		{
			// Queued deletions count as dirty before any entity state is checked.
			if (deletedWpDocuments.Any() || deletedAccounts.Any() || AccountToWpDocumentAssignmentsRemoved.Any())
			{
				return true;
			}
			foreach (Account account in Accounts)
			{
				// Any state other than Default counts as a change, for example New for a split
				// part.
				if (account.EntityState != EntityState.Default)
				{
					return true;
				}
			}
			foreach (AccountToWpDocumentAssignment assignment in AccountToWpDocumentAssignments)
			{
				if (assignment.EntityState != EntityState.Default)
				{
					return true;
				}
			}
			foreach (WpDocument wpDocument in currentWpDocuments)
			{
				if (wpDocument.EntityState != EntityState.Default)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// All entities are attached, queued removals are applied, and one SaveChanges commits
		/// everything. Only after that are the pending-deletion collections cleared.
		/// </summary>
		public void SaveAll()
		{
			foreach (Account account in Accounts)
			{
				UnitOfWork.Attach(account);
			}
			foreach (CalculatedValue value in CalculatedValues)
			{
				UnitOfWork.Attach(value);
			}
			// An assignment that is back in the live collection with the same Id is taken off the
			// removed list. For example, an assignment that is removed and then re-added is kept,
			// not deleted.
			foreach (AccountToWpDocumentAssignment accountToWpDocumentAssignment in AccountToWpDocumentAssignments)
			{
				List<AccountToWpDocumentAssignment> list = (from a in AccountToWpDocumentAssignmentsRemoved
															where a.Id == accountToWpDocumentAssignment.Id
															select a).ToList();
				list.ForEach(delegate(AccountToWpDocumentAssignment a)
				{
					AccountToWpDocumentAssignmentsRemoved.Remove(a);
				});
			}
			foreach (AccountToWpDocumentAssignment assignment in AccountToWpDocumentAssignmentsRemoved)
			{
				UnitOfWork.Remove(assignment);
			}
			foreach (AccountToWpDocumentAssignment assignment in AccountToWpDocumentAssignments)
			{
				UnitOfWork.Attach(assignment);
			}
			foreach (WpDocument item in currentWpDocuments)
			{
				UnitOfWork.Attach(item);
			}
			foreach (WpDocument document in deletedWpDocuments)
			{
				// A document that was never saved is detached from its default document's
				// collection and from its parent before removal.
				if (document.EntityState == EntityState.New)
				{
					if (document.WpDefaultDocument != null)
					{
						document.WpDefaultDocument.WpDocuments.Remove(document);
					}

					if (document.ParentWpDocument != null)
					{
						document.ParentWpDocument = null;
					}
				}

				UnitOfWork.Remove(document);
				// The document also leaves currentWpDocuments, so later IsDirty and
				// GetAssignmentsFor calls no longer see it.
				currentWpDocuments.Remove(document);
			}
			foreach (Account account in deletedAccounts)
			{
				UnitOfWork.Remove(account);
				Accounts.Remove(account);
			}
			UnitOfWork.SaveChanges();
			AccountToWpDocumentAssignmentsRemoved.Clear();
			deletedAccounts.Clear();
			deletedWpDocuments.Clear();
		}

		public static Guid GetDefaultDocumentIdByMapping(int mapping)
		{
			switch (mapping)
			{
				case GarlaLio.Interface.Constants.DocMappings.Debitoren:
					return GarlaLio.Interface.Constants.WpDefaultDocumentGuid.AccountImportingDebitoren;
				case GarlaLio.Interface.Constants.DocMappings.Kreditoren:
					return GarlaLio.Interface.Constants.WpDefaultDocumentGuid.AccountImportingKreditoren;
				case GarlaLio.Interface.Constants.DocMappings.NotAssigned:
					return GarlaLio.Interface.Constants.WpDefaultDocumentGuid.AccountImportingNotAssigned;
				default:
					// Fires for any mapping without a default document id.
					throw new ArgumentOutOfRangeException("type");
			}
		}

		public WpDocument GetParent(WpDocument document)
		{
			// Returns null when no loaded document has the parent's id.
			return currentWpDocuments.FirstOrDefault(d => d.Id == document.ParentWpDocumentId);
		}

		public List<AccountToWpDocumentAssignment> GetAssignmentsFor(int mapping)
		{
			List<WpDocument> docsWithMapping = currentWpDocuments.Where(d => d.Mapping == mapping).ToList();
			// An assignment matches a document by object reference or by WpDocumentId, so both
			// assignments linked through the navigation property and those carrying only the id
			// are found.
			return AccountToWpDocumentAssignments
				.Where(accToDoc => docsWithMapping.Any(d => accToDoc.WpDocument == d || accToDoc.WpDocumentId == d.Id))
				.ToList();
		}

		public WpDocument CreateWpDocument(WpDocument parent, int mapping)
		{
			// The new child joins currentWpDocuments, so SaveAll attaches it and IsDirty sees it.
			// It is not added to any target item tab.
			WpDocument document = DocumentPersistenceManager.CreateUserDefinedChild(parent, true);
			document.Mapping = mapping;
			currentWpDocuments.Add(document);
			return document;
		}

		public void DeleteWpDocument(WpDocument document)
		{
			// Descendants are queued recursively before the document itself. Nothing leaves
			// currentWpDocuments until SaveAll.
			foreach (WpDocument child in currentWpDocuments.Where(d => d.ParentWpDocumentId == document.Id))
			{
				DeleteWpDocument(child);
			}
			deletedWpDocuments.Add(document);
		}

		private void AccountToWpDocumentAssignments_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Remove actions are handled. Clear raises Reset, so LoadAssignments' Clear
			// records nothing.
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (object obj in e.OldItems)
				{
					AccountToWpDocumentAssignment assignment = obj as AccountToWpDocumentAssignment;
					// New assignments are skipped, and a repeated Id is added only once.
					if (assignment != null && assignment.EntityState != EntityState.New)
					{
						if (!AccountToWpDocumentAssignmentsRemoved.Any(a => a.Id == assignment.Id))
						{
							AccountToWpDocumentAssignmentsRemoved.Add(assignment);
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the document tree depth first. A row is added when the document has a non-zero
		/// mapping or a direct child has the tab's mapping. Children with mapping 0 or the tab's
		/// mapping are visited in Position order, using this row's Id as their ParentId. For
		/// example, an item with mapping 0 whose child has the tab's mapping still gets a row.
		/// </summary>
		private void AddRootItemsRows(IEnumerable<WpDocument> items, Guid rootId, ObservableCollection<TargetItem> targetItems, int mapping)
		{
			foreach (WpDocument item in items)
			{
				TargetItem targetItem = new TargetItem { ParentId = rootId, WpDocument = item};

				List<WpDocument> subItems = currentWpDocuments.Where(doc =>
						doc.ParentWpDocumentId == item.Id && (doc.MappingOrDefault == 0 || doc.MappingOrDefault == mapping))
						.OrderBy(dd => dd.Position)
						.ToList();
				if (item.MappingOrDefault != 0 || subItems.Any(si => si.MappingOrDefault == mapping))
				{
					targetItems.Add(targetItem);
				}
				if (subItems.Any())
				{
					AddRootItemsRows(subItems, targetItem.Id, targetItems, mapping);
				}
			}
		}

		private void LoadAssignments(List<AccountToWpDocumentAssignment> assignments)
		{
			AccountToWpDocumentAssignmentsRemoved.Clear();
			AccountToWpDocumentAssignments.Clear();
			assignments.ForEach(AccountToWpDocumentAssignments.Add);
		}

		/// <summary>
		/// Root rows are the direct children of the MenuV document that have this tab's mapping,
		/// excluding the Sollvorgaben and Haftungsverhaeltnisse defaults. Each tab passes its own
		/// root id through the bilanzAktivRootId parameter.
		/// </summary>
		private void LoadTargetItems(ObservableCollection<TargetItem> targetItems, Guid bilanzAktivRootId, int mapping)
		{
			targetItems.Clear();

			WpDocument menuV = currentWpDocuments.FirstOrDefault(d => d.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.MenuV);

			List<WpDocument> list = currentWpDocuments.Where(doc =>
					doc.WpDefaultDocumentId != Interface.Constants.WpDefaultDocumentGuid.Sollvorgaben &&
					doc.WpDefaultDocumentId != Interface.Constants.WpDefaultDocumentGuid.Haftungsverhaeltnisse &&
					doc.ParentWpDocumentId == menuV.Id && doc.MappingOrDefault == mapping).ToList();

			AddRootItemsRows(list, bilanzAktivRootId, targetItems, mapping);
		}

		private void LoadTargets(List<WpDocument> wpDocuments)
		{
			// The list must be set first, because LoadTargetItems and AddRootItemsRows read it.
			this.currentWpDocuments = wpDocuments;
			LoadTargetItems(TargetItemsForTabBilanzAktiv, TreeRootId.BilanzAktivRootId, GarlaLio.Interface.Constants.DocMappings.BilanzAktiv);
			LoadTargetItems(TargetItemsForTabBilanzPassiv, TreeRootId.BilanzPassivRootId, GarlaLio.Interface.Constants.DocMappings.BilanzPassiv);
			LoadTargetItems(TargetItemsForTabGuV, TreeRootId.GuVRootId, GarlaLio.Interface.Constants.DocMappings.GuV);
			LoadTargetItems(TargetItemsForTabDebitoren, TreeRootId.DebitorenRootId, GarlaLio.Interface.Constants.DocMappings.Debitoren);
			LoadTargetItems(TargetItemsForTabKreditoren, TreeRootId.KreditorenRootId, GarlaLio.Interface.Constants.DocMappings.Kreditoren);
			LoadTargetItems(TargetItemsForTabNotAssigned, TreeRootId.NotAssignedRootId, GarlaLio.Interface.Constants.DocMappings.NotAssigned);
			LoadTargetItems(TargetItemsForTabDavonVermerke, TreeRootId.DavonVermerkeRootId, GarlaLio.Interface.Constants.DocMappings.DavonVermerke);
		}

		#endregion
	}
}
