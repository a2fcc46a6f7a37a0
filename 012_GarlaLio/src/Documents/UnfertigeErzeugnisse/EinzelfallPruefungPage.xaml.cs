using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.UnfertigeErzeugnisse
{
    /// <summary>
    /// Seite für die Einzelfall-Prüfung.
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    { 

        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public EinzelfallPruefungPage()
        {
            // Layout comes from the XAML and behaviour from the base page; this class adds no
            // logic.
            InitializeComponent();
        }
    }
}
