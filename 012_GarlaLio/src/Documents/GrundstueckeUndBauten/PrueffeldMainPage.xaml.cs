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
            enableDisableInhaerentesRisko(true);
            validateAllSubPages(MainTabControl);
        }

        /// <inheritdoc />
        public override void InitPage()
        {
            // The base document is initialised before any sub-page is loaded into a tab.
            BaseDocument.Init(this);

            // Only the inherent-risk tab reports to its own handler; the other five tabs share
            // OnSubPageResultChanged.
            InitTabItem(FirstTab, typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged);
            InitTabItem(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            InitTabItem(ThirdTab, typeof(GrundstueckeUndBautenKontrollRisikoPage), OnSubPageResultChanged);
            InitTabItem(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            InitTabItem(FifthTab, typeof(GrundstueckeEinzelfallPage), OnSubPageResultChanged);
            InitTabItem(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
