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

            DeactivateInhaerentesRisikoBlock(false);
            RegisterStepData(MainTabControl);
        }

        public override void InitPage()
        {
            InitFormDocumentData();
            RegisterTabItemResultChanged(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            RegisterTabItemResultChanged(ControlMeasuresTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            RegisterTabItemResultChanged(ActionsTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            RegisterTabItemResultChanged(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            RegisterTabItemResultChanged(EvidenceTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            RegisterTabItemResultChanged(ConclusionTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
