/*
 * WPF code-behind for the main page of this audit field. The constructor hands the XAML tab
 * control to the base page as its sub-page container, and InitPage binds six tabs to page types,
 * change handlers and context ids.
 */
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
            InitializeComponent();
            // MainTabControl is only assigned inside InitializeComponent, so this assignment must
            // come after it.
            SubPagesContainer = MainTabControl;
        }

        /// <inheritdoc />
        public override void InitPage()
        {
            base.InitPage();

            // Only the first tab gets its own result handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
