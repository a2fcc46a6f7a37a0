/*
 * Code-behind for a single-case check page. The constructor only builds the controls declared in
 * XAML, and all other behaviour comes from EinzelfallPruefungBasicPage.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.FordGegenGesellschafter
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage () {
            InitializeComponent ();
        }
    }
}
