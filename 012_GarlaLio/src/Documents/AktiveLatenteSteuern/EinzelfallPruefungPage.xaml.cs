/*
 * Code-behind for a WPF page whose constructor only loads its XAML-defined layout.
 */
using System.Windows;

namespace GarlaLio.Documents.AktiveLatenteSteuern
{
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
