using System;
using System.Media;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.DataBackup.Services;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.Windows.FreezingWindow;
using GarlaLio.WpSettings;

namespace Holders
{

	/// <summary>
	/// Interaktionslogik für MainWindow.xaml
	/// </summary>
	internal partial class MainWindow : Window
	{
		private void PlayAlertSound(bool error)
		{
			var settings = AppSettings.GetSettingsManager();
			var propertyName = Business.Settings.PlaySounds;
			// A missing setting counts as sounds off; the cast assumes the stored value is a bool.
			var playSounds = settings.SettingExists(propertyName) && (bool)settings.GetSetting(propertyName);
			if (!playSounds)
				return;

			SoundPlayer player;
			if (error) {
				player = new SoundPlayer();
				player.Stream = GarlaLio.Properties.Resources.ErrorSound;
			}
			else {
				player = new SoundPlayer();
				player.Stream = GarlaLio.Properties.Resources.AllRoundMessage;
			}
			// A missing sound resource is silently skipped.
			if (player.Stream == null)
				return;
			player.Stop();
			player.Play();
		}

		public string UpdateUrl
		{
			get
			{
				// An empty configured URL falls back to the default update URL.
				if (string.IsNullOrEmpty(Business.UpdateUrl))
					return Business.DefaultUpdateUrl;
				return Business.UpdateUrl;
			}
		}
		public string RemoteTool
		{
			get
			{
				string url = Business.RemoteTool;
				return url + "RemoteToolService.svc";
			}
		}

		public void ShowWarning(string text)
		{
			// The warning is shown only while more than 256 MB (268435456 bytes) of working set is
			// available.
			if (Helper.GetAvailableWorkingSet() > 268435456)
			{
				var result = SynMessageBox.ShowCancel(text);
			}
		}

		private void FocusToFixMenu(object sender, RoutedEventArgs e)
		{
			// The button is made focusable only long enough to take focus, so it stays out of
			// normal keyboard navigation.
			FixMenuButton.Focusable = true;
			FixMenuButton.Focus();
			FixMenuButton.Focusable = false;
		}

		private void GenerateReportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			PrintReport(Convert.ToString(e.Parameter));
		}

		#region Datenbank

		#region Mandanten

		private void SaveMandantAsPdf_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !WpTabHandler.Instance.IsWizardActive &&
			               cmbMandant.Count > 0 && cmbMandant.SelectedIndex >= 0;

			e.Handled = true;
		}

		private void SaveMandantAsPdfExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (WpTabHandler.Instance.IsWizardActive)
			{
				SynMessageBox.Show("This feature cannot be started by the analyse wizard!", "Warning!",
				                   MessageBoxButton.OK, SynMessageBoxIcons.Warning);
				return;
			}

			var dlg = new DialogPrintPdf();
			dlg.SetMandant(cmbMandant.SelectedItem as Mandant);
			// Without financials the PDF holds only the mandant data; the attachments variant sets
			// this to true.
			dlg.PrintFinancials = false;
			dlg.ShowDialog();
		}

		#endregion
		private void SaveMandantAndAttachmentsAsPdfExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (WpTabHandler.Instance.IsWizardActive)
			{
				SynMessageBox.Show("This feature cannot be started by the analyse wizard!", "Warning!",
				                   MessageBoxButton.OK, SynMessageBoxIcons.Warning);
				return;
			}

			var dlg = new DialogPrintPdf();
			dlg.SetMandant(cmbMandant.SelectedItem as Mandant);
			dlg.PrintFinancials = true;
			dlg.ShowDialog();
		}

		#region Mandanten DataBackup

		/// <summary>
		/// Backup uses the same conditions as PDF export: no active wizard and a selected mandant.
		/// </summary>
		private void SaveMandantAsLocalDb_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			SaveMandantAsPdf_CanExecute(sender, e);
		}

		private void SaveMandantAsLocalDbExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (WpTabHandler.Instance.IsWizardActive)
			{
				SynMessageBox.Show("This feature cannot be started by the analyse wizard!", "Warning!",
				                   MessageBoxButton.OK, SynMessageBoxIcons.Warning);
				return;
			}

			// The backup manager calls onStart when it begins and onFinished when it ends.
			Action onStart = ApplyFeatureFlag;
			Action onFinished = InitializeLayout;

			ApplicationBootstrapper.Instance.GetInstance<IDataBackupManager>()
			                       .StartBackup(cmbMandant.SelectedItem as Mandant, onStart, onFinished);
		}

		#endregion

		#region Remote-staff

		/// <summary>
		/// Unlike the other commands, this check does not consider the wizard, so the executed
		/// handler repeats that test.
		/// </summary>
		private void LoadMandantFromLocalDB_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = cmbMandant.Count > 0 && cmbMandant.SelectedIndex >= 0;
		}

		private void LoadMandantFromLocalDbExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (WpTabHandler.Instance.IsWizardActive)
			{
				SynMessageBox.Show("This feature cannot be started by the analyse wizard!", "Warning!",
				                   MessageBoxButton.OK, SynMessageBoxIcons.Warning);
				return;
			}

			ApplicationBootstrapper.Instance.GetInstance<IDataBackupManager>()
			                       .RestoreLocalBackupAsync(LoadLayout);
		}

		#endregion

		#region Jahresabschlüsse

		/// <summary>
		/// Unfreeze is offered only when the mandant as a whole is not frozen and has at least one
		/// frozen year; freeze requires that no year is frozen yet, so the two commands never apply
		/// at the same time.
		/// </summary>
		private void UnFreezeJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !WpTabHandler.Instance.IsWizardActive &&
			               cmbMandant.Count > 0 && cmbMandant.SelectedIndex >= 0 &&
			               !Mandant.CheckMandantIsFrozen(cmbMandant.SelectedItem as Mandant) &&
			               Mandant.CheckMandantHasFreezedYears(cmbMandant.SelectedItem as Mandant);
			e.Handled = true;
		}

		private void UnFreezeJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var dlg = new FreezingWindow(WindowMode.UnFreeze);
			dlg.DataContext = new FreezingWindowViewModel(dlg, cmbMandant.SelectedItem as Mandant);
			var result = dlg.ShowDialog();
			// Cancelling or closing the dialog writes no log entry.
			if (result != true)
				return;

			// Reassigning the selected mandant refreshes bindings that depend on the selection
			// after the freeze state has changed.
			cmbMandant.SelectedItem = cmbMandant.SelectedItem as Mandant;

			var entity = Business.Logging();

			entity.SetScope(Scopes.UNFROZEN);
			// The log text holds only the year picked in the dialog.
			entity.SetText("" + (dlg.DataContext as FreezingWindowViewModel).SelectedYear);
			entity.SetCategory(LoggingHelper.LoggingYearUnfrozen);
			entity.SetCostPlaceOwner(LoggingHelper.LoggingAppSelected);
			entity.SetProcess(LoggingHelper.LoggingYearDataUnfrozen);

			SaveLogEntry(entity);
		}

		private void FreezeJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !WpTabHandler.Instance.IsWizardActive &&
			               cmbMandant.Count > 0 && cmbMandant.SelectedIndex >= 0 &&
			               !Mandant.CheckMandantIsFrozen(cmbMandant.SelectedItem as Mandant) &&
			               !Mandant.CheckMandantHasFreezedYears(cmbMandant.SelectedItem as Mandant);
			e.Handled = true;
		}

		private void FreezeJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var dlg = new FreezingWindow(WindowMode.Freeze);
			dlg.DataContext = new FreezingWindowViewModel(dlg, cmbMandant.SelectedItem as Mandant);
			var result = dlg.ShowDialog();
			if (result != true)
				return;

			// Reassigning the selected mandant refreshes bindings that depend on the selection
			// after the freeze state has changed.
			cmbMandant.SelectedItem = cmbMandant.SelectedItem as Mandant;

			var entity = Business.Logging();

			entity.SetScope(Scopes.FROZEN);
			entity.SetText("" + (dlg.DataContext as FreezingWindowViewModel).SelectedYear);
			entity.SetCategory(LoggingHelper.LoggingYearFrozen);
			entity.SetCostPlaceOwner(LoggingHelper.LoggingAppSelected);
			entity.SetProcess(LoggingHelper.LoggingYearDataFrozen);

			SaveLogEntry(entity);
		}

		/// <summary>
		/// Adds the log entry to the selected mandant
		/// </summary>
		private void SaveLogEntry(Logging log)
		{
			if (cmbMandant.SelectedItem is Mandant mandAnt)
			{
				var dbContext = EntityFrameworkHelper.GetContext();
				try
				{
					dbContext.Mandants.Attach(mandAnt);

					if (log != null)
						mandAnt.Loggings.Add(log);
					dbContext.SaveChanges();
				}
				finally
				{
					dbContext?.Dispose();
				}
				// Menus are rebuilt after saving because freeze and unfreeze state decides which
				// commands are available.
				InitializeMenus();
			}
		}

		#endregion
		#endregion
	}
}
