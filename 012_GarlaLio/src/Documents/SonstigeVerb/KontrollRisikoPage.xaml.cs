using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Helpers.ControllerPattern;
using GarlaLio.Helpers.DocGen;
using GarlaLio.Helpers.Layoutable;
using GarlaLio.Helpers.Pruefergebnis.KontrollRisiko;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpGenericType.WpGenericEditor;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;
using GarlaLio.Helpers.WpToken;

namespace GarlaLio.Documents.SonstigeVerb
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        #region Konstruktor

        public KontrollRisikoPage()
        {
            InitializeComponent();
        } 

        #endregion
    }
}
