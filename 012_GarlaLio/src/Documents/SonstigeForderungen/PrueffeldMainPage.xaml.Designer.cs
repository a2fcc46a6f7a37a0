namespace GarlaLio.Documents.SonstigeForderungen {
    using System;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage, System.Windows.Markup.IComponentConnector {
        
        
        #line 20 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.DockPanel DockPanel;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabControl tabControl;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabInhaerentesRisiko;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabBearbeitungsRisiko;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabKontrollRisiko;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabAblaufBeurteilung;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabRisiken;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
        internal System.Windows.Controls.TabItem tabPruflauf;
        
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
            System.Uri resourceLocater = new System.Uri("/GarlaLio.DocumentsForderung;component/sonstigeforderungen/prueffeld/pruefeldmainpage.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\Prueffeld\PrueffeldMainPage.xaml"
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
            this.tabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 3:
            this.tabInhaerentesRisiko = ((System.Windows.Controls.TabItem)(target));
            return;
            case 4:
            this.tabBearbeitungsRisiko = ((System.Windows.Controls.TabItem)(target));
            return;
            case 5:
            this.tabKontrollRisiko = ((System.Windows.Controls.TabItem)(target));
            return;
            case 6:
            this.tabAblaufBeurteilung = ((System.Windows.Controls.TabItem)(target));
            return;
            case 7:
            this.tabRisiken = ((System.Windows.Controls.TabItem)(target));
            return;
            case 8:
            this.tabPruflauf = ((System.Windows.Controls.TabItem)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
