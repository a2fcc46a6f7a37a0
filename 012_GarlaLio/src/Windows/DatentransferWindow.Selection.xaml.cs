/*
 * Supports the data transfer window's selection logic. It builds display names for document ids
 * from the current annual closing, and starts initialization on a background worker. It also locks
 * the client and year choices to the current client when existing entries are skipped, and reads
 * or sets the checked documents by id. Reading the checked ids goes through GetInitialSelections
 * and GetSelectedDocuments, while setting them goes through FindCheckBoxById.
 */
using LinqToDB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows
{
	/// <summary>
	/// Interaktionslogik für DatentransferWindow.xaml
	/// </summary>
	public partial class DatentransferWindow : Window
	{
		private bool SourceHasErlaeuterungsbericht
		{
			get => sourceHasExplanationReport;
			set => sourceHasExplanationReport = value;
		}

		protected bool IsCompleteTransferModeAvailable
		{
			get => CopyEnabledCheck.IsChecked == true;
			// Only false has an effect, clearing the checkbox; assigning true leaves it as it is.
			set
			{
				if (!value)
				{
					CopyEnabledCheck.IsChecked = false;
				}
			}
		}

		public static ObservableCollection<string> GetDocumentNames(List<Guid> documentIds)
		{
			var wpDocumentNames = new ObservableCollection<string>();

			if (documentIds != null)
			{
				List<WpDocument> wpDocumentsMatch;
				using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
				{
					// One query loads every document of the current annual closing, eager-loading
					// its default document so that navigation is still usable after the connection
					// is disposed.
					wpDocumentsMatch = db.WpDocuments.LoadWith(x => x.WpDefaultDocument).Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
				}

				foreach (var wpDocumentId in documentIds)
				{
					// Ids with no matching document in this annual closing are skipped without
					// notice.
					var wpDocument = wpDocumentsMatch.FirstOrDefault(x => x.Id == wpDocumentId);
					if (wpDocument != null)
					{
						var documentName = string.Empty;
						if (wpDocument.WpDefaultDocumentId != null)
						{
							var wpDefaultDocument = wpDocument.WpDefaultDocument;
							if (wpDefaultDocument != null)
							{
								// Each default-document name is added once as an unindented
								// heading, and every found document follows indented. For example,
								// ids A and B sharing default "X" give "X", "      A", "      B".
								if (!wpDocumentNames.Contains(wpDefaultDocument.Name))
								{
									documentName = wpDefaultDocument.Name;
									wpDocumentNames.Add(documentName);
								}
							}
						}

						documentName = wpDocument.Name;
						wpDocumentNames.Add("      " + documentName);
					}
				}
			}

			return wpDocumentNames;
		}

		#region Methods

		private void Window_Initialized(object sender, EventArgs e)
		{
			var worker = new BackgroundWorker();
			// InitializeWorker holds the window so its DoWork and completion handlers can reach
			// it.
			var initializeWorker = new InitializeWorker { window = this };
			worker.DoWork += initializeWorker.OnDoWork;
			worker.RunWorkerCompleted += initializeWorker.OnWorkCompleted;
			worker.RunWorkerAsync();
		}

		private void RestoreSelection()
		{
			if (SkipExisting)
			{
				if (WpSingleton.Instance.CurrentMandant != null)
				{
					// ItemsSource must be a List<Mandant> or null here; any other collection type
					// makes this cast throw.
					var mandants = (List<Mandant>)mandantComboBox.ItemsSource;
					if (mandants != null)
					{
						for (var i = 0; i < mandants.Count; i += 1)
						{
							var mandant = mandants[i];
							if (mandant != null)
							{
								if (mandant.MandantNo == WpSingleton.Instance.CurrentMandant.MandantNo)
								{
									if (string.Equals(mandant.MandantName, WpSingleton.Instance.CurrentMandant.MandantName, StringComparison.InvariantCultureIgnoreCase))
									{
										mandantComboBox.SelectedIndex = i;
										// The first year entry is chosen together with the matched
										// client.
										SourceYearCombo.SelectedIndex = 0;
										break;
									}
								}
							}
						}
					}

					// Matches the current client by MandantNo and a case-insensitive name,
					// then locks the client and year choices and stops at the first match.
					for (var i = 0; i < MandantComboBox.Items.Count; i += 1)
					{
						var mandant = MandantComboBox.Items.GetItemAt(i) as Mandant;
						if (mandant != null)
						{
							if (mandant.MandantNo == WpSingleton.Instance.CurrentMandant.MandantNo)
							{
								if (string.Equals(mandant.MandantName, WpSingleton.Instance.CurrentMandant.MandantName, StringComparison.InvariantCultureIgnoreCase))
								{
									MandantComboBox.SelectedIndex = i;
									MandantComboBox.IsEnabled = false;
									applyButton.IsEnabled = false;
									JahresabschlussComboBox.SelectedIndex = 0;
									JahresabschlussComboBox.IsEnabled = false;
									browseButton.IsEnabled = false;
									// Returning at the first match leaves the remaining items
									// unchecked and the controls locked.
									return;
								}
							}
						}
					}
				}
			}
		}

		public List<Guid> GetCheckedIds()
		{
			// The ids come back in the order GetSelectedDocuments yields the documents.
			var checkedControls = GetInitialSelections();
			var documents = GetSelectedDocuments(checkedControls);
			var resultList = new List<Guid>();

			foreach (var control in documents)
			{
				resultList.Add(control.Id);
			}

			return resultList;
		}

		public void SetCheckedIds(List<Guid> wpDocumentIds)
		{
			if (wpDocumentIds != null)
			{
				foreach (var id in wpDocumentIds)
				{
					// Ids with no checkbox are ignored, and boxes that are already checked stay
					// checked, so this call only adds checks.
					var treeViewItem = FindCheckBoxById(id);
					if (treeViewItem != null)
					{
						treeViewItem.IsChecked = true;
					}
				}
			}
		}
		#endregion
	}
}
