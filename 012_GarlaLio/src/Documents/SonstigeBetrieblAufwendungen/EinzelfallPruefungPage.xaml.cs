/*
 * Code-behind for a page whose behaviour comes from EinzelfallPruefungBasicPage; the class itself
 * only loads its markup.
 */
namespace GarlaLio.Documents.SonstigeBetrieblAufwendungen
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        #region init 

        /// <summary>
        /// Creates a new <see cref="EinzelfallPruefungPage"/>
        /// </summary>
        public EinzelfallPruefungPage()
        {
            // InitializeComponent builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
        #endregion
    }
}
