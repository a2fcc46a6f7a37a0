/*
 * Tab page whose behaviour comes from KontrollRisikoBasicPage; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Freifragen;



namespace GarlaLio.Documents.Ingangsetzung
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }  // end of public partial class KontrollRisikoPage
}
