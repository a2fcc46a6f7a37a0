/*
 * The page shows or hides its option group boxes from boolean group-mode settings and reads the
 * answers in radio check boxes tagged as positive lists. From those answers it decides which
 * result, copy and review boxes to show. InitPage wires every radio check box to
 * RefreshPositivLists. That method first collapses the five result-area boxes and then, on the
 * main page only, reopens some of them. CheckCanBeFinished reads those visibilities to build the
 * signature's open tasks. Selected document ids live in _selectedDocumentIdsForTransfer, are
 * stored Base64-encoded in the PositivListenZusatzInformation result value, and are restored in
 * LoadPage, where CheckedDocumentsForTransferNames is refilled with their display names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.DataTransfer;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Konzern.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Windows;

namespace GarlaLio.Documents
{
	public partial class BeziehungenNahestehendenPersonenPage : WpBasicPage
	{
		#region constructor, helpers

		/// <summary>
		/// This collection becomes the DataContext in InitPage. LoadPage and window_Closing clear
		/// it and refill it with the names of the selected ids.
		/// </summary>
		public ObservableCollection<string> CheckedDocumentsForTransferNames = new ObservableCollection<string>();
		/// <summary>
		/// This stays null until LoadPage restores it or a transfer dialog sets it.
		/// CheckCanBeFinished treats null and an empty list alike as nothing transferred.
		/// </summary>
		private List<Guid> _selectedDocumentIdsForTransfer;
		/// <summary>
		/// Filled once in the constructor from the subsidiaries stored under the Subsidiaries
		/// persistence id, looked up for the page name KonzernrechnungslegungspflichtPage.
		/// </summary>
		private List<Subsidiary> _ownedSubsidiaries;
		private WpSettingsManager _settingsManager;

		/// <summary>
		/// Takes the singleton instance on first use, so every setting lookup below goes through
		/// the same reference.
		/// </summary>
		private WpSettingsManager SettingsManager => _settingsManager ?? (_settingsManager = WpSettingsManager.Instance);

		public BeziehungenNahestehendenPersonenPage()
		{
			InitializeComponent();
			// Attachments are switched off in this page's export options before the page is set up
			// further.
			Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), false);
			_ownedSubsidiaries = new MainResult(this).GetAvailableSubsidiariesOnWpBasicPage("KonzernrechnungslegungspflichtPage", this, GarlaLio.Interface.Constants.WpPersistenceId.Subsidiaries).ToList();

			SetupTextBlocks();
			// Every visibility in SetupGBs comes from the Has properties, which are false outside
			// group mode. Outside group mode, all of these boxes end up collapsed.
			SetupGBs();
		}

		private void SetupGBs()
		{
			// For example, with Fremdpruefer true and Gemeinschaftsunternehmen false, TeamGroupBox
			// collapses while the three boxes driven by Fremdpruefer alone stay visible.
			var gbVisibility = this.HasKonzernFremdpruefer && this.HasKonzernGemeinschaftsunternehmen ? Visibility.Visible : Visibility.Collapsed;
			TeamGroupBox.Visibility = gbVisibility;
			gbVisibility = this.HasKonzernFremdpruefer && this.HasKonzernDefinitionEinerWesentlichenPosition ? Visibility.Visible : Visibility.Collapsed;
			EssentialPositionGroupBox.Visibility = gbVisibility;
			// This box uses OR, so either role alone makes it visible, unlike the AND pairs around
			// it.
			gbVisibility = this.HasKonzernFremdpruefer || this.HasKonzernMitunterzeichner ? Visibility.Visible : Visibility.Collapsed;
			ConsolidatedGroupBox.Visibility = gbVisibility;

			// The same variable is reused for the next group of boxes, which depend on
			// Fremdpruefer alone.
			gbVisibility = this.HasKonzernFremdpruefer ? Visibility.Visible : Visibility.Collapsed;

			AssociatedGroupBox.Visibility = gbVisibility;
			JointVentureGroupBox.Visibility = gbVisibility;
			SelfReviewGroupBox.Visibility = gbVisibility;

			gbVisibility = this.HasKonzernMitunterzeichner ? Visibility.Visible : Visibility.Collapsed;

			ForeignAuditorGroupBox.Visibility = gbVisibility;
			PartnerGroupBox.Visibility = gbVisibility;
			PartnerSubGroupBox.Visibility = gbVisibility;
			// The partner detail box needs both the co-signer setting and the essential-position
			// setting.
			PartnerDetailGroupBox.Visibility = ((this.HasKonzernMitunterzeichner) && (this.HasKonzernDefinitionEinerWesentlichenPosition)) ? Visibility.Visible : Visibility.Collapsed;

			AssociateGroupBox.Visibility = ((this.HasKonzernMitunterzeichner) && (this.HasKonzernGemeinschaftsunternehmen)) ? Visibility.Visible : Visibility.Collapsed;
		}

		private void SetupTextBlocks()
		{
			// Title and status texts switch on group mode; in group mode the status text is empty.
			TitleTextBlock.Text = !WpSingleton.Instance.IsKonzernModusActive ? Res.DocumentUIKonzernHinweis : Res.DocumentUIKonzernAssoziiertesUnternehmen;
			StatusTextBlock.Text = WpSingleton.Instance.IsKonzernModusActive ? string.Empty : Res.DocumentUIKonzernInformationsvermerk;

			// Radiocheckboxen Textfelder initialisieren
			RelatedPersonsYesRadio.Text = JointAuditorYesRadio.Text = ThirdAuditorYesRadio.Text = WpSingleton.Instance.IsKonzernModusActive ? Res.DocumentUIKonzernRadiobuttonJa : Res.DocumentUIKonzernRadiobuttonAssoziiertesUnternehmen;
			// The chained assignment gives the same no text to all three radios, just as the line
			// above does for the yes texts.
			RelatedPersonsNoRadio.Text = JointAuditorNoRadio.Text = ThirdAuditorNoRadio.Text = WpSingleton.Instance.IsKonzernModusActive ? Res.DocumentUIKonzernRadiobuttonNein : Res.DocumentUIKonzernRadiobuttonKeinAssoziiertesUnternehmen;
		}

		#endregion constructor, helpers

		#region properties

		/// <summary>
		/// Each of these properties returns false outside group mode without touching settings.
		/// Inside group mode it reads the setting again on every access, so nothing is cached.
		/// </summary>
		public bool HasKonzernFremdpruefer => WpSingleton.Instance.IsKonzernModusActive ? KonzernFremdpruefer() : false;

		public bool HasKonzernMitunterzeichner => WpSingleton.Instance.IsKonzernModusActive ? KonzernMitunterzeichner() : false;

		public bool HasKonzernDefinitionEinerWesentlichenPosition => WpSingleton.Instance.IsKonzernModusActive ? KonzernDefinitionEinerWesentlichenPosition() : false;

		public bool HasKonzernGemeinschaftsunternehmen => WpSingleton.Instance.IsKonzernModusActive ? KonzernGemeinschaftsunternehmen() : false;

		public bool IsKonzernAssoziiertesUnternehmen => WpSingleton.Instance.IsKonzernModusActive ? KonzernAssoziiertesUnternehmen() : false;

		public bool IsKonzernSelbstgeprueft => WpSingleton.Instance.IsKonzernModusActive ? KonzernisteSelbstgeprueft() : false;

		public bool IsKonzernGemeinschaftunternehmen => WpSingleton.Instance.IsKonzernModusActive ? KonzernGemeinschaftunternehmen() : false;


		public bool HasKonzernTeilbereichspruefer => WpSingleton.Instance.IsKonzernModusActive ? KonzernTeilbereichspruefer() : false;

		private bool KonzernTeilbereichspruefer()
		{
			// A missing setting counts as false; only a stored true value makes the result true.
			var teilbereichSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.HasTeilbereichspruefer, null);
			if (teilbereichSetting == null) return false;
			return teilbereichSetting.GetBoolValue() == true;
		}

		public string HeaderTitle { get; set; }

		public string Statement { get; }

		private bool KonzernFremdpruefer()
		{
			var fpSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Fremdpruefer, null);
			if (fpSetting == null) return false;
			return fpSetting.GetBoolValue() == true;
		}

		private bool KonzernMitunterzeichner()
		{
			// The null-conditional call yields null for a missing setting, and null compared with
			// true gives false, matching the other helpers.
			return SettingsManager.GetSetting(PropertyName.JAP.IsMitunterzeichnerInTeam, null)?.GetBoolValue() == true;
		}

		private bool KonzernDefinitionEinerWesentlichenPosition()
		{
			var defPosSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.DefinitionEinerWesentlichenPosition, null);
			if (defPosSetting == null) return false;

			return defPosSetting.GetBoolValue() == true;
		}

		private bool KonzernGemeinschaftsunternehmen()
		{
			var gemeinschaftsunternehmenSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);
			if (gemeinschaftsunternehmenSetting == null) return false;
			return gemeinschaftsunternehmenSetting.GetBoolValue() == true;
		}

		private bool KonzernAssoziiertesUnternehmen()
		{
			var assoziiertesUnternehmenSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.AssoziiertesUnternehmen, null);
			if (assoziiertesUnternehmenSetting == null) return false;
			return assoziiertesUnternehmenSetting.GetBoolValue() == true;
		}

		private bool KonzernisteSelbstgeprueft()
		{
			var konzernisteSelbstgeprueftSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.IsSelbstGeprueft, null);
			if (konzernisteSelbstgeprueftSetting == null) return false;
			return konzernisteSelbstgeprueftSetting.GetBoolValue() == true;
		}

		private bool KonzernGemeinschaftunternehmen()
		{
			var gemeinschaftsunternehmenSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);
			if (gemeinschaftsunternehmenSetting == null) return false;
			return gemeinschaftsunternehmenSetting.GetBoolValue() == true;
		}

		#endregion properties

		#region WpBasicPage overrides

		public override void InitPage()
		{
			base.InitPage();
			// Subscribes every radio check box in the logical tree, so any changed answer reruns
			// RefreshPositivLists.
			UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(radioCheckBox => radioCheckBox.ValueChanged += BeziehungenRCB_ValueChanged);
			Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
			// The names collection is the binding source for the page.
			DataContext = CheckedDocumentsForTransferNames;
			// This must run after the constructor's SetupTextBlocks, because it overwrites the
			// related-persons radio texts set there.
			CreatePositivLists();
		}

		public override void RefreshResult()
		{
			// Visibilities are rebuilt first, so the raised result-changed event sees the current
			// state.
			RefreshPositivLists();
			Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
		}

		private void ShowPositivListsIfInvolvedToAll()
		{
			// Resets all five result-area boxes. RefreshPositivLists relies on this, so only the
			// boxes reopened by the current answers remain visible.
			ResultGroupBox.Visibility = Visibility.Collapsed;
			CopyTargetAltGroupBox.Visibility = Visibility.Collapsed;
			TeilbereichGroupBox.Visibility = Visibility.Collapsed;
			CopyTargetGroupBox.Visibility = Visibility.Collapsed;
			PruefungGroupBox.Visibility = Visibility.Collapsed;
		}

		public override bool CheckCanBeFinished()
		{
			// Open tasks are rebuilt from scratch on each call, so the result reflects only the
			// current visibilities and selection.
			DocumentSignature.ClearOpenTasks();
			if (!IsMainPage)
			{
				// A page that is not the main page always gets an open task, so it can never
				// report that it can be finished.
				DocumentSignature.AddOpenTask(Res.DocumentUIFehlerPositivListenBeziehungenAsSubarea);
			}

			if (IsKonzernAssoziiertesUnternehmen)
			{
				// For an associated company, a visible copy box adds an open task unless
				// IsPreAutumn is true.
				if ((CopyTargetAltGroupBox.Visibility == Visibility.Visible) || (CopyTargetGroupBox.Visibility == Visibility.Visible))
				{
					if (!(this.IsPreAutumn()))
					{
						DocumentSignature.AddOpenTask(Res.DocumentUIFehlerPositivListenBeziehungenNotBeingCompleted);
					}
				}
			}
			if ((TeilbereichGroupBox.Visibility == Visibility.Visible) || (PruefungGroupBox.Visibility == Visibility.Visible))
			{
				// When either the sub-area box or the review box is visible, at least one
				// transferred document id is required.
				if ((_selectedDocumentIdsForTransfer == null) || (_selectedDocumentIdsForTransfer.Count == 0))
				{
					DocumentSignature.AddOpenTask("\r\nEs wurden keine Geschäftsvorfälle übertragen");
				}
			}

			return !DocumentSignature.HasOpenTasks;
		}

		/// <summary>
		/// True only when the sub-area auditor setting is on and the review box was opened by the
		/// last refresh.
		/// </summary>
		public bool IsPruefungNeeded => HasKonzernTeilbereichspruefer && (PruefungGroupBox.Visibility == Visibility.Visible);

		private void BeziehungenRCB_ValueChanged(object sender, RoutedEventArgs e)
		{
			RefreshPositivLists();
		}

		private void RefreshPositivLists()
		{
			ShowPositivListsIfInvolvedToAll();
			if (IsMainPage)
			{
				// Only group boxes that are visible and tagged with the string PositivListe count.
				// Equals also copes with a null Tag.
				var allPositivLists = UIHelper.FindLogicalChildren<SynGroupBox>(OptionsPanel).Where(groupBox => (groupBox.Visibility == Visibility.Visible) && Equals("PositivListe", groupBox.Tag));
				if (WpSingleton.Instance.IsKonzernModusActive)
				{
					// Group mode uses the associate rules, otherwise the subsidiary rules; both
					// only reopen boxes collapsed just above.
					ShowPositivListsForAssociate(allPositivLists);
				}
				else
				{
					ShowPositivListsForSubsidiaries(allPositivLists);
				}
				// On the main page the result box is always shown, whatever the answers.
				ResultGroupBox.Visibility = Visibility.Visible;
			}
			// Recomputes the finish state at once, since the checks depend on the visibilities
			// just set.
			DocumentSignature.CanBeFinished = CheckCanBeFinished();
		}

		private void ShowPositivListsForSubsidiaries(IEnumerable<SynGroupBox> allPositivLists)
		{
			// The decision matches radio texts against the literal phrase for a restricted list.
			// If any visible positive list has such a radio checked, the sub-area box opens;
			// otherwise the alternative copy box does, including when there are no visible
			// positive lists at all.
			var atLeastOneFreeList = allPositivLists.Any(groupBox => UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).Any(radioCheckBox => (!string.IsNullOrEmpty(radioCheckBox.Text)) && radioCheckBox.Text.ToString().Contains("eingeschränkte Liste der Geschäftsvorfälle") && radioCheckBox.IsChecked));
			if (atLeastOneFreeList)
			{
				TeilbereichGroupBox.Visibility = Visibility.Visible;
				return;
			}
			CopyTargetAltGroupBox.Visibility = Visibility.Visible;
		}

		private void ShowPositivListsForAssociate(IEnumerable<SynGroupBox> allPositivLists)
		{
			// All on an empty sequence is true, so with no visible positive lists the copy box
			// opens. Example: one list with the complete option checked and another with the
			// restricted option checked gives All false and Any true, so the review box opens.
			var allListsComplete = allPositivLists.All(groupBox => UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).Any(radioCheckBox => radioCheckBox.Text.ToString().Contains("vollständige Liste der Geschäftsvorfälle") && radioCheckBox.IsChecked));
			if (allListsComplete)
			{
				CopyTargetGroupBox.Visibility = Visibility.Visible;
				return;
			}
			// If neither condition holds, only the result box is shown.
			if (allPositivLists.Any(groupBox => UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).Any(radioCheckBox => radioCheckBox.Text.ToString().Contains("eingeschränkte Liste der Geschäftsvorfälle") && radioCheckBox.IsChecked)))
			{
				PruefungGroupBox.Visibility = Visibility.Visible;
			}
		}

		private void CopyValue_Click(object sender, RoutedEventArgs e)
		{
			// The transfer targets start from the document targets; the two region targets for
			// sending to and receiving from the group are appended below.
			var transferTargets = TargetEntityManager.CreateDokumenteTargets();
			if (CopyTargetAltGroupBox.Visibility == Visibility.Visible || CopyTargetGroupBox.Visibility == Visibility.Visible)
			{
				transferTargets.AddRange(new[]{
					new DataTransferTarget(Res.DocumentUIDatentransferHauptbereichBeziehungenRegionTitleAnJapKonzern, Res.DocumentUIDatentransferHauptbereichBeziehungenRuecklauf, Res.DocumentUIDatentransferHauptbereichBeziehungenErklaerungAnJapKonzern),
					new DataTransferTarget(Res.DocumentUIDatentransferHauptbereichBeziehungenRegionTitleVomJapKonzern, Res.DocumentUIDatentransferHauptbereichBeziehungenRuecklauf, Res.DocumentUIDatentransferHauptbereichBeziehungenErklaerungVonJapKonzern)
				});
				var positivListsfromJapFremdpruefer = new DatentransferWindow(DatentransferWindow.TransferSource.PositivListsFromJapFremdpruefer, transferTargets, true);
				// Any answer other than Cancel or Close closes the window and returns early,
				// skipping the finish-state recompute at the end.
				if ((positivListsfromJapFremdpruefer.LastCopyAnswer != SynMessageBoxResult.Cancel) && (positivListsfromJapFremdpruefer.LastCopyAnswer != SynMessageBoxResult.Close))
				{
					positivListsfromJapFremdpruefer.Close();
					return;
				}
				CheckedDocumentsForTransferNames.Clear();
				// An existing selection is put on the clipboard. Without one, all document ids are
				// taken, so the block below has a list to store.
				if (_selectedDocumentIdsForTransfer != null)
				{
					ClipBoardAccessor.SetDataFromObjectListToClipBoard(_selectedDocumentIdsForTransfer);
				}
				else
				{
					_selectedDocumentIdsForTransfer = KonzernDokumenteManager.GetAllDocumentIds();
				}
				// The list is stored as Base64 text of its binary-formatted form; LoadPage
				// reverses this.
				var docValue = Result.Find(PositivListenZusatzInformation);
				if (docValue != null)
				{
					using (var memStream = new MemoryStream())
					{
						var binForm = new BinaryFormatter();
						binForm.Serialize(memStream, _selectedDocumentIdsForTransfer);
						docValue.ControlValue = Convert.ToBase64String(memStream.ToArray());
					}
				}

				// The field then takes the dialog's selection.
				_selectedDocumentIdsForTransfer = positivListsfromJapFremdpruefer.SelectedDocumentIds;
			}
			else
			{
				// This path runs only when the sub-area box or the review box is visible.
				if ((TeilbereichGroupBox.Visibility == Visibility.Visible) || (PruefungGroupBox.Visibility == Visibility.Visible))
				{
					var allPositivLists = UIHelper.FindLogicalChildren<SynGroupBox>(OptionsPanel).Where(groupBox => (groupBox.Visibility == Visibility.Visible) && Equals("PositivListe", groupBox.Tag));
					var checkedRadioCheckBoxes = new List<SynRadioCheckBox>();
					foreach (var groupBox in allPositivLists)
					{
						// For each positive list, this takes the first visible, checked radio
						// whose text contains the yes resource text, so each list contributes at
						// most one radio.
						var checkedRadioCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).FirstOrDefault(radioCheckBox => radioCheckBox.IsVisible && radioCheckBox.IsChecked && radioCheckBox.Text.Contains(Res.DocumentUIKonzernRadiobuttonJa));
						if (checkedRadioCheckBox != null)
						{
							checkedRadioCheckBoxes.Add(checkedRadioCheckBox);
						}
					}
					// The visible rich text boxes are the candidates for the descriptions
					// belonging to those radios.
					var descriptions = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(richTextBox => richTextBox.IsVisible).ToList();
					var sb = new StringBuilder();
					if (checkedRadioCheckBoxes.Count > 0)
					{
						sb.Append(" \r\nBezeichnung der nicht abgedeckten Position im letztjährigen Konzernjahresabschluss:");
						for (var count = 0; count < checkedRadioCheckBoxes.Count; count++)
						{
							// The description box is found by name: every Ja is removed from the
							// radio's name, then Beschreibung is prefixed. For example, a radio
							// named PartnerJa is matched to a box named BeschreibungPartner.
							var searchText = checkedRadioCheckBoxes.ElementAt(count).Name;
							searchText = searchText.Replace("Ja", "");
							searchText = string.Concat("Beschreibung", searchText);
							var beschreibung = descriptions.FirstOrDefault(description => string.Equals(description.Name, searchText));
							if ((beschreibung != null) && (!(beschreibung.Document.IsEmpty())))
							{
								// A line break follows the header only when the first radio has a
								// non-empty description.
								if (count == 0)
								{
									sb.Append("\r\n");
								}
								var sourceText = beschreibung.Document;
								var reqText = new TextRange(sourceText.ContentStart, sourceText.ContentEnd);
								string interText;
								// The stored XAML bytes are loaded into a range spanning the whole
								// document, replacing its content, and then only the plain text is
								// read.
								using (var str = new MemoryStream(beschreibung.DocumentAsByte))
								{
									reqText.Load(str, DataFormats.Xaml);
								}
								interText = reqText.Text.Trim();

								if (!string.IsNullOrEmpty(interText))
								{
									// A separator is appended only for index 2 onward when the
									// builder is not empty. The texts at index 0 and 1 follow each
									// other directly.
									if (count > 1)
									{
										if (sb.Length > 1)
										{
											sb.Append(" \r\n");
										}
									}
									sb.Append(interText);
								}
							}
						}

						// The receiving target carries the collected description text as its
						// explanation.
						transferTargets.AddRange(new[]{
							new DataTransferTarget(Res.DocumentUIDatentransferHauptbereichBeziehungenRegionTitleAnJapKonzern, Res.DocumentUIDatentransferHauptbereichBeziehungenRuecklauf, Res.DocumentUIDatentransferHauptbereichBeziehungenErklaerungAnJapKonzern),
							new DataTransferTarget(Res.DocumentUIDatentransferHauptbereichBeziehungenRegionTitleVomJapKonzern, Res.DocumentUIDatentransferHauptbereichBeziehungenRuecklauf, sb.ToString())
						});

						var positivListsFromNetworkedCompanies = new DatentransferWindow(DatentransferWindow.TransferSource.PositivListsFromNetworkedCompanies, transferTargets);
						// The closing handler is attached before ShowDialog, so the selection is
						// captured while the window closes; the current selection is passed in as
						// the start value.
						positivListsFromNetworkedCompanies.Closing += window_Closing;
						positivListsFromNetworkedCompanies.FirstPage = this;
						positivListsFromNetworkedCompanies.SelectedDocumentIds = _selectedDocumentIdsForTransfer;
						positivListsFromNetworkedCompanies.ShowDialog();
						// Any answer other than Cancel or Close returns early, without storing the
						// selection or recomputing the finish state.
						if ((positivListsFromNetworkedCompanies.LastCopyAnswer != SynMessageBoxResult.Cancel) && (positivListsFromNetworkedCompanies.LastCopyAnswer != SynMessageBoxResult.Close))
						{
							return;
						}
						_selectedDocumentIdsForTransfer = positivListsFromNetworkedCompanies.SelectedDocumentIds;
						var docValue = Result.Find(PositivListenZusatzInformation);
						if (docValue != null)
						{
							using (var memStream = new MemoryStream())
							{
								var binForm = new BinaryFormatter();
								binForm.Serialize(memStream, _selectedDocumentIdsForTransfer);
								docValue.ControlValue = Convert.ToBase64String(memStream.ToArray());
							}
						}
					}
				}
			}
			// The finish state is recomputed after the copy dialogs.
			DocumentSignature.CanBeFinished = CheckCanBeFinished();
		}

		private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var win = sender as DatentransferWindow;
			// Windows of other types are ignored.
			if (win == null)
			{
				return;
			}
			// Any answer other than Cancel or Close leaves the page state unchanged. The handler
			// detaches itself on both paths, so it runs at most once per window.
			if ((win.LastCopyAnswer != SynMessageBoxResult.Cancel) && (win.LastCopyAnswer != SynMessageBoxResult.Close))
			{
				win.Closing -= window_Closing;
				return;
			}
			CheckedDocumentsForTransferNames.Clear();
			_selectedDocumentIdsForTransfer = win.SelectedDocumentIds;
			// The names list is rebuilt from the window's selection before UpdatePositivListsNames
			// runs.
			foreach (var name in KonzernFunktionUebergabeManager.DocumentNames(_selectedDocumentIdsForTransfer))
			{
				CheckedDocumentsForTransferNames.Add(name);
			}
			UpdatePositivListsNames();
			win.Closing -= window_Closing;
		}

		public override void LoadPage()
		{
			DocumentNameTranslator.Translate(this);
			KonzernFunktionUebergabeManager.DocumentNames(KonzernDokumenteManager.GetAllDocumentIds());
			// The list is cleared before restoring, so reloading the page does not duplicate
			// names.
			CheckedDocumentsForTransferNames.Clear();
			var docValue = Result.Find(PositivListenZusatzInformation);
			if (docValue != null)
			{
				if (docValue.ControlValue != null)
				{
					// The stored text is decoded from Base64; the finally block disposes the
					// stream even when deserialization throws.
					var memStream = new MemoryStream(Convert.FromBase64String(docValue.ControlValue));
					try
					{
						// The binder limits which type names the formatter will resolve while
						// reading the stored ids.
						var binForm = new BinaryFormatter { Binder = new GuidListBinder() };
						_selectedDocumentIdsForTransfer = (List<Guid>)binForm.Deserialize(memStream);
					}
					finally
					{
						memStream?.Dispose();
					}

					foreach (var name in KonzernFunktionUebergabeManager.DocumentNames(_selectedDocumentIdsForTransfer))
					{
						CheckedDocumentsForTransferNames.Add(name);
					}
				}
			}
		}

		#endregion

		#region basic setup

		private void CreatePositivLists()
		{
			// This runs only when the associated-company setting is true, which needs group mode.
			// It sets the related-persons radios to the plain yes and no texts, replacing those
			// from SetupTextBlocks.
			if (IsKonzernAssoziiertesUnternehmen)
			{
				RelatedPersonsYesRadio.Text = WpSingleton.Instance.IsKonzernModusActive ? Res.DocumentUIKonzernRadiobuttonJa : "Übernommenes Unternehmen";
				RelatedPersonsNoRadio.Text = Res.DocumentUIKonzernRadiobuttonNein;
			}
		}

		#endregion

		/// <summary>
		/// Resolves only Guid, Guid arrays and a generic List of Guid. The list is recognised by
		/// the prefix of its type name, and the assembly name is ignored. Any other or null type
		/// name throws a SerializationException, which stops the deserialization in LoadPage.
		/// </summary>
		private sealed class GuidListBinder : SerializationBinder
		{
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(Guid).FullName)
				{
					return typeof(Guid);
				}
				if (typeName == typeof(Guid[]).FullName)
				{
					return typeof(Guid[]);
				}
				if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[System.Guid,", StringComparison.Ordinal))
				{
					return typeof(List<Guid>);
				}
				throw new SerializationException("Unerwarteter Typ in den gespeicherten Dokument-IDs.");
			}
		}
	}
}
