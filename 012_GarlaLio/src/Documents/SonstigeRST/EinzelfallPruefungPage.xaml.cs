/*
 * Code-behind for a WPF page that inherits all its behaviour from EinzelfallPruefungBasicPage and
 * only loads its XAML layout.
 */
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.SonstigeRST
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        #region Konstruktor

        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        } 
        #endregion
    }
}
