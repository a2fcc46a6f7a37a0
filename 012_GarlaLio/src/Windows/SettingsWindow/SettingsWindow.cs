/*
 * WPF window code-behind whose constructor builds the XAML-defined layout via InitializeComponent.
 */
using System.Windows;

namespace GarlaLio.Windows.SettingsWindow
{
	public partial class SettingsWindow : Window
	{
		public SettingsWindow()
		{
			InitializeComponent();
		}
	}
}
