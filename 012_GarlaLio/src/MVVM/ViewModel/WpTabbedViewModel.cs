/*
 * Combines tab view models into one tabbed page. The Tabs collection hooks the finished and
 * approved events of tabs that are added and unhooks tabs that are removed, so a change in any tab
 * re-raises this model's notifications. The page counts as finished or approved only when every
 * visible tab is. Selection accepts only visible tabs within range.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Collections.Specialized;

namespace GarlaLio.MVVM.ViewModel
{

	public abstract partial class WpTabbedViewModel : WpViewModel
	{
		public WpTabbedViewModel(WpDocument document) : base(document, null)
		{
			// Tabs is already created by its property initializer, so each tab added later is
			// wired up through this handler.
			Tabs.CollectionChanged += OnTabsChanged;
		}

		private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (var item in e.OldItems)
				{
					var tab = (WpViewModel)item;
					tab.IsFinishedChanged -= OnTabIsFinishedChanged;
					tab.IsApprovedChanged -= OnTabIsApprovedChanged;
				}
			}
			if (e.NewItems != null)
			{
				foreach (var item in e.NewItems)
				{
					var tab = (WpViewModel)item;
					tab.IsFinishedChanged += OnTabIsFinishedChanged;
					tab.IsApprovedChanged += OnTabIsApprovedChanged;
				}
			}
			// Den Tab-Update Event auslösen
			OnPropertyChanged(nameof(Tabs));
		}

		private void OnTabIsFinishedChanged(WpViewModel sender, bool args)
		{
			NotityIsFinishChanged();
			UpdateIsFinishedAndApproved();
		}

		private void OnTabIsApprovedChanged(WpViewModel sender, bool args)
		{
			NotityIsApprovedChanged();
			UpdateIsFinishedAndApproved();
		}

		public override bool IsFinished()
		{
			// Hidden tabs count as finished, and an empty Tabs collection yields true because All
			// is vacuously satisfied.
			return Tabs.All(t => !t.IsVisible || t.IsFinished());
		}

		public override bool IsApproved()
		{
			return Tabs.All(t => !t.IsVisible || t.IsApproved());
		}

		private int _selectedIndex;
		public int SelectedIndex
		{
			get => _selectedIndex;
			set
			{
				if (_selectedIndex != value)
				{
					// A target that is out of range or hidden is ignored, so the selection and its
					// notifications stay unchanged.
					if (value < Tabs.Count && value >= 0)
					{
						if (Tabs[value].IsVisible)
						{
							_selectedIndex = value;
							OnPropertyChanged(nameof(SelectedIndex));
							OnPropertyChanged(nameof(HasNextPage));
							OnPropertyChanged(nameof(SelectedTab));
							// Den Tab Changed Event auslösen
							OnPropertyChanged(nameof(Tabs));
						}
					}
				}
			}
		}

		public ObservableCollection<WpTabViewModel> Tabs { get; } = new ObservableCollection<WpTabViewModel>();

		public WpTabViewModel SelectedTab
		{
			get
			{
				return (SelectedIndex < Tabs.Count && SelectedIndex >= 0) ? Tabs[SelectedIndex] : null;
			}
		}

		public bool HasNextPage
		{
			// Only the next tab is checked, so a hidden next tab yields false even if a later tab
			// is visible.
			get { return (SelectedIndex < Tabs.Count - 1) ? Tabs[SelectedIndex + 1].IsVisible : false; }
		}

		protected override void OnSave(WpViewModel sender)
		{
			// The selected tab's page is saved before the OnMainSave hook runs.
			SelectedTab.SavePage();
			OnMainSave(this);
		}

		protected virtual void OnMainSave(WpTabbedViewModel sender)
		{ }
	}
}
