using System.Windows;
using System.Printing;
using System.Windows.Controls;
using WPF.MDI;
using Microsoft.Win32;
using WP.WPOffice.Word;
using WP.WPOffice.Excel;
using DocumentFormat.OpenXml.Wordprocessing;
using WpSoft.Office.WP.WPOffice.Word;
using WpSoft.Word;
using WpSoft.Routines;
using log4net;
using WpSoft.ViewModels.Einstellungen;
using WpSoft.ViewModels.DoworkPageViewModel;
using WpSoft.Business;
using WpSoft.Database;
using WpSoft.ViewModels.GlobalEvents;
using WpSoft.Net.Mail;
using WpSoft.Office;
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
			this.InitializeComponent();
		}
	}
}
