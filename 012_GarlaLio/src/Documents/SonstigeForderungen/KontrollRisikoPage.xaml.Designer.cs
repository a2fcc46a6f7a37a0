namespace GarlaLio.Documents.SonstigeForderungen {
    using System;
    
    
    /// <summary>
    /// KontrollRisikoPage
    /// </summary>
    public partial class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage, System.Windows.Markup.IComponentConnector {
        
        
        #line 17 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal System.Windows.Controls.DockPanel DockPanel;
        
        #line default
        #line hidden
        
        
        #line 20 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel0;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr1;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr2;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr3;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataGesellschafter;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel1;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr7;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr8;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr9;
        
        #line default
        #line hidden
        
        
        #line 85 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzDataSNr10;
        
        #line default
        #line hidden
        
        
        #line 93 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel2;
        
        #line default
        #line hidden
        
        
        #line 106 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzSumme;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKunde;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKunde2;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKunde3;
        
        #line default
        #line hidden
        
        
        #line 130 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKunde4;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKunde5;
        
        #line default
        #line hidden
        
        
        #line 143 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal System.Windows.Controls.StackPanel Stackpanel3;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzKreditnehmerErfragt;
        
        #line default
        #line hidden
        
        
        #line 161 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaende;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaendeChecked;
        
        #line default
        #line hidden
        
        
        #line 173 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaendeChecked1;
        
        #line default
        #line hidden
        
        
        #line 179 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaendeChecked2;
        
        #line default
        #line hidden
        
        
        #line 185 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaendeKfzGewerbe1;
        
        #line default
        #line hidden
        
        
        #line 191 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKontrollRisikoRueckstaendeKfzGewerbe2;
        
        #line default
        #line hidden
        
        
        #line 212 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzBemerkungen;
        
        #line default
        #line hidden
        
        
        #line 218 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzAufderGrundlage;
        
        #line default
        #line hidden
        
        
        #line 224 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
        internal MinoTia.SynGroupBox groupKfzMITTEILUNG;
        
        #line default
        #line hidden
        
        
        #line 230 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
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
            System.Uri resourceLocater = new System.Uri("/GarlaLio.DocumentsForderung;component/sonstigeforderungen/kontrollrisiko/kontrollrisikop" +
                    "age.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\WpSoft.DocumentsForderung\SonstigeForderungen\KontrollRisiko\KontrollRisikoPage.xaml"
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
            this.Stackpanel0 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.groupKfzDataSNr1 = ((MinoTia.SynGroupBox)(target));
            return;
            case 4:
            this.groupKfzDataSNr2 = ((MinoTia.SynGroupBox)(target));
            return;
            case 5:
            this.groupKfzDataSNr3 = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.groupKfzDataGesellschafter = ((MinoTia.SynGroupBox)(target));
            return;
            case 7:
            this.Stackpanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 8:
            this.groupKfzDataSNr7 = ((MinoTia.SynGroupBox)(target));
            return;
            case 9:
            this.groupKfzDataSNr8 = ((MinoTia.SynGroupBox)(target));
            return;
            case 10:
            this.groupKfzDataSNr9 = ((MinoTia.SynGroupBox)(target));
            return;
            case 11:
            this.groupKfzDataSNr10 = ((MinoTia.SynGroupBox)(target));
            return;
            case 12:
            this.Stackpanel2 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 13:
            this.groupKfzSumme = ((MinoTia.SynGroupBox)(target));
            return;
            case 14:
            this.groupKfzKunde = ((MinoTia.SynGroupBox)(target));
            return;
            case 15:
            this.groupKfzKunde2 = ((MinoTia.SynGroupBox)(target));
            return;
            case 16:
            this.groupKfzKunde3 = ((MinoTia.SynGroupBox)(target));
            return;
            case 17:
            this.groupKfzKunde4 = ((MinoTia.SynGroupBox)(target));
            return;
            case 18:
            this.groupKfzKunde5 = ((MinoTia.SynGroupBox)(target));
            return;
            case 19:
            this.Stackpanel3 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 20:
            this.groupKfzKreditnehmerErfragt = ((MinoTia.SynGroupBox)(target));
            return;
            case 21:
            this.groupKontrollRisikoRueckstaende = ((MinoTia.SynGroupBox)(target));
            return;
            case 22:
            this.groupKontrollRisikoRueckstaendeChecked = ((MinoTia.SynGroupBox)(target));
            return;
            case 23:
            this.groupKontrollRisikoRueckstaendeChecked1 = ((MinoTia.SynGroupBox)(target));
            return;
            case 24:
            this.groupKontrollRisikoRueckstaendeChecked2 = ((MinoTia.SynGroupBox)(target));
            return;
            case 25:
            this.groupKontrollRisikoRueckstaendeKfzGewerbe1 = ((MinoTia.SynGroupBox)(target));
            return;
            case 26:
            this.groupKontrollRisikoRueckstaendeKfzGewerbe2 = ((MinoTia.SynGroupBox)(target));
            return;
            case 27:
            this.groupKfzBemerkungen = ((MinoTia.SynGroupBox)(target));
            return;
            case 28:
            this.groupKfzAufderGrundlage = ((MinoTia.SynGroupBox)(target));
            return;
            case 29:
            this.groupKfzMITTEILUNG = ((MinoTia.SynGroupBox)(target));
            return;
            case 30:
            this.docSignaturFooter = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
