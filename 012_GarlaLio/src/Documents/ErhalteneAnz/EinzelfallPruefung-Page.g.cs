#pragma warning disable 1591

namespace GarlaLio.Documents.ErhalteneAnz {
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
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.WpDocumentSignature;
    
    
    /// <summary>
    /// EinzelfallPruefungPage
    /// </summary>
    public class EinzelfallPruefungPage : GarlaLio.Documents.EinzelfallPruefungBasicPage, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.DockPanel RootDock;
        
        internal GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise PreliminaryNotes;
        
        internal System.Windows.Controls.StackPanel FirstStackPanel;
        
        internal System.Windows.Controls.StackPanel SecondStackPanel;
        
        internal GarlaLio.Documents.Helpers.WpSpacer Spacer;
        
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature Signature;
        
        private bool _contentLoaded;
        
        public EinzelfallPruefungPage() {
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
            System.Uri resourceLocater = new System.Uri("/WpSoft;component/matforms/erhalteneanz/einzelfallpruefung-page.xaml", System.UriKind.Relative);
            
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
            this.PreliminaryNotes = ((GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise)(target));
            return;
            case 3:
            this.FirstStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.SecondStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.Spacer = ((GarlaLio.Documents.Helpers.WpSpacer)(target));
            return;
            case 6:
            this.Signature = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
