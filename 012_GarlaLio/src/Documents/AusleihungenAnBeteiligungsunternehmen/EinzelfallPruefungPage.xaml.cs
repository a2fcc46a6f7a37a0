/*
 * Code-behind for a page with no logic of its own: the constructor only calls InitializeComponent,
 * which builds the controls declared in the matching XAML.
 */
using System.Windows;
using GarlaLio;
using GarlaLio.Documents;
using Application = System.Windows.Application;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AusleihungenAnBeteiligungsunternehmen
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
