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
				return DocumentType.TeilbereichsprueferReview.GetDescription();
			}
		}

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

				return bedeutsamHelper.Subsidiaries.Any(t => t.IsSelected == true);
			}
		}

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
					return nichtbedeutsamHelper.Subsidiaries.Any(t => t.IsSelected == true);
				}
				else
				{
					return false;
				}
			}
		}

		protected override void LoadAllSubsidiaries()
		{
			this._allSubsidiaries = new List<Subsidiary>();
			foreach (Dictionary<string, object> subsidiary in ArbeitspapierHelper.LoadSubsidiaries(WpPersistenceId.SegmentAuditor, "Teilbereichsprueferliste", WpDefaultDocumentKonzernGuid.PruefungJahresabschluesseKonzernU))
			{
				var subsidiaryName = WpPersistenceHelper.GetPersistedString(subsidiary, WpPersistenceId.SubsidiaryName);
				var subsidiaryTyp = WpPersistenceHelper.GetPersistedString(subsidiary, WpPersistenceId.SubsidiaryTyp);
				var subsidiaryHasCF = WpPersistenceHelper.GetPersistedInt(subsidiary, WpPersistenceId.SubsidiaryHasCashflow);
				var tmpCat = DBContext.Categories
					.Where(t => t.name == subsidiaryTyp && t.deleted == false)
					.OrderByDescending(t => t.date)
					.FirstOrDefault();

				if (tmpCat != null)
				{
					Subsidiary m = new Subsidiary()
					{
						Name = subsidiaryName,
						Category = tmpCat,
						HasCashflow = subsidiaryHasCF
					};
					this._allSubsidiaries.Add(m);
				}
			}
			this._allSubsidiaries = this._allSubsidiaries.OrderBy(t => t.Category.position_index).ToList();

			if (this._allSubsidiaries != null)
			{
				foreach (SubsidiarySelector subsidiary in UIHelper.FindLogicalChildren<SubsidiarySelector>(this))
				{
					if (subsidiary != null && subsidiary.DataContext != null)
					{
						var subVM = (subsidiary.DataContext as SubsidiarySelectorViewModel);
						if (subVM != null)
						{
							if (WpPersistenceHelper.GetPersistedBool(subsidiary, WpPersistenceId.SubsidiariesSelection1))
							{
								var subsidiariesList = new ObservableCollection<Subsidiary>();
								foreach (Subsidiary excludedSub in this._allSubsidiaries.ToList().OrderBy(t => t.Category))
								{
									if (!subsidiariesList.Any(t => string.Equals(t.Name, excludedSub.Name, StringComparison.CurrentCultureIgnoreCase)))
									{
										excludedSub.IsSelected = false;
										subsidiariesList.Add(excludedSub);
									}
								}
								subVM.Subsidiaries = this._allSubsidiaries.ToList().OrderBy(t => t.Category).ToList();
								subVM.Subsidiaries = subsidiariesList;
							}
							else
							{
								subVM.Subsidiaries = this._allSubsidiaries.ToList();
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
				cb.ValueChanged += Cb_ValueChanged;
			}
		}
		
		public override bool CheckCanBeFinished()
		{
			DocumentSignatureControl.ClearErrors();
			if (!IsValid(this)) //Checks if all forms are filled completely
			{
				DocumentSignatureControl.AddMessageToControl(lang.SingleErrorFormNotCompletelyFilled);
			}
			else
			{
				if (SignificantNoCheckBox.IsChecked)
				{
					DocumentSignatureControl.AddMessageToControl(lang.TeilbereichsprueferSchrittResignation);
				}
				if (ScopeFirstCheckBox.IsChecked && !ScopeThirdCheckBox.IsChecked)
				{
					if (!ScopeFourthCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddMessageToControl(lang.TeilbereichsprueferErgebnisBedeutsamLesen);
					}
				}
				if (SignificantYesCheckBox.IsChecked && ScopeFirstCheckBox.IsChecked)
				{
					if (ScopeThirdCheckBox.IsChecked || ScopeFourthCheckBox.IsChecked)
					{
						if (NonSignificantNoCheckBox.IsChecked == true)
						{
							DocumentSignatureControl.AddMessageToControl(lang.TeilbereichsprueferUfErgebnisNichtSignifikanteTeileinheitenDaDeaktiviert);
						}
					}

				}
				if (SignificantYesCheckBox.IsChecked)
				{
					if (ScopeFirstCheckBox.IsChecked && ScopeFourthCheckBox.IsChecked && ReviewSecondCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddMessageToControl(lang.TeilbereichsprueferUfErgebnisForgot);
					}

				}
				if (SignificantYesCheckBox.IsChecked)
				{
					if (ScopeFirstCheckBox.IsChecked && ScopeFourthCheckBox.IsChecked && ReviewFourthCheckBox.IsChecked)
					{
						DocumentSignatureControl.AddMessageToControl(lang.TeilbereichsprueferUfErgebnisNichtBedeutsam);
					}
				}
			}
			return DocumentSignatureControl.MessageLength < 1;
		}

		public override void SavePage()
		{
			base.SavePage();

			WpSoftDatabase DBContext2 = new WpSoftDatabase();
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

			PrintSnapshotHelper.GetInstance(this.selbstdurchfuehrung).PrintPrintHelper();

		}
	}
}
