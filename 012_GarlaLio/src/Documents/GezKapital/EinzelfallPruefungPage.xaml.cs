using System;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.GezKapital
{
    public class EinzelfallPruefungPage : EinzelfallPruefungBasicPage, IComponentConnector
    {
        internal System.Windows.Controls.DockPanel RootDockPanel;
        internal GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise PreAssessmentNotes;
        internal System.Windows.Controls.StackPanel ContentPanel;
        internal System.Windows.Controls.StackPanel DetailPanel;
        internal System.Windows.Controls.StackPanel ApprovalPanel;
        internal MinoTia.SynGroupBox RiskGroupBox;
        internal MinoTia.SynGroupBox ReviewGroupBox;
        internal MinoTia.SynGroupBox ConclusionGroupBox;
        internal System.Windows.Controls.StackPanel WarningPanel;
        internal MinoTia.SynGroupBox AssessmentGroupBox;
        internal System.Windows.Controls.TextBlock TitleTextBlock;
        internal System.Windows.Controls.TextBlock SubtitleTextBlock;
        internal System.Windows.Controls.TextBlock DateTextBlock;
        internal System.Windows.Controls.TextBlock AuthorTextBlock;
        internal System.Windows.Controls.TextBlock StatusTextBlock;
        internal System.Windows.Controls.TextBlock CommentTextBlock;
        internal System.Windows.Controls.TextBlock FooterTextBlock;
        internal MinoTia.SynGroupBox NotesGroupBox;
        internal GarlaLio.Documents.Helpers.WpSpacer PageSpacer;
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature SignatureControl;
        private bool _contentLoaded;

        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                var mandant = WpSingleton.Instance.CurrentMandant;

                if (mandant.IsMitZwei != null && (bool)mandant.IsMitZwei)
                {
                    this.WarningPanel.Visibility = System.Windows.Visibility.Visible;
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (
                      (mandant.IsBeiraetKleiner2Personen != null && (bool)mandant.IsBeiraetKleiner2Personen)
                      || (mandant.IsKlEngagement != null && (bool)mandant.IsKlEngagement)
                      || (mandant.IsŢEngagement != null && (bool)mandant.IsŢEngagement)
                     )
                {
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Visible;
                    this.WarningPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.WarningPanel.Visibility = System.Windows.Visibility.Visible;
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            finally
            {
                if (db != null) db.Dispose();
            }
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
            System.Uri resourceLocater = new System.Uri("/wpsoft;component/documents/gezkapital/einzelfallpruefungpage.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\wpsoft\Documents\GezKapital\EinzelfallPruefungPage.xaml"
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
            this.PreAssessmentNotes = ((GarlaLio.Documents.Helpers.VorabeinschaetzungZusatzHinweise)(target));
            return;
            case 3:
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.DetailPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.ApprovalPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.RiskGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 7:
            this.ReviewGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 8:
            this.ConclusionGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 9:
            this.WarningPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 10:
            this.AssessmentGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 11:
            this.TitleTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.SubtitleTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this.DateTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.AuthorTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.StatusTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.CommentTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.FooterTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.NotesGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 19:
            this.PageSpacer = ((GarlaLio.Documents.Helpers.WpSpacer)(target));
            return;
            case 20:
            this.SignatureControl = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
