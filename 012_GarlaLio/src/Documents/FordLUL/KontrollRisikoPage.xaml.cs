/*
 * Code-behind for KontrollRisikoPage, whose constructor only loads the XAML; everything else it
 * does is inherited from KontrollRisikoBasicPage.
 */
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.FordLUL
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
