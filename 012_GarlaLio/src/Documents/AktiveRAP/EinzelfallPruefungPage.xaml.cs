/*
 * Code-behind whose constructor only loads the page's XAML markup.
 */
using System.Windows;

namespace GarlaLio.Documents.AktiveRAP
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
