/*
 * Code-behind of a WPF page that adds nothing to KontrollRisikoBasicPage except loading its
 * XAML-defined controls in the constructor.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AnteileAnVerbUnternehmen
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            // The parameterless base constructor has already run implicitly by this point.
            this.InitializeComponent();
        }
    }
}
