using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.FordGegenBetu
{
    /// <summary>
    /// Hauptseite mit den Prüffeldern als Registerkarten.
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            this.InitializeComponent();

            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(ControlMeasuresTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(ActionsTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(EvidenceTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(ConclusionTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
