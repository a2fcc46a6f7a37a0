using System.Windows;
using System.Windows.Controls;

using GarlaLio.Documents.SonstigeForderungen;

namespace GarlaLio.Documents.SonstigeForderungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
       
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Runs before InitPage wires the result handlers, so the tab subscriptions have a bus
            // to report on.
            InitPageInternalBus(false);
            // Needs tabControl, so it must follow InitializeComponent.
            SetTabItemStyleAfterLoading(tabControl);
        }

        //-------------------------------------------------------------------------------------
        public override void InitPage()
        {
            SetTabItemHeaders();
            // Only the inherent-risk tab gets its own handler; the other five share
            // OnSubPageResultChanged.
            AddResultSetupForControl(tabInhaerentesRisiko, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddResultSetupForControl(tabBearbeitungsRisiko, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddResultSetupForControl(tabKontrollRisiko, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddResultSetupForControl(tabAblaufBeurteilung, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddResultSetupForControl(tabRisiken, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            AddResultSetupForControl(tabPruflauf, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }




}

}
