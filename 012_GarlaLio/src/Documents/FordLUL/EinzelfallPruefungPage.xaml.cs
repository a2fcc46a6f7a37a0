/*
 * Code-behind whose only code is a constructor that builds the page from its XAML; other behaviour
 * is inherited from EinzelfallPruefungBasicPage.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
#pragma warning disable 108

namespace GarlaLio.Documents.FordLUL
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
