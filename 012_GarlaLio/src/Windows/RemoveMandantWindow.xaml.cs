/*
 * Shows the clients ordered by number in a combo box and deletes the chosen one through the
 * IMandantDeletionService resolved from the service locator. If no client is selected, an error is
 * shown and nothing is deleted.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using StringResources = GarlaLio.Windows.RemoveWindowResources;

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

			using (var contextUnit = new WpSoftDatabase(LocalSettings.Settings.ConnectString))
				Mandant_ComboBox.ItemsSource = contextUnit.Mandants.OrderBy(m => m.MandantNo).ToList();
		}

		private void Remove_Click(object sender, RoutedEventArgs e)
		{
			// A SelectedIndex of -1 means no client is chosen.
			if (Mandant_ComboBox.SelectedIndex <= -1)
			{
				SynMessageBoxResult result0 = SynMessageBox.ShowError(StringResources.noMandantSelected,
					StringResources.caption_error, this,
					SynMessageBoxButtons.Ok);
				return;
			}

			// The cast holds because the items come from the Mandant list loaded in the
			// constructor.
			var selectedMandant = ((Mandant)Mandant_ComboBox.SelectedItem);

			// The current client and year-end are cleared only after the deletion reports success; on failure the
			// window stays open.
			var x = CommonServiceLocator.ServiceLocator.Current.GetInstance<GarlaLio.Services.Mandants.Deleting.IMandantDeletionService>().DeleteMandant(selectedMandant, false);
			if (x)
			{
				WpSingleton.Instance.CurrentMandant = null;
				WpSingleton.Instance.CurrentJahresabschluss = null;

				this.Close();
			}
		}

	}
}
