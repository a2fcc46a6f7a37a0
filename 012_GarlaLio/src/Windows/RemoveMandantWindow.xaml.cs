using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models;
using StringResources = GarlaLio.Interface.Resources.StringResources;

namespace GarlaLio.Windows
{
	/// <summary>
	/// Interaction logic for RemoveMandantWindow.xaml
	/// </summary>
	public partial class RemoveMandantWindow : Window
	{
		public RemoveMandantWindow()
		{
			InitializeComponent();

			using (var contextUnit = WpModelUnitOfWork.GetUnitOfWork(LocalSettings.Settings.ConnectString))
				ClientNavigator.LoadAllMandantsIntoComboBox(Mandant_ComboBox, ClientNavigator.Get(contextUnit));
		}

		private void Remove_Click(object sender, RoutedEventArgs e)
		{
			// SelectedIndex is -1 when nothing is chosen, so the cast below only runs on a real
			// selection.
			if (Mandant_ComboBox.SelectedIndex <= -1)
			{
				SynMessageBoxResult result0 = SynMessageBox.ShowError(StringResources.noMandantSelected,
					StringResources.caption_error, this,
					SynMessageBoxButtons.Ok);
				return;
			}

			var selectedMandant = ((Mandant)Mandant_ComboBox.SelectedItem);

			// Navigation and cache are updated only after Remove reports success; on failure the
			// window stays open.
			var x = selectedMandant.Remove();
			if (x)
			{
				RadNavigationManager.ShowAllAdministration();
				ClientNavigator.RemoveMandant(selectedMandant);
				FormNavigationCache.CloseCurrentWindow(this, true);

				this.Close();
			}
		}

	}
}
