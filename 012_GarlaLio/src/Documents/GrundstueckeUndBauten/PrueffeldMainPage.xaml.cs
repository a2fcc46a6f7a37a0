using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.GrundstueckeUndBauten
{
    /// <summary>
    /// Code-Behind für die Hauptseite des Prüffelds "Grundstücke und Bauten"
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            // The named tabs and MainTabControl are only assigned by InitializeComponent, so it
            // must run before the calls below use them.
            InitializeComponent();
            SubPagesContainer = MainTabControl;
        }

        /// <inheritdoc />
        public override void InitPage()
        {
            // The base document is initialised before any sub-page is loaded into a tab.
            base.InitPage();

            // Only the inherent-risk tab reports to its own handler; the other five tabs share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
