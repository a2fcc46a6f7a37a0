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
            InitializeComponents();
        }

        #region VirtualPageMembers

        public override void LoadPage()
        {
            InitializePage();
            // A new view model is built on every load from the active sub-area, so a reload drops
            // any unsaved state of the previous one.
            _vMAuswirkungenPage = new AuswirkungenViewModel<AuswirkungenIIIItemViewModel>(_currentDocuments.GetActiveTeilbereich(), this, _currentDocuments);
            _vMAuswirkungenPage.InitializeDocumentList();

            DataContext = _vMAuswirkungenPage;
        }

        public override void SavePage()
        {
            // Documents are saved before the saved dates are refreshed, so the dates follow the
            // completed save.
            _vMAuswirkungenPage.SaveDocuments();
            UpdateSavedDates();
        }

        /// <summary>
        /// Valid only after LoadPage, since the view model is created there.
        /// </summary>
        public override bool IsPageDirty => _vMAuswirkungenPage.IsDirty();

        #endregion
    }
}
