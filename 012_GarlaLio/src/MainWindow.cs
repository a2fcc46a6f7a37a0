/*
 * Command handlers for the main window: one opens the booking-data editor for the current or the
 * previous year-end, one finds an imported file's attachment within the open year-end, one hides
 * the expert menu item, and one runs a cleanup after a prompt. The editor handler puts the chosen
 * year-end into shared global filter data before the modal dialog and clears it afterwards.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.WpSettings;


using Holders;

namespace GarlaLio
{
	internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		private void EditAccountingDataCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{


			Jahresabschluss jahresabschluss;
			// Only this menu parameter switches the editor to the previous year-end.
			if (e.Parameter != null && e.Parameter.ToString() == "MenuItemEditBuchungsdatenVorjahr")
			{
				using (WpSoftDatabase wpSoftDB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					// The current year is attached to this short-lived context before its
					// PreviousJahresabschluss is read inside the using block.
					wpSoftDB.Attach(GlobalFilterData.CurrentGeschaeftsjahr);
					jahresabschluss = GlobalFilterData.CurrentGeschaeftsjahr.PreviousJahresabschluss;
				}
			}
			else
			{
				jahresabschluss = GlobalFilterData.CurrentGeschaeftsjahr;
			}

			GlobalFilterData.CurrentJahresabschluss = jahresabschluss;

			var viewModel = new GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel.BuchungsdatenBearbeitenViewModel();
			var window = new GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.View.BuchungsdatenBearbeiten
			{
				DataContext = viewModel, Owner = this
			};
			viewModel.View = window;
			var ret = window.ShowDialog();
			viewModel.View = null;
			window = null;

			// Cleared once the modal dialog returns, so later code does not keep seeing the edited
			// year-end.
			GlobalFilterData.CurrentJahresabschluss = null;

			// Reloads the window after the edits.
			InitializeWindow();
		}
		/// <summary>
		/// The attachment with this file name among the documents of the open year-end (null when none).
		/// </summary>
		public static Attachment FindAttachment(string importFileName)
		{
			using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
				// The Id is read into a local first, so the query compares against a plain Guid.
				Guid jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
				// The first attachment with this file name whose document belongs to the open
				// year-end is returned.
				return db.Attachments.FirstOrDefault(a => a.Filename == importFileName && db.WpDocuments.Any(d => d.Id == a.WpDocumentId && d.JahresabschlussId == jahresabschlussId));
			}
		}
		private void ExpertCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			this.IsClicked = true;

			this.ExpertMenuItem.Visibility = Visibility.Collapsed;
		}
		private void StartGCCommandCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			SynMessageBoxResult result = SynMessageBox.ShowOkCancel(AccountingText.ForceGcText);

			RunScheduledCleanup();
		}
	}
}
