/*
 * Code-behind whose constructor only loads the XAML markup; anything else KontrollRisikoPage does
 * comes from KontrollRisikoBasicPage or that markup.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.AndereAnlagenUndMaschinen
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
