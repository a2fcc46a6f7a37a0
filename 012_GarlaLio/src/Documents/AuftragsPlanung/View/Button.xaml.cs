/*
 * WPF user control whose content is declared in its XAML markup.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.AuftragsPlanung.View
{
	public partial class Button : UserControl
	{
		public Button()
		{
			// Builds the XAML-declared elements, so named parts exist only after this.
			InitializeComponent();
		}
	}
}
