using System.Windows;
using MinoTia;
using System.Windows.Controls;


namespace GarlaLio.Documents.AusleihungenAnGesellschafter
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SetVoransicht(Voransicht);
        }

        public override void InitPage()
        {
            base.InitPage();
            AddEventHandlerForSubPageResult(this, InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddEventHandlerForSubPageResult(this, FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddEventHandlerForSubPageResult(this, SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddEventHandlerForSubPageResult(this, ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddEventHandlerForSubPageResult(this, FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            AddEventHandlerForSubPageResult(this, FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
