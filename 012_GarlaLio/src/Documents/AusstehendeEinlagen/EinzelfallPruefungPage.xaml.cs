/*
 * Code-behind for a page derived from EinzelfallPruefungBasicPage whose constructor only loads its
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using log4net;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AusstehendeEinlagen
{
   public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
   {
        public EinzelfallPruefungPage() => InitializeComponent();
    }
}
