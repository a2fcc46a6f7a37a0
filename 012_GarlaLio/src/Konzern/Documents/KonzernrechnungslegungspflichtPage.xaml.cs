/*
 * Checks that a current Mandant and Jahresabschluss exist before the page opens, and tracks the
 * named subsidiaries entered in an embedded SubsidiaryGenerator. On save, it switches the year's
 * other workflow documents of the Konzern mapping on or off. InitPage hooks every SynRadioCheckBox
 * and records a snapshot of the subsidiary names. IsPageDirty compares that snapshot with the live
 * list, and SavePage takes a fresh snapshot after writing. UpdateVisibility and CheckCanBeFinished
 * apply the same rule: the subsidiary option needs at least one named subsidiary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using LinqToDB;
using MinoTia;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Interface.Constants;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents
{
	public partial class KonzernrechnungslegungspflichtPage : KonzernBasicPage
	{
		/// <summary>
		/// Comma-joined subsidiary names captured at init and after each save; IsPageDirty compares
		/// the live list against this value.
		/// </summary>
		private string _rechtsform = String.Empty;

		public KonzernrechnungslegungspflichtPage()
		{
			InitializeComponent();
		}

		#region Logging

		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		public override bool CanPageBeOpened()
		{
			// Messages are collected so one dialog reports every missing prerequisite at once.
			StringBuilder NotAllowed = new StringBuilder();

			if (WpSingleton.Instance.CurrentMandant == null)
			{
				NotAllowed.Append(StringsKo.messageAkteNichtGefunden);
			}

			// A null Mandant also matches here through the null-conditional, so in that case both
			// messages are appended.
			if (WpSingleton.Instance.CurrentJahresabschluss == null ||
			    WpSingleton.Instance.CurrentMandant?.Jahresabschluesse == null ||
			    WpSingleton.Instance.CurrentMandant.Jahresabschluesse.Count == 0)
			{
				NotAllowed.Append(StringsKo.messageJahresabschlussNichtGefunden);
			}

			if (NotAllowed.Length > 0)
			{
				// The closing text is added only when at least one prerequisite message is
				// present.
				NotAllowed.Append(StringsKo.ZuVieleKommentare);
				SynMessageBoxResult result = SynMessageBox.Show(NotAllowed.ToString(), StringsKo.messageFehler, MessageBoxButton.OK, SynMessageBoxIcons.Error);
				return false;
			}

			return true;
		}

		public override void InitPage()
		{
			base.InitPage();

			// Each SynRadioCheckBox in the logical tree gets the same change handler,
			// Cb_ValueChanged.
			foreach (var radioButton in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
			{
				radioButton.ValueChanged += Cb_ValueChanged;
			}

			// Records the baseline that IsPageDirty compares against.
			SetRechtsform();
		}

		private void SetRechtsform()
		{
			if (this.SubsidiaryGeneratorViewModel != null )
			{
				_rechtsform = GetRechtsform();
			}
		}

		private string GetRechtsform()
		{
			if (this.SubsidiaryGeneratorViewModel != null )
			{
				// Null or empty names are dropped before joining; names "A", "", "B" give "A, B".
				return string.Join(", ",
				                   this.SubsidiaryGeneratorViewModel.Subsidiaries.Where(ce => !string.IsNullOrEmpty(ce.Name))
				                       .Select(ce => (ce.Name)));
			}

			return string.Empty;
		}

		public override bool IsPageDirty
		{
			get
			{
				bool isDirty = base.IsPageDirty;
				// A changed list marks the page dirty only while the subsidiary option is checked;
				// the ordinal comparison counts a reorder or a case change as a change.
				if (!isDirty && subsidiaryOptionCheckBox.IsChecked &&
				    !string.Equals(_rechtsform, GetRechtsform(), StringComparison.Ordinal))
				{
					isDirty = true;
				}

				return isDirty;
			}
			set => base.IsPageDirty = value;
		}

		private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Marking the press handled keeps it from reaching the controls under the border, so
			// they cannot be changed from here; the dialog is shown instead.
			e.Handled = true;
			SynMessageBoxResult test = SynMessageBox.Show(StringsKo.messageKeineAenderungHelpdocger,
			                                              StringsKo.messageKeineAenderungHelpdocger,
			                                              MessageBoxButton.OK, SynMessageBoxIcons.Information);
		}

		protected override void UpdateVisibility()
		{
			// A locked year hides both panels regardless of the selected option.
			if (WpSingleton.Instance.CurrentJahresabschluss.IsLocked == false)
			{
				// The consolidated option shows the panels outright; the subsidiary option needs
				// at least one subsidiary with a non-empty name.
				if (consolidatedOptionCheckBox.IsChecked == true ||
				    (subsidiaryOptionCheckBox.IsChecked == true && this.SubsidiaryGeneratorViewModel != null && this.SubsidiaryGeneratorViewModel.Subsidiaries.Any(ce => !string.IsNullOrEmpty(ce.Name))))
				{
					subsidiaryGroupBox.Visibility = Visibility.Visible;
					resultPanel.Visibility = Visibility.Visible;
				}
				else
				{
					subsidiaryGroupBox.Visibility = Visibility.Hidden;
					resultPanel.Visibility = Visibility.Hidden;
				}
			}
			else
			{
				subsidiaryGroupBox.Visibility = Visibility.Hidden;
				resultPanel.Visibility = Visibility.Hidden;
			}

			// Runs in every branch, after the visibility has been set.
			documentSignature.RefreshMembers();
		}

		SubsidiaryGeneratorViewModel _subsidiaryGeneratorViewModel = null;

		public SubsidiaryGeneratorViewModel SubsidiaryGeneratorViewModel
		{
			get
			{
				// Looked up lazily from the first SubsidiaryGenerator's DataContext and cached
				// once found; while none is found, null is returned and the search repeats on the
				// next access.
				if (_subsidiaryGeneratorViewModel == null)
				{
					var sub = UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this).FirstOrDefault();
					if (sub != null)
					{
						this._subsidiaryGeneratorViewModel = sub.DataContext as SubsidiaryGeneratorViewModel;
					}
				}

				return _subsidiaryGeneratorViewModel;
			}
		}

		public override bool CheckCanBeFinished()
		{
			// The base return value is ignored; the result comes from documentSignature's open
			// tasks, which this check may add to.
			base.CheckCanBeFinished();

			if (WpSingleton.Instance.CurrentJahresabschluss.IsLocked == false && subsidiaryOptionCheckBox.IsChecked &&
			    this.SubsidiaryGeneratorViewModel != null &&
			    this.SubsidiaryGeneratorViewModel.Subsidiaries.Count(ce => !string.IsNullOrEmpty(ce.Name)) < 1)
			{
				documentSignature.AddOpenTask(StringsKo.messageKeineTochtergesellschaft);
			}

			return !documentSignature.HasOpenTasks;
		}

		public override void SavePage()
		{
			using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				// Decides the new state: matched documents get IsEnabled = !isLocked.
				Boolean isLocked = true;

				List<WpDocument> list = null;
				// Consolidated checked: enabled workflow documents of the current year in the
				// Konzern mapping, except five fixed default documents, are selected and then
				// disabled.
				if (consolidatedOptionCheckBox.IsChecked)
				{
					ITable<WpDocument> wpDocuments = db.WpDocuments;
					IQueryable<WpDocument> wpDocumentsQuery = wpDocuments.LoadWith(e => e.WpDefaultDocument);
					list = (from wpDocument in wpDocumentsQuery
					        where wpDocument.WpDefaultDocument.IsWorkflowItem &&
					              wpDocument.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
					              wpDocument.Mapping == GarlaLio.Models.Entities.MappingSchema.KonzernModul &&
					              wpDocument.IsEnabled &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.MenuI &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.PruefungsTeam &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.Firma &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.AnsprechPartner &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht
					        select wpDocument).ToList();
				}
				else
				{
					ITable<WpDocument> wpDocuments = db.WpDocuments;
					IQueryable<WpDocument> wpDocumentsQuery = wpDocuments.LoadWith(e => e.WpDefaultDocument);
					// Same filter but for disabled documents, which are then re-enabled because
					// isLocked becomes false.
					list = (from wpDocument in wpDocumentsQuery
					        where wpDocument.WpDefaultDocument.IsWorkflowItem &&
					              wpDocument.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
					              wpDocument.Mapping == GarlaLio.Models.Entities.MappingSchema.KonzernModul &&
					              !wpDocument.IsEnabled &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.MenuI &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.PruefungsTeam &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.Firma &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.AnsprechPartner &&
					              wpDocument.WpDefaultDocumentId != WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht
					        select wpDocument).ToList();
					isLocked = false;
				}

				// The commit and the reload of the year run only when at least one document
				// matched; the page values below are saved either way.
				if (list?.Count() > 0)
				{
					foreach (WpDocument item in list)
					{
						item.IsEnabled = !isLocked;
						db.Update(item);
					}

					db.CommitTransaction();
					// The year is re-read from the database so the singleton holds the state after
					// the commit.
					WpSingleton.Instance.CurrentJahresabschluss = db.Jahresabschlusses.Find(WpSingleton.Instance.CurrentJahresabschluss.Id);
				}
			}

			// Page values are saved even when no document matched.
			base.SavePage();

			// A new snapshot makes IsPageDirty report clean until the subsidiary list changes
			// again.
			SetRechtsform();
		}
	}
}
