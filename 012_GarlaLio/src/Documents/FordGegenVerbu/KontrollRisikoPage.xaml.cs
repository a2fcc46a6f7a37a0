/*
 * Control-risk page whose code only builds its XAML controls and inherits all other behaviour from
 * KontrollRisikoBasicPage.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;


namespace GarlaLio.Documents.FordGegenVerbu
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage () {
            InitializeComponent();
        }
    }
}
