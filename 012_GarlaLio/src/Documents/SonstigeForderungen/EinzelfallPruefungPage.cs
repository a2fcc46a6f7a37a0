/*
 * Code-behind page that only loads its markup-defined controls; other behavior comes from
 * EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;

namespace GarlaLio.Documents.SonstigeForderungen {
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage {
        public EinzelfallPruefungPage() {
            InitializeComponent();
        }
    }
}
