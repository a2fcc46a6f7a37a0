using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System;

namespace GarlaLio.Documents.GezKapital
{
    public class KontrollRisikoPage : KontrollRisikoBasicPage, IComponentConnector
    {
        internal System.Windows.Controls.DockPanel RootDockPanel;
        internal System.Windows.Controls.StackPanel HeaderPanel;
        internal MinoTia.SynGroupBox ControlGroupBox;
        internal System.Windows.Controls.StackPanel ListPanel;
        internal MinoTia.SynGroupBox MeasuresGroupBox;
        internal MinoTia.SynGroupBox ControlsGroupBox;
        internal System.Windows.Controls.StackPanel DetailsPanel;
        internal MinoTia.SynGroupBox RatingGroupBox;
        internal MinoTia.SynGroupBox ProcessGroupBox;
        internal System.Windows.Controls.StackPanel NotesPanel;
        internal MinoTia.SynGroupBox ResultGroupBox;
        internal MinoTia.SynGroupBox SummaryGroupBox;
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature SignatureControl;
        private bool _contentLoaded;

        public KontrollRisikoPage()
        {
            InitializeComponent();
        }

        #region InitializeComponent
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/wpsoft;component/documents/gezkapital/kontrollrisikopage.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\wpsoft\Documents\GezKapital\KontrollRisikoPage.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        #endregion

        [GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        #region Connect
        /// <summary>
        /// Connect
        /// </summary>
        [GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.RootDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this.HeaderPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.ControlGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 4:
            this.ListPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.MeasuresGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.ControlsGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 7:
            this.DetailsPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 8:
            this.RatingGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 9:
            this.ProcessGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 10:
            this.NotesPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.ResultGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 12:
            this.SummaryGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 13:
            this.SignatureControl = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
