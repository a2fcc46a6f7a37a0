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
	public partial class AuftragsplanungPage : GarlaLio.Documents.AuftragsPlanung.View.AuftragsPlanungMain
	{
		// The checklist tab (AuftragsPlanungTab2, header "Checkliste") is the second tab of PlanningTabs.
		private const int TabIndexChecklisten = 1;

		public AuftragsplanungPage() : base()
		{
			var doc = WpDocument;
			// A document tied to the default planning document is replaced by the default document
			// loaded from the database before the view model is built. The page is created before
			// its WpDocument is assigned (MainWindow.LoadDocument), so a missing document is the
			// planning document of the open year-end too.
			if (doc == null || doc.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.Auftragsplanung)
			{
				using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
				{
					doc = db.WpDocuments.FirstOrDefault(d => d.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.Auftragsplanung && d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
				}
			}
			var auftragsplanungMainVM = new AuftragsPlanungMainViewModel(doc);
			this.ContentWindow = auftragsplanungMainVM;
			this.DataContext = auftragsplanungMainVM;
		}

		public override bool CanPageBeOpened()
		{
			using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				// The active (not archived) audit team of the open year-end is read through this context, which is
				// disposed right after the check.
				if (!db.PruefungsTeamMitglieders.Any(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && !x.IsArchived))
				{
					SynMessageBox.Show(Res.AuftragsPlanungAbgeschlossen, Res.AuftragsPlanungAbgeschlossen_Titel, MessageBoxButton.OK, SynMessageBoxIcons.Question);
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
				auftragsplanungVM.LoadData();
			}
		}

		// The checklist view asks whether its signature is in use; nothing in the build tells, so it
		// counts as not used (the view then hides it, as when no page is set).
		public bool IsUsed(global::GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature signature)
		{
			return false;
		}

		public List<WpBasicPage> ActivePages()
		{
			List<WpBasicPage> result = new List<WpBasicPage>();
			foreach (var page in Pages)
			{
				var vm = (page as WpBasicPageWrapper)?.ContentWindow as WpTabViewModel;
				if (vm != null)
				{
					if (vm.IsEnabled)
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
						savePages = pages.ElementAt(i).PageChanges.IsDirty();
					}
				}
				DelayedNotifyPropertyChanged(() => IsMainPageFinished);
				DelayedNotifyPropertyChanged(() => IsMainPageApproved);
			}
			if (savePages)
			{
				SaveAll();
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
			result.ParentPage = this;
			return result;
		}
	}

	/// <summary>
	/// Wrapper of the planning tab (tab 0) of an AuftragsplanungPage, made by CreateTabWrapper.
	/// </summary>
	public class WpAuftragsplanungPageWrapper : WpBasicPageWrapper
	{
	}

	/// <summary>
	/// Wrapper of a document tab (every tab after the first) of an AuftragsplanungPage.
	/// </summary>
	public class WpDocumentPageWrapper : WpBasicPageWrapper
	{
	}
}
