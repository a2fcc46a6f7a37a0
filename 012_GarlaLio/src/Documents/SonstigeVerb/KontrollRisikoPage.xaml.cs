/*
 * Code-behind for a WPF page that adds nothing to KontrollRisikoBasicPage except loading its XAML
 * layout; PrueffeldMainPage hosts it on a tab.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;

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
