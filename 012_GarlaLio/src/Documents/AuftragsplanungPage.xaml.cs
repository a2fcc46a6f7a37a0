using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents
{
	public class AuftragsplanungPage : GarlaLio.Documents.AuftragsPlanung.View.AuftragsPlanungMain
	{
		private bool isLoading;
		public AuftragsplanungPage() : base()
		{
			var doc = ProvideWpDocumentBusinessObject();
			// A document tied to the default planning document is replaced by the default document
			// loaded from the database before the view model is built.
			if (doc.IsRelatedWpDocument(Interface.Constants.WpDefaultDocumentGuid.Auftragsplanung))
			{
				using (var db = new WpSoftDatabase(DbContextOptionsBuilder()))
				{
					doc = db.GetDefaultDocument(Interface.Constants.WpDefaultDocumentGuid.Auftragsplanung);
				}
			}
			var auftragsplanungMainVM = new AuftragsPlanungMainViewModel(doc);
			this.DataContext = auftragsplanungMainVM;
			this.WpDataContext = auftragsplanungMainVM;
		}

		public void StartLoading()
		{
			Loader.Visibility = Visibility.Visible;
			isLoading = true;
		}

		public void EndLoading()
		{
			// Only the first EndLoading after StartLoading does anything. Repeated calls are
			// ignored.
			if (isLoading)
			{
				NotifyPropertyChanging();
				isLoading = false;
				Loader.Visibility = Visibility.Collapsed;
				foreach (var page in ActivePages())
				{
					var vm = (page as WpBasicPage).WpDataContext as WpTabViewModel;
					if (vm != null)
					{
						vm.ReloadView();
					}
				}
				// These are raised after the tabs reload so the bindings read the refreshed state.
				DelayedNotifyPropertyChanged(() => IsMainPageFinished);
				DelayedNotifyPropertyChanged(() => IsMainPageApproved);
			}
		}

		public override bool CanPageBeOpened()
		{
			using (WpSoftDatabase db = new WpSoftDatabase(DbContextOptionsBuilder()))
			{
				// The person is attached to this context so Team() can query through it. The
				// context is disposed right after the check.
				db.AttachUnchanged(ViewModelPerson);
				if (!ViewModelPerson.Team().Any())
				{
					SynMessageBox.Show(Texts.WpSoftTexts.AuftragsPlanungAbgeschlossen, Texts.WpSoftTexts.AuftragsPlanungAbgeschlossen_Titel, SynMessageBox.HelpButton.None, SynMessageBoxIcons.Question);
					return false;
				}
			}
			return base.CanPageBeOpened();
		}

		public override void LoadPage()
		{
			base.LoadPage();
			var auftragsplanungVM = DataContext as AuftragsPlanungMainViewModel;
			if (auftragsplanungVM != null)
			{
				auftragsplanungVM.ReloadView();
			}
		}

		public List<WpBasicPage> ActivePages()
		{
			List<WpBasicPage> result = new List<WpBasicPage>();
			foreach (var page in Pages)
			{
				var vm = (page as WpBasicPage).WpDataContext as WpTabViewModel;
				if (vm != null)
				{
					if (vm.TabEnabled)
					{
						result.Add(page);
					}
				}
			}
			return result;
		}

		public override void SavePage()
		{
			var savePages = true;
			var auftragsplanungVM = DataContext as AuftragsPlanungMainViewModel;
			if (auftragsplanungVM != null)
			{
				var pages = ActivePages();
				// The selected index is compared against the enabled tabs only. From the checklist
				// tabs onward, that page's PageChanges flag decides whether anything is saved.
				// Other tabs, or an index past the enabled pages, always save.
				var i = PlanningTabs.SelectedIndex;
				if (i >= TabIndexChecklisten)
				{
					if (i < pages.Count)
					{
						savePages = ((dynamic)pages.ElementAt(i)).PageChanges;
					}
				}
				DelayedNotifyPropertyChanged(() => IsMainPageFinished);
				DelayedNotifyPropertyChanged(() => IsMainPageApproved);
			}
			if (savePages)
			{
				RecursiveSavePages();
			}
		}



		protected override MVVM.View.WpBasicPageWrapper CreateTabWrapper(MVVM.View.WpBasicPageWrapper sender, int tabIndex, TabItem tabItem)
		{
			WpBasicPageWrapper result;
			// Tab 0 gets the planning wrapper. Every other tab gets the document wrapper.
			if (tabIndex == 0)
			{
				result = new WpAuftragsplanungPageWrapper();
			}
			else
			{
				result = new WpDocumentPageWrapper();
			}
			result.Page = this;
			return result;
		}
	}
}
