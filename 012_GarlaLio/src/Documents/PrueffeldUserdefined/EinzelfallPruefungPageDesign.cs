/*
 * Code-behind for the EinzelfallPruefungPage view; the constructor builds its markup-defined
 * content through InitializeComponent and otherwise relies on the base page.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Extensions;

namespace GarlaLio.Documents.PrueffeldUserdefined
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
