/*
 * Code-behind for the page that shows the III variant of the Auswirkungen trees in a scrollable
 * area. LoadPage builds an AuswirkungenViewModel for the page's document and the current
 * documents, loads its trees and binds it as DataContext. SavePage and IsPageDirty both work
 * through that view model, so LoadPage must run before either of them.
 */
using System.Windows;
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using log4net;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.View
{
    /// <summary>
    /// Interaction logic for AuswirkungenIIIPage.xaml
    /// </summary>
    public partial class AuswirkungenIIIPage : BaseAuswirkungenPage
    {
        AuswirkungenViewModel<AuswirkungenIIIItemViewModel> _vMAuswirkungenPage;

        public AuswirkungenIIIPage()
        {
            InitializeComponent();
            InitializeScrollArea("TreeScrollViewer");
        }

        #region VirtualPageMembers

        public override void LoadPage()
        {
            // InitializePage runs first because the view model is built from WpDocument and
            // _currentDocuments.
            InitializePage();
            _vMAuswirkungenPage = new AuswirkungenViewModel<AuswirkungenIIIItemViewModel>(WpDocument.ContextId, WpDocument, _currentDocuments);
            _vMAuswirkungenPage.LoadTrees();

            DataContext = _vMAuswirkungenPage;
        }

        public override void SavePage()
        {
            // Documents are saved before the base save tells the relevance pages
            // (AuswirkungenChangedEvent), so they follow the completed save.
            _vMAuswirkungenPage.SavePage();
            base.SavePage();
        }

        /// <summary>
        /// Dirty state comes only from the view model and needs LoadPage to have created it.
        /// </summary>
        public override bool IsPageDirty => _vMAuswirkungenPage.IsDirty;

        #endregion
    }
}
