/*
 * Builds the main test-field page for Haftungsverhaeltnisse: after the base initialisation, it
 * attaches an EinzelfallPruefungPage to EinzelfallTab with a result-changed handler and then
 * selects that tab.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Haftungsverhaeltnisse
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region constructors and destructors

        public PrueffeldMainPage()
        {
            InitializeComponent();
        }
        #endregion
        #region methods

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(EinzelfallTab, typeof(EinzelfallPruefungPage), new System.Windows.RoutedEventHandler(Einzelfall_ResultChanged), "Einzelfallpruefung");

            PageTabs.SelectedItem = EinzelfallTab;
        }

        #endregion

        #region private methods
        private void Einzelfall_ResultChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // The as-cast yields null for any other sender, so result changes raised by other
            // pages leave the tab's enabled state untouched.
            if ((sender as EinzelfallPruefungPage) != null)
            {
                EinzelfallTab.IsEnabled = true;
            }
        }
        #endregion
    }
}
