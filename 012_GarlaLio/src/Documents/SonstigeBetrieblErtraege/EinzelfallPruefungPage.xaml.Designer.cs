namespace GarlaLio.Documents.SonstigeBetrieblErtraege {
    using System;
    
    
    /// <summary>
    /// EinzelfallPruefungPage
    /// </summary>
    public partial class EinzelfallPruefungPage : GarlaLio.Documents.EinzelfallPruefungBasicPage, System.Windows.Markup.IComponentConnector {
        
        
        #line 17 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.DockPanel DockPanel;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise _vorabeinschaetzung;
        
        #line default
        #line hidden
        
        
        #line 21 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel0;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel1;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal MinoTia.SynGroupBox groupKonten_Bank;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.TextBlock kommentar_sonstigebetriebl;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.TextBlock kommentar_bank;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.TextBlock kommentar_inventar;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.TextBlock kommentar_anlagevermoegen;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal System.Windows.Controls.TextBlock kommentar_finanzanildagen;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal GarlaLio.Documents.Helpers.WpSpacer spacer;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature docSignaturFooter;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/GarlaLio.DocumentsForderung;component/sonstigebetrieblertraege/einzelfallpruefung/einz" +
                    "elfallpruefungpage.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeBetrieblErtraege\EinzelfallPruefung\EinzelfallPruefungPage.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.DockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this._vorabeinschaetzung = ((GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise)(target));
            return;
            case 3:
            this.Stackpanel0 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.Stackpanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.groupKonten_Bank = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.kommentar_sonstigebetriebl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.kommentar_bank = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.kommentar_inventar = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.kommentar_anlagevermoegen = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.kommentar_finanzanildagen = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.spacer = ((GarlaLio.Documents.Helpers.WpSpacer)(target));
            return;
            case 12:
            this.docSignaturFooter = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
