using System.Windows;
using System.Printing;
using System.Windows.Controls;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Wordprocessing;
using log4net;
using System.Windows.Controls;
using MinoTia;
#pragma warning disable SA1118, 1625

namespace GarlaLio.Documents.Beteiligungen
{
	/// <summary>
	/// Interaktionslogik für KontrollRisikoPage.xaml
	/// </summary>
	public partial class KontrollRisikoPage : KontrollRisikoBasicPage
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="KontrollRisikoPage" />-Klasse.
		/// </summary>
		public KontrollRisikoPage()
		{
			// Builds the element tree from KontrollRisikoPage.xaml; nothing declared in the XAML
			// exists before this call returns.
			this.InitializeComponent();
		}
	}
}
