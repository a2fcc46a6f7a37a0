/*
 * Code-behind page that only loads its markup-defined controls, inheriting everything else from
 * KontrollRisikoBasicPage.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;


namespace GarlaLio.Documents.SonstigeRST {
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage {
        public KontrollRisikoPage() {
            InitializeComponent();
        }
    }
}
