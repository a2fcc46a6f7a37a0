using MinoTia;
using GarlaLio.Helpers.ControllerPattern;
using GarlaLio.Helpers.DocGen;
using GarlaLio.Helpers.DocGen.TextReplacer;
using GarlaLio.Helpers.Layoutable;
using GarlaLio.Helpers.Pruefergebnis.PruefAuswahl;
using GarlaLio.Helpers.WpToken;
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
