/*
 * Runs a WPF document page in the group-audit area. The page fills two subsidiary selectors,
 * decides from a set of checkboxes whether the document may be finished, and, on save, stores a
 * derived signature state for a related document. LoadAllSubsidiaries fetches subsidiaries from
 * another page's stored data, keeps those with a category, sorts them by category and hands the
 * list to every SubsidiarySelector's view model. InitPage attaches Cb_ValueChanged to every
 * SynRadioCheckBox after the base setup. SavePage saves through the base first and then writes its
 * flag through a separate database context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;

namespace GarlaLio.Konzern.Documents
{
	public partial class TeilbereichsprueferPage : KonzernBasicPage
	{
		/// <summary>
		/// View models of the significant and non-significant selectors, taken from each control's
		/// DataContext the first time the matching getter finds one and kept afterwards.
		/// </summary>
		private SubsidiarySelectorViewModel bedeutsamHelper;
		private SubsidiarySelectorViewModel nichtbedeutsamHelper;

		public TeilbereichsprueferPage()
		{
			InitializeComponent();
		}
		
		
		protected override bool ShowConsolidationImpacts
		{
			get
			{
				return true;
			}
		}

		protected override string RelevantConsolidationStep
		{
			get
			{
				// The description of the document type TeilbereichsprueferReview exists nowhere in the
				// program, so, as in the base, no step is named.
				return null;
			}
		}

		/// <summary>
		/// True when any entry in the significant selector's AllSelections is checked.
		/// </summary>
		private bool IsBedeutsam
		{
			get
			{
				if (bedeutsamHelper == null && this.SignificantSelector.DataContext != null)
				{
					var tmpBedeutsam = (this.SignificantSelector.DataContext as SubsidiarySelectorViewModel);
					if (tmpBedeutsam != null)
					{
						bedeutsamHelper = tmpBedeutsam;
					}
				}

				return bedeutsamHelper.AllSelections.Any(t => t.IsChecked == true);
			}
		}

		/// <summary>
		/// Same as IsBedeutsam for the non-significant selector, but returns false while no view
		/// model could be obtained.
		/// </summary>
		private bool IsNichtBedeutsam
		{
			get
			{
				if (nichtbedeutsamHelper == null && this.NonSignificantSelector.DataContext != null)
				{
					var tmpNichtBedeutsam = (this.NonSignificantSelector.DataContext as SubsidiarySelectorViewModel);
					if (tmpNichtBedeutsam != null)
					{
						nichtbedeutsamHelper = tmpNichtBedeutsam;
					}
				}

				if (nichtbedeutsamHelper != null)
				{
					return nichtbedeutsamHelper.AllSelections.Any(t => t.IsChecked == true);
				}
				else
				{
					return false;
				}
			}
		}

		protected override void LoadAllSubsidiaries()
		{
			this._allSubsidiaries.Clear();
			// Subsidiaries are read from the "PruefungJahresabschluesseKonzernUPage" data under
			// the segment-auditor id and copied into new objects holding only name, category and
			// cash-flow flag.
			foreach (Subsidiary subsidiary in Result.GetAvailableSubsidiariesOnWpBasicPage("PruefungJahresabschluesseKonzernUPage", this, WpPersistenceId.SegmentAuditor))
			{
				var subsidiaryName = subsidiary.Name;
				var subsidiaryTyp = subsidiary.Category;
				var subsidiaryHasCF = subsidiary.HasCashflow;
				// The category is an enum value of the stored subsidiary: there is no categories table to look it up in.
				Category? tmpCat = subsidiaryTyp;

				// Only subsidiaries whose category has a value are kept.
				if (tmpCat != null)
				{
					Subsidiary m = new Subsidiary()
					{
						Name = subsidiaryName,
						Category = tmpCat.Value,
						HasCashflow = subsidiaryHasCF
					};
					this._allSubsidiaries.Add(m);
				}
			}
			// The enum's order is the categories' position.
			var orderedSubsidiaries = this._allSubsidiaries.OrderBy(t => t.Category).ToList();
			// Clearing and re-adding keeps the same list instance, so everything holding
			// _allSubsidiaries sees the sorted order.
			this._allSubsidiaries.Clear();
			this._allSubsidiaries.AddRange(orderedSubsidiaries);

			if (this._allSubsidiaries != null)
			{
				foreach (SubsidiarySelector subsidiary in UIHelper.FindLogicalChildren<SubsidiarySelector>(this))
				{
					if (subsidiary != null && subsidiary.DataContext != null)
					{
						var subVM = (subsidiary.DataContext as SubsidiarySelectorViewModel);
						if (subVM != null)
						{
							// This branch runs only when the stored SubsidiariesSelection1 value
							// parses as true, which bool.TryParse accepts in any letter case. A
							// missing entry or an unparsable value takes the else branch.
							if (bool.TryParse(Result.Find(WpPersistenceId.SubsidiariesSelection1)?.ControlValue, out var selection1) && selection1)
							{
								var subsidiariesList = new ObservableCollection<Subsidiary>();
								foreach (Subsidiary excludedSub in this._allSubsidiaries.ToList().OrderBy(t => t.Category))
								{
									// Duplicates by name are dropped, ignoring case: if "Alpha"
									// and "ALPHA" both occur, only the one that comes first in
									// category order is added.
									if (!subsidiariesList.Any(t => string.Equals(t.Name, excludedSub.Name, StringComparison.CurrentCultureIgnoreCase)))
									{
										// This unchecks the very objects that AllSelections holds,
										// because ToList copies the list but not the subsidiaries.
										excludedSub.IsChecked = false;
										subsidiariesList.Add(excludedSub);
									}
								}
								subVM.AllSelections = this._allSubsidiaries.ToList().OrderBy(t => t.Category).ToList();
								subVM.AddSubsidiaryCollection(subsidiariesList);
							}
							else
							{
								// Otherwise each selector gets a copy of the already sorted list,
								// with checked states left as they are.
								subVM.AllSelections = this._allSubsidiaries.ToList();
							}
						}
					}
				}
			}
		}

		public override void InitPage()
		{
			base.InitPage();

			foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
			{
				// Subscribing runs after base.InitPage; a second InitPage call would attach the
				// handler twice.
				cb.ValueChanged += Cb_ValueChanged;
			}
		}
		
		public override bool CheckCanBeFinished()
		{
			// The open tasks are rebuilt on every call, so the result depends only on the current
			// checkbox state.
			DocumentSignatureControl.ClearOpenTasks();
			if (!IsValid) //Checks if all forms are filled completely
			{
				DocumentSignatureControl.AddOpenTask("Das Formular ist nicht vollständig ausgefüllt.");
			}
			else
			{
				// Each rule below adds its own task independently, so several tasks can appear at
				// once.
				if (SignificantNoCheckBox.IsChecked)
				{
					DocumentSignatureControl.AddOpenTask("Teilbereichsprüfer: Schritt Verzicht");
				}
				// Example: scope first checked, scope third and fourth unchecked, so "Ergebnis
				// bedeutsam – lesen" is added.
				if (ScopeFirstCheckBox.IsChecked && !ScopeThirdCheckBox.IsChecked)
				{
					if (!ScopeFourthCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddOpenTask("Teilbereichsprüfer: Ergebnis bedeutsam – lesen");
					}
				}
				if (SignificantYesCheckBox.IsChecked && ScopeFirstCheckBox.IsChecked)
				{
					if (ScopeThirdCheckBox.IsChecked || ScopeFourthCheckBox.IsChecked)
					{
						if (NonSignificantNoCheckBox.IsChecked == true)
						{
							DocumentSignatureControl.AddOpenTask("Teilbereichsprüfer: Ergebnis nicht signifikante Teileinheiten, da deaktiviert");
						}
					}

				}
				if (SignificantYesCheckBox.IsChecked)
				{
					if (ScopeFirstCheckBox.IsChecked && ScopeFourthCheckBox.IsChecked && ReviewSecondCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddOpenTask("Teilbereichsprüfer: Ergebnis vergessen");
					}

				}
				if (SignificantYesCheckBox.IsChecked)
				{
					if (ScopeFirstCheckBox.IsChecked && ScopeFourthCheckBox.IsChecked && ReviewFourthCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddOpenTask("Teilbereichsprüfer: Ergebnis nicht bedeutsam");
					}
				}
			}
			// True only when no rule, and no incompleteness check, added a task.
			return !DocumentSignatureControl.HasOpenTasks;
		}

		public override void SavePage()
		{
			base.SavePage();

			// The context is disposed in finally, even if saving throws.
			WpSoftDatabase DBContext2 = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
			try
			{
				//Save New SignatureState
				bool sigState = this.SignificantYesCheckBox.IsChecked == true && this.ScopeFirstCheckBox.IsChecked == true && this.ScopeThirdCheckBox.IsChecked == false;
				DBContext2.saveSignatureState(WpDefaultDocumentKonzernGuid.PruefungshandlungenNichtBedeutsameTeileinheiten, sigState, true);
				DBContext2.SaveChanges();
			}
			finally
			{
				if (DBContext2 != null)
				{
					DBContext2.Dispose();
				}
			}

			// The page's XAML holds no element "selbstdurchfuehrung" and no print-snapshot helper exists in the program:
			// PrintSnapshotHelper.GetInstance(this.selbstdurchfuehrung).PrintPrintHelper();

		}
	}
}
