#pragma warning disable 1591

namespace GarlaLio.Documents.FertigeErzeugnisse {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shell;
    using MinoTia;
    using GarlaLio.Documents;
    using GarlaLio.Documents.FertigeErzeugnisse;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.WpDocumentSignature;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage {
        
        public PrueffeldMainPage() {
            this.InitializeComponent();
            this.SubPagesContainer = this.MainTabs;
        }
        
        public override void InitPage() {
            base.InitPage();
            this.CreatePageForTabsheet(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new System.Windows.RoutedEventHandler(this.OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            this.CreatePageForTabsheet(this.SubPageOneTab, typeof(InhaerentesRisikoZielePage), new System.Windows.RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(this.SubPageTwoTab, typeof(KontrollRisikoPage), new System.Windows.RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(this.SubPageThreeTab, typeof(FehlerrisikoRisikoPage), new System.Windows.RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(this.SubPageFourTab, typeof(EinzelfallPruefungPage), new System.Windows.RoutedEventHandler(this.OnSubPageResultChanged), "Einzelfallpruefung");
            this.CreatePageForTabsheet(this.SubPageFiveTab, typeof(ApDeckblattPage), new System.Windows.RoutedEventHandler(this.OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}

#pragma warning restore 1591
