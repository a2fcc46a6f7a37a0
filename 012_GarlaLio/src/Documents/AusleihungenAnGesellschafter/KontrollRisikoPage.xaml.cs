/*
 * Code-behind for a page whose constructor only loads its XAML-defined controls.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.AusleihungenAnGesellschafter
{
    public partial class KontrollRisikoPage
    {
        public KontrollRisikoPage() { InitializeComponent(); }
    }
}
