/*
 * Dialog whose Cancel and OK handlers set DialogResult to false or true and close it, so a
 * ShowDialog caller gets that value.
 */
using System.Windows;

namespace GarlaLio.Windows
{
	/// <summary>
	/// Interaction logic for StartLicenseManagerWindow.xaml
	/// </summary>
	public partial class StartLicenseManagerWindow : Window
	{
		public StartLicenseManagerWindow()
		{
			InitializeComponent();
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}
	}
}
