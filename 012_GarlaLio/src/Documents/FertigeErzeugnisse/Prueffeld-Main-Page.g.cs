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
    public class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.DockPanel RootDock;
        
        internal System.Windows.Controls.TabControl MainTabs;
        
        internal System.Windows.Controls.TabItem InherentRiskTab;
        
        internal System.Windows.Controls.TabItem SubPageOneTab;
        
        internal System.Windows.Controls.TabItem SubPageTwoTab;
        
        internal System.Windows.Controls.TabItem SubPageThreeTab;
        
        internal System.Windows.Controls.TabItem SubPageFourTab;
        
        internal System.Windows.Controls.TabItem SubPageFiveTab;
        
        private bool _contentLoaded;
        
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
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/WpSoft;component/matforms/fertigeerzeugnisse/prueffeld-main-page.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.RootDock = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this.MainTabs = ((System.Windows.Controls.TabControl)(target));
            return;
            case 3:
            this.InherentRiskTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 4:
            this.SubPageOneTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 5:
            this.SubPageTwoTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 6:
            this.SubPageThreeTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 7:
            this.SubPageFourTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 8:
            this.SubPageFiveTab = ((System.Windows.Controls.TabItem)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
