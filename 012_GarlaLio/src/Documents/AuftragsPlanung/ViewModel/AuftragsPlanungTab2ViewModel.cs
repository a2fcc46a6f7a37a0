using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using GarlaLio.Documents.AuftragsPlanung.View;
using GarlaLio.Models;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
	/// <summary>
	/// Checklist tab of the order-planning document; it is enabled only once the first tab is
	/// finished and approved.
	/// </summary>
	public partial class AuftragsPlanungTab2ViewModel : WpTabViewModel
	{
		#region DataMembers

		private AuftragsPlanungRepository _repository;
		private AuftragsPlanungTab1ViewModel _tab1;
		private WpTree _tree;

		internal Action<bool> CanBeFinishedChanged;

		/// <summary>The tab view's scrollbar settings (set here, read by nothing else).</summary>
		public bool ScrollbarsAlwaysVisible { get; set; }
		public bool HorizontalScrollbarVisible { get; set; }

		/// <summary>Set by AuftragsPlanungMainViewModel when the first tab changes; read by nothing else.</summary>
		public string Key { get; set; }

		/// <summary>Set from the planning document's finished and approved state; read by nothing else.</summary>
		public bool IsFinishedAndApproved { get; set; }

		/// <summary>Raised after the tab is saved; nothing subscribes yet.</summary>
		public event Action<WpViewModel> ContentSaved;
		protected void OnContentSaved(WpViewModel sender)
		{
			ContentSaved?.Invoke(sender);
		}

		/// <summary>Raised with the tab's print orientation after saving and state updates; nothing subscribes yet.</summary>
		public event Action<WpViewModel, PageOrientation> AllowedPageOrientationChanged;
		protected void OnAllowedPageOrientationChanged(WpViewModel sender, PageOrientation orientation)
		{
			AllowedPageOrientationChanged?.Invoke(sender, orientation);
		}

		/// <summary>Raised when IsFinishedAndApproved was updated; nothing subscribes yet.</summary>
		public event Action<WpViewModel> IsFinishedAndApprovedChanged;
		protected void OnIsFinishedAndApprovedChanged(WpViewModel sender)
		{
			IsFinishedAndApprovedChanged?.Invoke(sender);
		}

		/// <summary>Called by the view when it gets this view model; nothing in the build shows more to do then.</summary>
		public void OnLoaded()
		{
		}

		#endregion

		#region Construction

		public AuftragsPlanungTab2ViewModel(AuftragsPlanungRepository repository, AuftragsPlanungTab1ViewModel tab1)
			: base(repository.Document, repository.Tab2Formalfeld)
		{
			ScrollbarsAlwaysVisible = true;
			HorizontalScrollbarVisible = PageOrientation.Portrait == PrintOptions.Orientation ? true : false;
			_tab1 = tab1;
			_repository = repository;
			DisplayName = "Checkliste";
			ReloadRootItems();

			UpdateCanBeFinished();
			UpdateIsFinishedAndApproved();
		}

		/// <summary>
		/// Läd alle Tree-Items (und die Abhängigkeiten) aus der DB neu.
		/// </summary>
		public void ReloadRootItems()
		{
			if (_repository != null)
			{
				//Alle RootItems neu laden
				_tree = new WpTree(WpTreeType.AuftragsPlanungMenu, _repository.TreeRepository);
				_tree.LoadAuftragsplanungTree();

				// Filtering is applied per category's children and then to the root list, because
				// each collection has its own default view.
				foreach(var c in _tree.FindAllTreeItems<MenuVCategoryViewModel>())
				{
					c.Init(_repository);
					FilterForSpecialItems(c.Children);
				}

				FilterForSpecialItems(_tree.Roots);

				foreach(var item in _tree.FindAllTreeItems<MenuVItemViewModel>())
				{
					item.Repository = _repository;
				}
				// The tree object is replaced on reload, so bindings must be told that RootItems
				// now points at a new collection.
				OnPropertyChanged(nameof(RootItems));
			}
		}

		#endregion

		#region Properties

		public ObservableCollection<MinoTia.Algorithm.ITreeItem> RootItems
		{
			get
			{
				return _tree?.Roots;
			}
		}

		public List<TeamMemberViewModel> TeamMembers
		{
			get => _repository.TeamMembers;
		}

		/// <summary>Tab 2 has changes when its form field has (AuftragsPlanungRepository.IsTab2Dirty).</summary>
		public override bool IsDirty => _repository.IsTab2Dirty;

		public override bool IsEnabled
		{
			get
			{
				if (_tab1 != null)
				{
					return _tab1.IsFinished() && _tab1.IsApproved();
				}
				return false;
			}
		}

		#endregion

		#region Methods

		private void FilterForSpecialItems(ObservableCollection<MinoTia.Algorithm.ITreeItem> rootItems)
		{
			var cvListItems = CollectionViewSource.GetDefaultView(rootItems);
			// The filter acts on the shared default view, so every binding to this collection
			// hides button and text entries while the underlying collection keeps them.
			cvListItems.Filter = se => !(se is ButtonViewModel) && !(se is TextViewModel);
		}

		/// <summary>
		/// Methode prüft, ob der "Fertig Stellen"-Button angezeigt wird.
		/// </summary>
		public void UpdateCanBeFinished()
		{
			Signature.CanBeFinished = _repository.MainPage.IsLagerOrRolle;
		}

		/// <summary>
		/// Methode prüft, ob die Checkliste vollständig ausgefüllt ist.
		/// </summary>
		/// <returns>true, falls Checkliste vollständig ausgefüllt ist</returns>
		public bool CheckCanBeFinished(List<string> openTasks)
		{
			var categories = _tree.FindAllTreeItems<MenuVCategoryViewModel>().OfType<MenuVCategoryViewModel>().ToList();
			var resultAllCategoriesComplete = categories.All(c => c.CanBeFinished);
			// Only items whose parent is a category found in the tree are checked; items hanging
			// directly under other nodes are ignored.
			var itemCheckboxes = _tree.FindAllTreeItems<MenuVItemViewModel>().Where(c => categories.Contains(c.Parent)).ToList();

			// A point counts as faulty when it has a picture and is explicitly unchecked, or when
			// any answer is selected; an unset (null) check does not count.
			var resultAnyCheckboxNotChecked = itemCheckboxes.Any(t => (t.HasPicture && t.IsChecked != null && t.IsChecked == false) || !t.SelectedAnswers.IsNullOrEmpty());
			// Comments are only examined when no checkbox or answer already marked a fault, so the
			// result is the same either way.
			if (!resultAnyCheckboxNotChecked) {
				resultAnyCheckboxNotChecked = itemCheckboxes.Any(t => !t.AnswerComment.IsNullOrWhiteSpace());
			}

			if (!resultAllCategoriesComplete)
			{
				openTasks.Add("Es sind nicht alle Pflichtfeld der Checkliste ausgefüllt.");
			}

			if (resultAnyCheckboxNotChecked)
			{
				openTasks.Add("Mindestens ein Punkt der Checkliste ist fehlerhaft.");
			}

			// Both messages can be added in one call, but the checklist is finishable only when
			// all categories are complete and nothing is faulty.
			if (resultAllCategoriesComplete)
			{
				return !resultAnyCheckboxNotChecked;
			}

			return false; //Kann nicht fertig sein.
		}

		protected override void OnSave(WpViewModel sender)
		{
			// Changes are committed before the document refreshes its version and page
			// orientation, so those read the saved state.
			using (var dbfw = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				_repository.AttachTab2(dbfw);
				dbfw.SaveChanges();
			}

			OnContentSaved(this);
			_repository.MainPage.UpdateCurrentVersion();
			OnAllowedPageOrientationChanged(this, PrintOptions.Orientation);
		}

		public override void UpdateIsFinishedAndApproved()
		{
			IsFinishedAndApproved = _repository.MainPage.CheckIsFinishedAndApproved();
			OnIsFinishedAndApprovedChanged(this);
			_repository.MainPage.UpdateSignatures();
			_repository.MainPage.UpdateCurrentVersion();
			OnAllowedPageOrientationChanged(this, PrintOptions.Orientation);
		}
        #endregion
    }
}
