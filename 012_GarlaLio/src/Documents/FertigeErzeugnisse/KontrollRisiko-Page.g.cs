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
    /// KontrollRisikoPage
    /// </summary>
    public class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.DockPanel RootDock;
        
        internal System.Windows.Controls.StackPanel FirstStackPanel;
        
        internal MinoTia.SynGroupBox FirstGroupBox;
        
        internal MinoTia.SynGroupBox SecondGroupBox;
        
        internal MinoTia.SynGroupBox ThirdGroupBox;
        
        internal System.Windows.Controls.StackPanel SecondStackPanel;
        
        internal MinoTia.SynGroupBox FourthGroupBox;
        
        internal MinoTia.SynGroupBox FifthGroupBox;
        
        internal MinoTia.SynGroupBox SixthGroupBox;
        
        internal System.Windows.Controls.StackPanel ThirdStackPanel;
        
        internal MinoTia.SynGroupBox SeventhGroupBox;
        
        internal MinoTia.SynGroupBox EighthGroupBox;
        
        internal MinoTia.SynGroupBox NinthGroupBox;
        
        internal MinoTia.SynGroupBox TenthGroupBox;
        
        internal MinoTia.SynGroupBox EleventhGroupBox;
        
        internal MinoTia.SynGroupBox TwelfthGroupBox;
        
        internal MinoTia.SynGroupBox ThirteenthGroupBox;
        
        internal System.Windows.Controls.StackPanel FourthStackPanel;
        
        internal MinoTia.SynGroupBox FourteenthGroupBox;
        
        internal MinoTia.SynGroupBox FifteenthGroupBox;
        
        internal MinoTia.SynGroupBox SixteenthGroupBox;
        
        internal MinoTia.SynGroupBox SeventeenthGroupBox;
        
        internal MinoTia.SynGroupBox EighteenthGroupBox;
        
        internal MinoTia.SynGroupBox NineteenthGroupBox;
        
        internal MinoTia.SynGroupBox TwentiethGroupBox;
        
        internal MinoTia.SynGroupBox TwentyFirstGroupBox;
        
        internal MinoTia.SynGroupBox TwentySecondGroupBox;
        
        internal MinoTia.SynGroupBox TwentyThirdGroupBox;
        
        internal MinoTia.SynGroupBox TwentyFourthGroupBox;
        
        internal MinoTia.SynGroupBox TwentyFifthGroupBox;
        
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature Signature;
        
        private bool _contentLoaded;
        
        public KontrollRisikoPage() {
            this.InitializeComponent();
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
            System.Uri resourceLocater = new System.Uri("/WpSoft;component/matforms/fertigeerzeugnisse/kontrollrisiko-page.xaml", System.UriKind.Relative);
            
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
            this.FirstStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.FirstGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 4:
            this.SecondGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 5:
            this.ThirdGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.SecondStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 7:
            this.FourthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 8:
            this.FifthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 9:
            this.SixthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 10:
            this.ThirdStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.SeventhGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 12:
            this.EighthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 13:
            this.NinthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 14:
            this.TenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 15:
            this.EleventhGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 16:
            this.TwelfthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 17:
            this.ThirteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 18:
            this.FourthStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 19:
            this.FourteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 20:
            this.FifteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 21:
            this.SixteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 22:
            this.SeventeenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 23:
            this.EighteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 24:
            this.NineteenthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 25:
            this.TwentiethGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 26:
            this.TwentyFirstGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 27:
            this.TwentySecondGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 28:
            this.TwentyThirdGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 29:
            this.TwentyFourthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 30:
            this.TwentyFifthGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 31:
            this.Signature = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
