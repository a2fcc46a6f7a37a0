/*
 * Code-behind for a group box control declared in XAML; the constructor only loads that markup.
 */
using MinoTia;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;


namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für ZusaetzlichePruefungserweiterung.xaml
    /// </summary>
    public partial class ZusaetzlichePruefungserweiterung : MinoTia.SynGroupBox
    {
        public ZusaetzlichePruefungserweiterung()
        {
            // Must run first, before any named element from the markup is accessed.
            InitializeComponent();
        }
    }
}
