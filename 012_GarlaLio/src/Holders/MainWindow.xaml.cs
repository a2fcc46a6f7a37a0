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

using Holders;

namespace GarlaLio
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


		public void ShowWarning(string text)
		{
			// The warning is shown only while more than 256 MB (268435456 bytes) of working set is
			// available.
			if (Helper.GetAvailableWorkingSet() > 268435456)
			{
				var result = SynMessageBox.ShowCancel(text);
			}
		}

		#region Datenbank

		#region Mandanten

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

		#endregion

		#region Remote-staff

		#endregion

		#region Jahresabschlüsse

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
