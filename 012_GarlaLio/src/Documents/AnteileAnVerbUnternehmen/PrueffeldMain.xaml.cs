using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Markup;

namespace GarlaLio.Documents.AnteileAnVerbUnternehmen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage() : base()
        {
            this.InitializeComponent();
            this.IsInhaerentesRisikoAggregatedOnParent = true;
            this.RegisterTabControl(this.MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            this.InitBedinteAntiteilResult(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            this.InitBedinteAntiteilResult(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            this.InitBedinteAntiteilResult(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            this.InitBedinteAntiteilResult(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            this.InitBedinteAntiteilResult(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            this.InitBedinteAntiteilResult(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
