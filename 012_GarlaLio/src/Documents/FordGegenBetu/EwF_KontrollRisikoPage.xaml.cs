/*
 * Code-behind that only loads the XAML; behaviour comes from KontrollRisikoBasicPage, and
 * PrueffeldMainPage places it on its actions tab.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.FordGegenBetu
{
    /// <summary>
    /// Content-Seite "Kontrolle Risiko".
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            this.InitializeComponent();
        }
    }
}
