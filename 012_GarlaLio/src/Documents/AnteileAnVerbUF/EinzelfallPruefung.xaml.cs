/*
 * Code-behind of a WPF page: the constructor runs the EinzelfallPruefungBasicPage constructor and
 * then loads the page's controls from its XAML markup, adding no behavior of its own.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Markup;

namespace GarlaLio.Documents.AnteileAnVerbUF
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage() : base()
        {
            this.InitializeComponent();
         }
    }
}
